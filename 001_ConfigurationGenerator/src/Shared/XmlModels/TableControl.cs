/*
 * XmlSerializer model of a table control: a root element with a PresetId attribute and repeated
 * Column elements, each holding a Name attribute and repeated UiControl children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class TableControl
    {
        [XmlAttribute]
        public int PresetId { get; set; }

        /// <summary>
        /// XmlElement, rather than XmlArray, places each Column directly under the root with no
        /// wrapping element.
        /// </summary>
        [XmlElement(ElementName = "Column")]
        public List<TableControlColumn> Columns { get; set; }
    }

    public sealed class TableControlColumn
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement(ElementName = "UiControl")]
        public List<UiControl> UiControls { get; set; }
    }
}
