/*
 * Root of the software description: Version, Title and MinimumConfigurator attributes plus
 * repeated Hardware elements with no wrapper. The constructor creates an empty list, so a newly
 * constructed instance can add hardware without a null check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot(ElementName = "Software")]
    public sealed class Software
    {
        public Software()
        {
            Hardwares = new List<Hardware>();
        }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "Title")]
        public string Title { get; set; }

        [XmlAttribute]
        public string MinimumConfigurator { get; set; }

        [XmlElement(ElementName = "Hardware")]
        public List<Hardware> Hardwares { get; set; }
    }
}
