/*
 * Builds a labeled text input that is restricted by a mask taken from the control's list or
 * collection configuration, with its value taken from the shared PropertyVault.
 */
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// Text input restricted by the Mask of the control's list or collection configuration.
    /// </summary>
    public class TextBoxMaskedControl : LabeledControlBase
    {
        private string _mask;

        public override ControlType ControlType => ControlType.MaskedTextBox;

        /// <summary>
        /// The setter raises change notification, so a bound view picks up a new mask.
        /// </summary>
        public string Mask
        {
            get { return _mask; }
            set
            {
                SetProperty(ref _mask, value);
            }
        }

        public static TextBoxMaskedControl Create(UiControl uiControl)
        {
            // The list configuration wins, and the collection's Mask is used only when
            // ListConfiguration or its Mask is null. When both are missing, Mask stays null.
            return new TextBoxMaskedControl()
            {
                Mask = uiControl.ListConfiguration?.Mask ?? uiControl.CollectionConfiguration?.Mask,
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };
        }
    }
}
