/*
 * A labeled numeric control view model whose two factories copy the validation rule and the
 * disabled and read-only flags from the UiControl, and create its property and label.
 */
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls
{
    public class IntegerUpDownControl : LabeledControlBase
    {
        public override ControlType ControlType => ControlType.DoubleUpDown;

        public static IntegerUpDownControl Create(UiControl uiControl)
        {
            return new IntegerUpDownControl()
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };
        }

        /// <summary>
        /// The property uses the explicit parameterId and defaultValue, but the label is still
        /// keyed on uiControl.ParameterId through LabelControl.Create(uiControl).
        /// </summary>
        public static IntegerUpDownControl Create(int parameterId, UiControl uiControl, object defaultValue)
        {
            return new IntegerUpDownControl()
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(parameterId, uiControl, defaultValue),
                LabelControl = LabelControl.Create(uiControl),
            };
        }
    }
}
