using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.EventMessenger;
using UI.Core.Factory.DynamicProperties;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// A list of NumberOfItems entries, one parameter each, numbered from StartId. Whenever an entry
    /// changes, the entries are published under StartId as choices (value: the entry's index), which
    /// is what list-fed combo boxes subscribe to.
    /// </summary>
    public class ListControl : LabeledControlBase
    {
        private int _startId;
        private string _name;

        public override ControlType ControlType => ControlType.List;

        public ObservableCollection<DynamicPropertyBase> Items { get; } = new ObservableCollection<DynamicPropertyBase>();

        /// <summary>
        /// ListConfiguration must be non-null; the generator merges it into every control that
        /// names a list.
        /// </summary>
        public static ListControl Create(UiControl uiControl)
        {
            var list = uiControl.ListConfiguration;
            var control = new ListControl()
            {
                _startId = list.StartId,
                _name = list.Name,
                ValidationRule = list.Validate ?? uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly || list.IsReadOnly,
                LabelControl = LabelControl.Create(uiControl),
            };

            for (var i = 0; i < list.NumberOfItems; i++)
            {
                var item = PropertyVault.Default.GenerateProperty(list.StartId + i, uiControl, list.Default);
                item.PropertyChanged += control.Item_PropertyChanged;
                control.Items.Add(item);
            }

            control.PublishEntries();
            return control;
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DynamicPropertyBase.Value))
            {
                PublishEntries();
            }
        }

        private void PublishEntries()
        {
            Messenger.Instance.Publish(_startId, new ObservableCollection<SelectableDynamicPropertyBase<int>>(
                Items.Select((item, index) => new SelectableDynamicPropertyBase<int>(Convert.ToString(item.GetValue(), CultureInfo.InvariantCulture))
                {
                    Key = item.Id.ToString(CultureInfo.InvariantCulture),
                    CollectionName = _name,
                    Value = index
                })));
        }
    }
}
