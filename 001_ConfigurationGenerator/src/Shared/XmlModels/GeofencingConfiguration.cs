/*
 * XML root that pairs a GeozoneItem output control with the GeozoneCollection read from the
 * Geozones element.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class GeofencingConfiguration : ViewConfigurationBase
    {
        [XmlElement(ElementName = "OutputControl")]
        public GeozoneItem OutputControl { get; set; }

        [XmlElement(ElementName = "Geozones")]
        public GeozoneCollection GeozoneCollection { get; set; }
    }
}
