/*
 * XML mapping for the hardware list; each HardwareVersionType child directly under the root
 * becomes one array item.
 */
using System.Xml.Serialization;

namespace Configuration.Generator
{
    [XmlRoot("HardwareVersionTypes")]
    public class HardwareVersionTypes
    {
        [XmlElement("HardwareVersionType")]
        public HardwareVersionType[] Types { get; set; }
    }
}
