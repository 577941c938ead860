/*
 * Holds the per-geozone controls read from the Geozones element, together with the StartId, Offset
 * and Count attributes. Unlike the data acquisition and IO models, every control here is a plain
 * auto-property, so nothing in this class assigns ParameterId when a control is set.
 */
using System.Xml.Serialization;
using Jalterex.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels
{
    public sealed class GeozoneCollection : Model
    {
        /// <summary>
        /// StartId, Offset and Count are stored as read, and no member of this class combines them.
        /// </summary>
        [XmlAttribute]
        public int StartId { get; set; }

        [XmlAttribute]
        public int Offset { get; set; }

        [XmlAttribute]
        public int Count { get; set; }

        /// <summary>
        /// Each element below maps one-to-one to a UiControl property. An element missing from the
        /// XML leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "Priority")]
        public UiControl Priority { get; set; }

        [XmlElement(ElementName = "GenerateEvent")]
        public UiControl GenerateEvent { get; set; }

        [XmlElement(ElementName = "EventualRecords")]
        public UiControl EventualRecords { get; set; }

        [XmlElement(ElementName = "FrameBorder")]
        public UiControl FrameBorder { get; set; }

        [XmlElement(ElementName = "ShapeType")]
        public UiControl ShapeType { get; set; }

        [XmlElement(ElementName = "Radius")]
        public UiControl Radius { get; set; }

        [XmlElement(ElementName = "LatitudeY1")]
        public UiControl LatitudeY1 { get; set; }

        [XmlElement(ElementName = "LongitudeX1")]
        public UiControl LongitudeX1 { get; set; }

        [XmlElement(ElementName = "LatitudeY2")]
        public UiControl LatitudeY2 { get; set; }

        [XmlElement(ElementName = "LongitudeX2")]
        public UiControl LongitudeX2 { get; set; }

        [XmlElement(ElementName = "Overspeeding")]
        public UiControl Overspeeding { get; set; }

        [XmlElement(ElementName = "MaxSpeed")]
        public UiControl MaxSpeed { get; set; }

        [XmlElement(ElementName = "SendSmsTo")]
        public UiControl SendSmsTo { get; set; }

        [XmlElement(ElementName = "SmsText")]
        public UiControl SmsText { get; set; }
    }
}
