/*
 * Builds drop-down list view models whose items carry int values. Items come from a static
 * collection configuration, from a list delivered later through the messenger, or from both. The
 * constructor hooks the item collection, so each item added or removed also adds or removes its
 * Value in the base class's allowed values. The two Create factories fill the same fields. One
 * takes the parameter id from the UiControl. The other takes an explicit id and default value, and
 * passes a ComboBoxItemsSourceConverter when it subscribes.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using UI.Core.Converters;
using UI.Core.EventMessenger;
using UI.Core.Factory.DynamicProperties;
using UI.Core.Helpers.Types;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Conventions;

namespace UI.Core.Factory.Controls
{
    public class ComboBoxControl : CollectionControlBase<int>
    {
        public ComboBoxControl()
        {
            // Subscribing here, before any item exists, means the items added by Create's loops
            // register their allowed values with no separate pass.
            Collection.CollectionChanged += Collection_CollectionChanged;
        }

        public override ControlType ControlType => ControlType.DropDownList;

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove actions change the allowed values; Replace, Move and Reset leave
            // them as they are.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // NewItems is cast item by item to SelectableDynamicPropertyBase<int>, and
                    // each item's int Value is passed to AddAllowedValue.
                    foreach (SelectableDynamicPropertyBase<int> item in e.NewItems)
                    {
                        AddAllowedValue(item.Value);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (SelectableDynamicPropertyBase<int> item in e.OldItems)
                    {
                        RemoveAllowedValue(item.Value);
                    }

                    break;
            }
        }


        public static ComboBoxControl Create(UiControl uiControl)
        {
            var control = new ComboBoxControl()
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(uiControl),
                LabelControl = LabelControl.Create(uiControl),
            };

            // CollectionConfiguration is optional; when it is null the control starts with no
            // static items.
            if (uiControl.CollectionConfiguration != null)
            {
                foreach (var item in uiControl.CollectionConfiguration.CollectionItems)
                {
                    // Each item's Key is the parameter id as invariant text, so id 42 gives "42".
                    // Its Value is item.Value converted by TypeConverter and unboxed to int.
                    control.Collection.Add(new SelectableDynamicPropertyBase<int>(item.Text)
                    {
                        Key = uiControl.ParameterId.ToString(CultureInfo.InvariantCulture),
                        CollectionName = uiControl.CollectionConfiguration.Name,
                        Value = (int)TypeConverter.Convert(typeof(int), item.Value)
                    });
                }
            }

            if (uiControl.ListConfiguration != null)
            {
                // Binds the control's Collection to messages for the list's StartId, so items can
                // arrive after creation; no converter is passed here.
                Messenger.Instance.Subscribe(control, x => x.Collection, uiControl.ListConfiguration.StartId);
            }

            return control;
        }

        /// <summary>
        /// Same steps as the other Create, but the property and the item keys use parameterId
        /// instead of uiControl.ParameterId, and defaultValue goes to GenerateProperty.
        /// </summary>
        public static ComboBoxControl Create(int parameterId, UiControl uiControl, object defaultValue)
        {
            var control = new ComboBoxControl
            {
                ValidationRule = uiControl.Validate,
                Disabled = uiControl.Disabled,
                ReadOnly = uiControl.ReadOnly,
                Property = PropertyVault.Default.GenerateProperty(parameterId, uiControl, defaultValue),
                LabelControl = LabelControl.Create(uiControl),
            };

            if (uiControl.CollectionConfiguration != null)
            {
                foreach (var item in uiControl.CollectionConfiguration.CollectionItems)
                {
                    control.Collection.Add(new SelectableDynamicPropertyBase<int>(item.Text)
                    {
                        Key = parameterId.ToString(CultureInfo.InvariantCulture),
                        CollectionName = uiControl.CollectionConfiguration.Name,
                        Value = (int)TypeConverter.Convert(typeof(int), item.Value)
                    });
                }
            }

            if (uiControl.ListConfiguration != null)
            {
                // Unlike the single-argument overload, this subscription also passes a
                // ComboBoxItemsSourceConverter.
                Messenger.Instance.Subscribe(control, x => x.Collection, uiControl.ListConfiguration.StartId,
                    new ComboBoxItemsSourceConverter());
            }

            return control;
        }
    }
}
