/*
 * Models a list description read entirely from XML attributes. The constructor sets defaults that
 * match the DefaultValue attributes: XmlSerializer omits an attribute on write when it equals its
 * DefaultValue, and on read the constructor's value remains when that attribute is missing, so the
 * defaults round-trip.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class ListConfiguration
    {
        private const int DefaultItemsInColumn = 10;
        private const int DefaultTextMaxLength = 160;

        public ListConfiguration() 
        {
            ItemsInColumn = DefaultItemsInColumn;
            TextMaxLength = DefaultTextMaxLength;
            // Min and Max start at the extremes of double, matching their DefaultValue attributes,
            // so without Min or Max attributes the range spans all doubles.
            Min = double.MinValue;
            Max = double.MaxValue;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string ListType { get; set; }

        [XmlAttribute]
        public int StartId { get; set; }

        [XmlAttribute]
        public int NumberOfItems { get; set; }

        [XmlAttribute]
        [DefaultValue(DefaultItemsInColumn)]
        public int ItemsInColumn { get; set;}

        [XmlAttribute]
        [DefaultValue(DefaultTextMaxLength)]
        public int TextMaxLength { get; set; }

        /// <summary>
        /// TextMinLength has no DefaultValue, so it is always written, including when it is 0.
        /// </summary>
        [XmlAttribute]
        public int TextMinLength { get; set; }

        [XmlAttribute]
        [DefaultValue(double.MinValue)]
        public double Min { get; set; }

        [XmlAttribute]
        [DefaultValue(double.MaxValue)]
        public double Max { get; set; } 
 
        [XmlAttribute]
        public string Validate { get; set; }

        [XmlAttribute]
        public string Mask { get; set; }

        [XmlAttribute]
        public string Default { get; set; }

        /// <summary>
        /// A false DefaultValue matches the bool default, so IsReadOnly is written only when it is
        /// true.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsReadOnly { get; set; }
    }
}
