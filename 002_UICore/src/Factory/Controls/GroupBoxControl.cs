/*
 * A titled container view model that holds child controls and a layout orientation. It derives its
 * localization and tooltip keys from the header text.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Configuration.Generator.Conventions;
using UI.Core.Localization;

namespace UI.Core.Factory.Controls
{
    public class GroupBoxControl : ControlBase, ILocalizable
    {
        private ObservableCollection<ControlBase> _controls;
        private string _header;
        private Orientation _orientation;

        public GroupBoxControl(string header, Orientation orientation)
        {
            Header = header;
            Orientation = orientation;
            // Starts with an empty collection so Controls is not null before a caller replaces it;
            // Generators replaces it through an object initializer right after construction.
            Controls = new ObservableCollection<ControlBase>();
        }

        public override ControlType ControlType => ControlType.GroupBox;

        public ObservableCollection<ControlBase> Controls
        {
            get { return _controls; }
            set
            {
                SetProperty(ref _controls, value);
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                SetProperty(ref _header, value);
            }
        }
        public string PropertyId { get; private set; }
        /// <summary>
        /// Lowercases the header and replaces slashes and spaces with underscores, so "Power /
        /// Mode" becomes "group.power___mode". A null Header throws here.
        /// </summary>
        public string LocalizationKey => $"group.{Header.ToLowerInvariant().Replace("/", "_").Replace(" ", "_")}";
        public string TooltipLocalizationKey => $"{LocalizationKey}.tooltip";
        public string UnlocalizedValue => Header;
        public object[] Params { get; private set; }

        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                SetProperty(ref _orientation, value);
            }
        }
    }
}
