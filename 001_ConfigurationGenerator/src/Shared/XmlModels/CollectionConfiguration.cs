using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    /// <summary>
    /// Named set of selectable values, merged from the collections document into every control
    /// whose Collection attribute names it. A Mask limits which values may be chosen.
    /// </summary>
    [XmlRoot]
    public sealed class CollectionConfiguration
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string CollectionType { get; set; }

        [XmlAttribute]
        public string Mask { get; set; }

        [XmlElement(ElementName = "Item")]
        public List<CollectionItem> CollectionItems { get; set; } = new List<CollectionItem>();
    }

    public sealed class CollectionItem
    {
        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
