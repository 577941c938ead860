/*
 * XML root holding an ExternalData flag and a list of IoItem entries. Each entry is serialized as
 * a repeated IOItem element with no wrapping element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IoConfiguration : ViewConfigurationBase
    {
        [XmlAttribute]
        public bool ExternalData { get; set; }

        [XmlElement(ElementName = "IOItem")]
        public List<IoItem> IoItems { get; set; }
    }
}
