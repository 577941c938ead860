/*
 * View model for an Lls parameter with its own label, whose localization and tooltip keys are
 * built from its property's id.
 */
using System.Globalization;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.Localization;

namespace UI.Core.Factory.Controls
{
    public class LlsControl : ControlBase, ILocalizable
    {
        private LabelControl _labelControl;

        public LabelControl LabelControl
        {
            get { return _labelControl; }
            set
            {
                SetProperty(ref _labelControl, value);
            }
        }
        public override ControlType ControlType => ControlType.Lls;
        /// <summary>
        /// Reads Property.Id, so it needs Property assigned first; Create assigns it.
        /// </summary>
        public string PropertyId => Property.Id.ToString(CultureInfo.InvariantCulture);
        public string LocalizationKey => PropertyId;
        public string TooltipLocalizationKey { get { return string.Format("{0}.tooltip", LocalizationKey); } }
        public string UnlocalizedValue { get; private set; }
        public object[] Params => null;

        /// <summary>
        /// Unlike the other factories, this one does not copy Disabled or ReadOnly from the
        /// UiControl.
        /// </summary>
        public static LlsControl Create(UiControl uiControl)
        {
            return new LlsControl()
            {
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
                ValidationRule = uiControl.Validate,
            };
        }
    }
}
