using System;

namespace UI.Core.Helpers
{
    public static class Converters
    {
        /// <summary>
        /// Hex text, two digits a byte, to bytes in the same order: "0102" gives 1, 2.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            return bytes;
        }
    }
}
