/*
 * Describes one configurator UI control as read from XML: its bound parameter, value limits, text
 * and layout options, visibility and enablement rules, and nested controls or a nested table. The
 * constructor sets the same defaults declared in the DefaultValue attributes, so attributes the
 * serializer omits on write come back with those values on read. The configuration element setters
 * derive ParameterType. DetectedControlType turns the resulting settings into the kind of control
 * to build when no ControlType is given.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Configuration.Generator.Conventions;
using Jalterex.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels
{
	[XmlRoot]
	public class UiControl : Model
	{
		/// <summary>
		/// These defaults span the whole double range, so Min equals Max only when the XML sets
		/// both.
		/// </summary>
		public const double DefaultMinValue = double.MinValue;
		public const double DefaultMaxValue = double.MaxValue;
		
		private const int DefaultTextMaxLength = 160;
		private const int DefaultTextMinLength = 0;
		/// <summary>
		/// Kept as a string because FontSize is a string attribute.
		/// </summary>
		private const string DefaultFontSize = "12";
		
		private double _increment;
		private TextWrapping _textWrap;
		private CollectionConfiguration _collectionConfiguration;
		private ListConfiguration _listConfiguration;
		
		public UiControl()
		{
			TextMinLength = DefaultTextMinLength;
			TextMaxLength = DefaultTextMaxLength;
			Orientation = Orientation.Vertical;
			FontSize = DefaultFontSize;
			TextWrap = TextWrapping.NoWrap;
			Min = DefaultMinValue;
			Max = DefaultMaxValue;
		}

		#region Xml properties
		[XmlAttribute]
		public int ParameterId { get; set; }
		
		[XmlAttribute]
		public string Label { get; set; }
		
		[XmlAttribute]
		public string List { get; set; }

		[XmlAttribute]
		public string ParameterType { get; set; }

		[XmlAttribute]
		public string Collection { get; set; }

		[XmlAttribute]
		public string SourceBindToList { get; set; }

		[XmlAttribute]
		public string Series { get; set; }

		[XmlAttribute]
		public string GroupName { get; set; }

		[XmlAttribute]
		[DefaultValue(DefaultMinValue)]
		public double Min { get; set; }

		[XmlAttribute]
		[DefaultValue(DefaultMaxValue)]
		public double Max { get; set; }

		/// <summary>
		/// Changes with up or down arrow key
		/// NOTE: A value of 0 is treated as 1
		/// </summary>
		[XmlAttribute]
		public double Increment { get => Math.Abs(_increment) < 0.000000000001 ? 1 : _increment; set => SetProperty(ref _increment, value); }

		[XmlAttribute]
		public string Action { get; set; }

		[XmlAttribute]
		public string ActionParameter { get; set; }

		[XmlAttribute]
		public int MinId { get; set; }

		[XmlAttribute]
		public int MaxId { get; set; }

		[XmlAttribute]
		public string Default { get; set; }

		[XmlAttribute]
		[DefaultValue(DefaultFontSize)]
		public string FontSize { get; set; }

		[XmlAttribute]
		[DefaultValue(DefaultTextMaxLength)]
		public int TextMaxLength { get; set; }

		[XmlAttribute]
		[DefaultValue(DefaultTextMinLength)]
		public int TextMinLength { get; set; }

		[XmlAttribute]
		public bool Optional { get; set; }

		/// <summary>
		/// NoWrap unless the XML sets another mode; the constructor sets it.
		/// </summary>
		[XmlAttribute]
		public TextWrapping TextWrap { get => _textWrap; set => _textWrap = value; }

		[XmlAttribute]
		public Orientation Orientation { get; set; }

		[XmlAttribute]
		public int VisibilityDependOnId { get; set; }

		[XmlAttribute]
		public string VisibilityDependOnValues { get; set; }

		[XmlAttribute]
		public string InvisibilityDependOnValues { get; set; }

		[XmlAttribute]
		public string EnableOnValues { get; set; }

		[XmlAttribute]
		public string DisableOnValues { get; set; }

		[XmlAttribute]
		public string Units { get; set; }

		[XmlElement]
		public CollectionConfiguration CollectionConfiguration
		{
			get => _collectionConfiguration;
			set
			{
				// The serializer reads attributes before child elements, so a
				// CollectionConfiguration element always replaces a ParameterType attribute with
				// its CollectionType.
				_collectionConfiguration = value;
				if (value != null)
				{
					ParameterType = value.CollectionType;
				}
			}
		}

		[XmlElement]
		public ListConfiguration ListConfiguration
		{
			get => _listConfiguration;
			set
			{
				_listConfiguration = value;
				// Unlike the collection setter, this fills ParameterType only when nothing has set
				// it yet. An explicit attribute or a CollectionConfiguration read earlier
				// therefore wins.
				if (value != null && string.IsNullOrEmpty(ParameterType))
				{
					ParameterType = value.ListType;
				}
			}
		}

		[XmlElement(ElementName = "UiControl")]
		public ObservableCollection<UiControl> NestedControls { get; set; }

		/// <summary>
		/// A table of controls in columns; when set, the control is built as a dynamic table.
		/// </summary>
		[XmlElement]
		public TableControl NestedTable { get; set; }

		[XmlAttribute]
		public ControlType ControlType { get; set; }

		[XmlAttribute]
		public string Validate { get; set; }

		[XmlAttribute]
		public bool Disabled { get; set; }

		[XmlAttribute]
		public bool ReadOnly { get; set; }

		/// <summary>
		/// "Connection: int" is a virtual field to specify connection with application.
		/// </summary>
		[XmlAttribute]
		public int Connection { get; set; }

		/// <summary>
		/// "Service" virtual field.
		/// Service to be used for requesting DataFromDevice.
		/// </summary>
		[XmlAttribute]
		public string Service { get; set; }

		/// <summary>
		/// "Characteristic" virtual field.
		/// Fields for getting/setting data by requests.
		/// </summary>
		[XmlAttribute]
		public string Characteristic { get; set; }

		#endregion Xml properties

		[XmlIgnore]
		public ControlType DetectedControlType
		{
			get
			{
				// Checks run in a fixed order and the first match wins. An explicit ControlType is
				// used unless it equals the enum's default member, which counts as unset.
				if (ControlType != default)
				{
					return ControlType;
				}
				if (!string.IsNullOrEmpty(Action))
				{
					return ControlType.Button;
				}
				if (!string.IsNullOrEmpty(List))
				{
					return ControlType.List;
				}
				if (!string.IsNullOrEmpty(Series))
				{
					return ControlType.Series;
				}
				if (!string.IsNullOrEmpty(GroupName))
				{
					return ControlType.GroupBox;
				}
				// A Collection name without a CollectionConfiguration skips both switch cases and
				// falls through to the ParameterType checks.
				if (!string.IsNullOrEmpty(Collection) && CollectionConfiguration != null && string.IsNullOrEmpty(CollectionConfiguration.Mask))
				{
					return ControlType.StateSwitch;
				}
				if (!string.IsNullOrEmpty(Collection) && CollectionConfiguration != null && !string.IsNullOrEmpty(CollectionConfiguration.Mask))
				{
					return ControlType.StateSwitchMasked;
				}
				//For DoubleUpDown it is important to check string first, because when he writes 0 (which is also string) it is detected as int.
				if (string.Equals(ParameterType, "string", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.TextBox;
				}
				if (string.Equals(ParameterType, "mac", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.Mac;
				}
				if (string.Equals(ParameterType, "pin", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.Pin;
				}
				if (string.Equals(ParameterType, "lls", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.Lls;
				}
				// Both limits set to 0 with no limit ids means there is no numeric range, so a
				// plain text box is used. Example: Min=0, Max=0, MinId=0 and MaxId=0 with
				// ParameterType "int" gives TextBox.
				if (Min.Equals(Max) && Min.Equals(0) && MinId == 0 && MaxId == 0)
				{
					return ControlType.TextBox;
				}
				// Example: ParameterType "double" with Min 0 and Max 10 gives DoubleUpDown. With
				// the default limits Min and Max also differ, so the result is the same.
				if (!Min.Equals(Max) && string.Equals(ParameterType, "double", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.DoubleUpDown;
				}
				if (string.Equals(ParameterType, "bitmask", StringComparison.OrdinalIgnoreCase))
				{
					return ControlType.BitMask;
				}
				// Anything unmatched becomes an integer spinner, including a numeric type such as
				// "int" with the default limits.
				return ControlType.IntegerUpDown;
			}
		}
	}
}
