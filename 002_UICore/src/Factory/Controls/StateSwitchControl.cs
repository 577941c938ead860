using System.Globalization;
using System.Windows;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.Factory.DynamicProperties;
using UI.Core.Helpers.Types;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// Switch between the items of the collection configuration, each of which is allowed.
    /// </summary>
    public class StateSwitchControl : CollectionControlBase<byte>
    {
        private int _buttonsInRow = 2;

        public int ButtonsInRow
        {
            get { return _buttonsInRow; }
            set
            {
                SetProperty(ref _buttonsInRow, value);
            }
        }

        public override ControlType ControlType => ControlType.StateSwitch;

        /// <summary>
        /// CollectionConfiguration must be non-null, as DetectControlType picks this type only then.
        /// Inside a table, all options sit on one row and the label is hidden.
        /// </summary>
        public static StateSwitchControl Create(UiControl uiControl, bool isTableControl = false)
        {
            var control = new StateSwitchControl()
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };

            if (isTableControl)
            {
                control.ButtonsInRow = uiControl.CollectionConfiguration.CollectionItems.Count;
                control.LabelControl.Visibility = Visibility.Collapsed;
            }

            foreach (var item in uiControl.CollectionConfiguration.CollectionItems)
            {
                var value = (byte)TypeConverter.Convert(typeof(byte), item.Value);
                control.Collection.Add(new SelectableDynamicPropertyBase<byte>(item.Text)
                {
                    Key = uiControl.ParameterId.ToString(CultureInfo.InvariantCulture),
                    CollectionName = uiControl.CollectionConfiguration.Name,
                    Value = value
                });
                control.AddAllowedValue(value);
            }

            return control;
        }
    }
}
