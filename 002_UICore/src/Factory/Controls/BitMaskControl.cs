/*
 * Builds a labeled bit-mask input from a UiControl description, copying its validation, disabled
 * and read-only settings and taking its value from the shared PropertyVault.
 */
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls
{
    public class BitMaskControl : LabeledControlBase
    {
        public override ControlType ControlType => ControlType.BitMask;

        public static BitMaskControl Create(UiControl uiControl)
        {
            // The property comes from PropertyVault.Default, so any control with the same
            // ParameterId edits the same instance.
            return new BitMaskControl()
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
