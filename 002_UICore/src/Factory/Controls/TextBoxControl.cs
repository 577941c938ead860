using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// Free text input; also used for MAC addresses and PINs, which it reports as its ControlType.
    /// </summary>
    public class TextBoxControl : LabeledControlBase
    {
        private ControlType _controlType = ControlType.TextBox;

        public override ControlType ControlType => _controlType;

        public static TextBoxControl Create(UiControl uiControl)
        {
            return new TextBoxControl()
            {
                _controlType = Generators.DetectControlType(uiControl),
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };
        }
    }
}
