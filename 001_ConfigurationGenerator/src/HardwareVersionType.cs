/*
 * XML mapping for one hardware version entry, read from its Version and FmType attributes.
 */
using System.Xml.Serialization;

namespace Configuration.Generator
{
    [XmlRoot("HardwareVersionType")]
    public class HardwareVersionType
    {
        [XmlAttribute]
        public string Version { get; set; }
        [XmlAttribute]
        public string FmType { get; set; }
    }
}
