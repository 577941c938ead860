/*
 * Parses and checks base64 key strings that carry an HMAC-SHA256-signed XML payload describing an
 * extension. Create decodes the string, reverses the bytes, splits off the 32-byte tag and
 * recomputes the tag over the payload with a fixed key. It deserializes the payload only when the
 * tags match, and any mismatch or error yields a key named Unknown with spec id -1 and IsValid
 * false.
 */
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Configuration.Generator.Shared.Services;
using FMB.Portation;

namespace Configuration.Generator.Spec
{
    public class Key : IKey
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// HMAC key bytes taken as ASCII from a fixed string and shared by all calls.
        /// </summary>
        private static readonly byte[] _key = System.Text.Encoding.ASCII.GetBytes("HMAC_KEY_PLACEHOLDER");

        public string KeyString { get; }

        public string Name { get; }

        public int SpecId { get; }

        public string Description { get; }

        public bool IsValid { get; }

        public Key()
        {

        }

        public Key(string keyString, string name, int specId, string description, bool isValid = false)
        {
            KeyString = keyString;
            Name = name;
            SpecId = specId;
            Description = description;
            IsValid = isValid;
        }
        private static byte[] HmacBytes(byte[] inputBytes)
        {
            // Uses a new HMACSHA256 on each call; its output is always 32 bytes, the tag length
            // Create splits off.
            var hmac = new HMACSHA256(_key);
            return hmac.ComputeHash(inputBytes);
        }

        public static Key Create(string key)
        {
            Log.Debug("Creating new key.");

            try
            {
                // The whole decoded buffer is reversed, so afterwards the tag occupies the last 32
                // bytes; invalid base64 throws FormatException, which is caught below.
                var keyBytes = Convert.FromBase64String(key).Reverse().ToArray();

                // For example, 100 decoded bytes split into a 68-byte payload and a 32-byte tag;
                // fewer than 32 bytes give a negative length, which throws and also ends in the
                // invalid key.
                var dataBytes = new byte[keyBytes.Length - 32];
                var hmacBytes = new byte[32];

                Buffer.BlockCopy(keyBytes, 0, dataBytes, 0, keyBytes.Length - 32);
                Buffer.BlockCopy(keyBytes, keyBytes.Length - 32, hmacBytes, 0, 32);

                var calculatedHmac = HmacBytes(dataBytes);

                // Any differing byte returns the invalid key at once.
                for (int i = 0; i < 32; i++)
                {
                    if (calculatedHmac[i] != hmacBytes[i])
                    {
                        return new Key(null, "Unknown", -1, null);
                    }
                }

                // Only a matching tag plus a payload that deserializes as an Extension gives a
                // valid key, keeping the original string and the extension's name, id and
                // description; failed deserialization falls through to the invalid key.
                if (FileStore.Instance.XmlDeserialize(dataBytes, out Extension extension))
                {
                    return new Key(key, extension.Name, extension.Id, extension.Description, true);
                }
            }
            catch (Exception exception)
            {
                Log.Error("Invalid key", exception);
            }

            return new Key(null, "Unknown", -1, null);
        }
    }
}
