/*
 * Lists the kinds of control. Each value is bound to the text that the XML serializer reads and
 * writes for it, so configuration XML names a control by that text and not by the member name.
 * Only the XmlEnum text is matched on deserialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Conventions
{
    [Serializable]
    public enum ControlType
    {
        /// <summary>
        /// This value is zero, so a field of this type that is never set defaults to Automatic.
        /// </summary>
        [XmlEnum(Name = "Automatic")]
        Automatic = 0,
        /// <summary>
        /// The XML text "Name" deserializes to Label. The text "Label" is not accepted, because the
        /// XmlEnum name replaces the member name.
        /// </summary>
        [XmlEnum(Name = "Name")]
        Label = 1,
        [XmlEnum(Name = "TextBox")]
        TextBox = 2,
        [XmlEnum(Name = "IntegerUpDown")]
        IntegerUpDown =3,
        [XmlEnum(Name = "DoubleUpDown")]
        DoubleUpDown = 4,
        [XmlEnum(Name = "StateSwitch")]
        StateSwitch = 5,
        [XmlEnum(Name = "StateSwitchMasked")]
        StateSwitchMasked = 6,
        [XmlEnum(Name = "DropDownList")]
        DropDownList = 7,
        [XmlEnum(Name = "GroupBox")]
        GroupBox = 8,
        [XmlEnum(Name = "DataGrid")]
        DataGrid = 9,
        [XmlEnum(Name = "Series")]
        Series = 10,
        [XmlEnum(Name = "List")]
        List = 11,
        [XmlEnum(Name = "Button")]
        Button = 12,
        [XmlEnum(Name = "Mac")]
        Mac = 13,
        [XmlEnum(Name = "Pin")]
        Pin = 14,
        /// <summary>
        /// The XML text is "LLS" in capitals, while the member is Lls.
        /// </summary>
        [XmlEnum(Name = "LLS")]
        Lls = 15,
        [XmlEnum(Name = "BitMask")]
        BitMask = 16,
        [XmlEnum(Name = "MaskedTextBox")]
        MaskedTextBox = 17,
        [XmlEnum(Name = "TableLabel")]
        TableLabel = 18,
        [XmlEnum(Name = "Group")]
        Group = 19
    }
}
