/*
 * Builds a labeled numeric up-down input from a UiControl description, copying its validation,
 * disabled and read-only settings and taking its value from the shared PropertyVault.
 */
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls
{
    public class DoubleUpDownControl : LabeledControlBase
    {
        public override ControlType ControlType => ControlType.DoubleUpDown;

        public static DoubleUpDownControl Create(UiControl uiControl)
        {
            // Controls with the same ParameterId share one property, so a change made in one shows
            // in the others.
            return new DoubleUpDownControl()
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };
        }
    }
}
