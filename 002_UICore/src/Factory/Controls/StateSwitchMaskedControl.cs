/*
 * Builds a state switch whose options carry byte values and whose allowed values come from a hex
 * mask. Assigning Mask runs CreateCollection, which turns the mask into bits and allows each bit
 * index that is set. Items are then added from the collection configuration. ButtonsInRow sets the
 * layout. It defaults to 2, becomes the item count for table use, or takes an explicit value from
 * the overloads that accept one.
 */
using System;
using System.Globalization;
using System.Linq;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.EventMessenger;
using UI.Core.Factory.DynamicProperties;
using UI.Core.Helpers;
using UI.Core.Helpers.Types;
using UI.Core.Localization;
using System.Windows;

namespace UI.Core.Factory.Controls
{
    public class StateSwitchMaskedControl : CollectionControlBase<byte>, ILocalizable
    {
        private int _buttonsInRow;
        private string _mask;

        public StateSwitchMaskedControl()
        {
            ButtonsInRow = 2;
        }

        public int ButtonsInRow
        {
            get { return _buttonsInRow; }
            set
            {
                SetProperty(ref _buttonsInRow, value);
            }
        }

        public string Mask
        {
            get { return _mask; }
            set
            {
                // CreateCollection is the SetProperty callback, so the mask is parsed as soon as
                // it is assigned; the factories assign it first in their initializers.
                SetProperty(ref _mask, value, CreateCollection);
            }
        }

        public override ControlType ControlType => ControlType.StateSwitchMasked;
        public string PropertyId => Property.Id.ToString(CultureInfo.InvariantCulture);
        public string LocalizationKey => PropertyId;
        public string TooltipLocalizationKey { get { return string.Format("{0}.tooltip", LocalizationKey); } }
        public string UnlocalizedValue { get; private set; }
        public object[] Params => null;

        /// <summary>
        /// Builds the control normally, then replaces ButtonsInRow with the given value.
        /// </summary>
        public static StateSwitchMaskedControl Create(UiControl uiControl, int buttonsInRow)
        {
            var control = Create(uiControl);

            if (control != null)
            {
                control.ButtonsInRow = buttonsInRow;
            }

            return control;
        }

        /// <summary>
        /// CollectionConfiguration is dereferenced directly, so it must not be null;
        /// DetectControlType only picks this type when it is set.
        /// </summary>
        public static StateSwitchMaskedControl Create(UiControl uiControl, bool isTableControl = false)
        {
            var control = new StateSwitchMaskedControl()
            {
                Mask = uiControl.CollectionConfiguration.Mask,
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };

            // In a table, all items go in one row and the label is collapsed.
            if (isTableControl)
            {
                control.ButtonsInRow = uiControl.CollectionConfiguration.CollectionItems.Count;
                control.LabelControl.Visibility = Visibility.Collapsed;
            }

            foreach (var item in uiControl.CollectionConfiguration.CollectionItems)
            {
                // Each item's Key is the parameter id as text, and its Value is converted to byte.
                control.Collection.Add(new SelectableDynamicPropertyBase<byte>(item.Text)
                {
                    Key = uiControl.ParameterId.ToString(CultureInfo.InvariantCulture),
                    CollectionName = uiControl.CollectionConfiguration.Name,
                    Value = (byte)TypeConverter.Convert(typeof(byte), item.Value)
                });
            }

            return control;
        }

        public static StateSwitchMaskedControl Create(int parameterId, UiControl uiControl, object defaultValue, int buttonsInRow)
        {
            var control = Create(parameterId, uiControl, defaultValue);

            if (control != null)
            {
                control.ButtonsInRow = buttonsInRow;
            }

            return control;
        }

        /// <summary>
        /// Same as the table-free path of the other Create, but keys and the property use
        /// parameterId, and defaultValue goes to GenerateProperty.
        /// </summary>
        public static StateSwitchMaskedControl Create(int parameterId, UiControl uiControl, object defaultValue)
        {
            var control = new StateSwitchMaskedControl()
            {
                Mask = uiControl.CollectionConfiguration.Mask,
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(parameterId, uiControl, defaultValue),
                LabelControl = LabelControl.Create(uiControl),
            };

            foreach (var item in uiControl.CollectionConfiguration.CollectionItems)
            {
                control.Collection.Add(new SelectableDynamicPropertyBase<byte>(item.Text)
                {
                    Key = parameterId.ToString(CultureInfo.InvariantCulture),
                    CollectionName = uiControl.CollectionConfiguration.Name,
                    Value = (byte)TypeConverter.Convert(typeof(byte), item.Value)
                });
            }

            return control;
        }

        private void CreateCollection()
        {
            string maskInput = _mask;
            // An odd-length mask gets a leading "0". For example "ABC" becomes "0ABC", so every
            // byte has two hex digits and the mask's value is kept.
            if (maskInput.Length % 2 > 0)
            {
                maskInput = maskInput.Insert(0, "0");
            }

            // A mask of exactly "00" adds no allowed values and skips parsing.
            if (string.Equals(maskInput, "00", StringComparison.Ordinal))
            {
                return;
            }

            byte[] hexValue = Helpers.Converters.StringToByteArray(maskInput);

            // On little-endian hosts the byte order is reversed, and BitArray reads each byte
            // least significant bit first. For bytes {0x01, 0x05} the reversed order is {0x05,
            // 0x01}, which sets bits 0, 2 and 8. On big-endian hosts the order is kept.
            if (BitConverter.IsLittleEndian)
            {
                hexValue = hexValue.Reverse().ToArray();
            }
            var values = new System.Collections.BitArray(hexValue).Cast<bool>().Select(bit => bit ? 1 : 0).ToArray();

            // index is a byte, so in an unchecked context bit positions past 255 wrap back to 0.
            byte index = 0;

            foreach (var value in values)
            {
                if (value == 1)
                {
                    AddAllowedValue(index);
                }

                index++;
            }
        }
    }
}
