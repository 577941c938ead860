using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    /// <summary>
    /// Root of a generated settings layout: the header that AddHeaderElements writes and one
    /// member per screen model.
    /// </summary>
    [XmlRoot(ElementName = "Configuration")]
    public sealed class Configuration
    {
        [XmlElement]
        public string SoftwareVersion { get; set; }

        [XmlElement]
        public string Title { get; set; }

        [XmlElement]
        public string MinimumConfigurator { get; set; }

        [XmlElement]
        public string HardwareVersion { get; set; }

        [XmlElement]
        public string FmType { get; set; }

        /// <summary>
        /// An int is always serialized, so SpecId is written as 0 when no spec was set.
        /// </summary>
        [XmlElement]
        public int SpecId { get; set; }

        /// <summary>
        /// Each view is written as its own ViewConfiguration element directly under Configuration,
        /// with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "ViewConfiguration")]
        public List<ViewConfiguration> ViewConfigurations { get; set; }

        [XmlElement]
        public DataAcquisitionConfiguration DataAcquisitionConfiguration { get; set; }

        [XmlElement]
        public IoConfiguration IoConfiguration { get; set; }

        [XmlElement]
        public GeofencingConfiguration GeofencingConfiguration { get; set; }

        [XmlElement]
        public IbuttonConfiguration IbuttonConfiguration { get; set; }

        [XmlElement]
        public IbuttonLogScenarioConfiguration IbuttonLogScenarioConfiguration { get; set; }

        [XmlElement]
        public DallasConfiguration DallasConfiguration { get; set; }

        [XmlElement]
        public Rs232Rs485Configuration Rs232Rs485Configuration { get; set; }

        /// <summary>
        /// Keywords likewise repeat as Keyword elements with no wrapper.
        /// </summary>
        [XmlElement(ElementName = "Keyword")]
        public List<Keyword> Keywords { get; set; }
    }
}
