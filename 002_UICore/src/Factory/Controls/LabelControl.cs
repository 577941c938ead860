/*
 * Label view model for localized text. It holds a primary key and an optional secondary key,
 * fallback Text, Units and a Temp value, and builds its localization and tooltip keys from the two
 * keys. Three Create factories make a label for a UiControl, for a single key with default text,
 * or for a two-part key.
 */
using System.Globalization;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.Localization;

namespace UI.Core.Factory.Controls
{
    public class LabelControl : ControlBase, ILocalizable
    {
        private string _text;
        private string _units;
        private string _temp;
        private object _localizationPrimaryKey;
        private object _localizationSecondaryKey;

        public override ControlType ControlType => ControlType.Label;

        public string PropertyId => LocalizationKey;

        /// <summary>
        /// If the secondary key is null or renders as empty, the key is the primary key alone;
        /// otherwise it is "primary.secondary", so "12" and "min" give "12.min". A null primary key
        /// throws in the first branch.
        /// </summary>
        public string LocalizationKey
        {
            get
            {
                if (LocalizationSecondaryKey == null || string.IsNullOrEmpty(LocalizationSecondaryKey.ToString()))
                {
                    return LocalizationPrimaryKey.ToString();
                }
                else
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", LocalizationPrimaryKey, LocalizationSecondaryKey);
                }
            }
        }

        /// <summary>
        /// Appends ".tooltip" to the key, so "12.min" gives "12.min.tooltip".
        /// </summary>
        public string TooltipLocalizationKey => string.Format(CultureInfo.InvariantCulture, "{0}.tooltip", LocalizationKey);
        public string UnlocalizedValue => Text;
        public object[] Params { get; private set; }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value);
            }
        }

        public string Units
        {
            get { return _units; }
            set
            {
                SetProperty(ref _units, value);
            }
        }

        public string Temp
        {
            get { return _temp; }
            set
            {
                SetProperty(ref _temp, value);
            }
        }

        public object LocalizationPrimaryKey
        {
            get { return _localizationPrimaryKey; }
            set
            {
                SetProperty(ref _localizationPrimaryKey, value);
            }
        }

        public object LocalizationSecondaryKey
        {
            get { return _localizationSecondaryKey; }
            set
            {
                SetProperty(ref _localizationSecondaryKey, value);
            }
        }

        /// <summary>
        /// The primary key is the parameter id as invariant text, and the configured Label goes
        /// into Temp, not Text, so UnlocalizedValue stays null for these labels.
        /// </summary>
        public static LabelControl Create(UiControl uiControl)
        {
            return new LabelControl()
            {
                LocalizationPrimaryKey = uiControl.ParameterId.ToString(CultureInfo.InvariantCulture),
                Units = uiControl.Units,
                Temp = uiControl.Label,
            };
        }

        public static LabelControl Create(object primaryLocalizationKey, string defaultValue)
        {
            var control = new LabelControl();

            // Any object is formatted with the invariant culture, so 3.5 gives "3.5" on every
            // locale, and a null key gives an empty string.
            control.LocalizationPrimaryKey = string.Format(CultureInfo.InvariantCulture, "{0}", primaryLocalizationKey);
            control.Text = defaultValue;

            return control;
        }

        public static LabelControl Create(string primaryLocalizationKey, string secondaryLocalizationKey, string defaultValue)
        {
            return new LabelControl()
            {
                LocalizationPrimaryKey = primaryLocalizationKey,
                LocalizationSecondaryKey = secondaryLocalizationKey,
                Text = defaultValue,
            };
        }
    }
}
