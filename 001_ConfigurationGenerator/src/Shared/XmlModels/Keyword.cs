/*
 * XML root that adds an integer ParameterId attribute to ViewConfigurationBase.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class Keyword : ViewConfigurationBase
    {
        [XmlAttribute]
        public int ParameterId { get; set; }
    }
}
