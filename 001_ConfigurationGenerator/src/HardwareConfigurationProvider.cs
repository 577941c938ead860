/*
 * Reads a hardware version list from an XML stream into HardwareVersionTypes.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Configuration.Generator.Extensions;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.Services;

namespace Configuration.Generator
{
    public class HardwareConfigurationProvider : IHardwareConfigurationProvider
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public HardwareVersionTypes GetSerializedHardwareTypes(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(HardwareVersionTypes));
            var reader = XmlReader.Create(stream);

            // CanDeserialize checks whether the reader's root element matches the type; a mismatch
            // is only logged, and deserialization is attempted either way, so any serializer
            // exception reaches the caller.
            if (!serializer.CanDeserialize(reader))
            {
                Log.Error("Cannot deserialize HardwareVersionTypes. Xml not valid.");
            }

            return (HardwareVersionTypes) serializer.Deserialize(reader);
        }
    }
}
