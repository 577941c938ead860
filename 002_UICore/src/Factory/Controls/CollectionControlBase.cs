/*
 * Base for labeled controls that offer a list of selectable choices together with a separate set
 * of allowed values; derived types fill both lists in their Create methods.
 */
using System.Collections.ObjectModel;
using UI.Core.Factory.DynamicProperties;

namespace UI.Core.Factory.Controls
{
    /// <summary>
    /// Control that offers a collection of choices, of which only the allowed values may be
    /// selected.
    /// </summary>
    public abstract class CollectionControlBase<T> : LabeledControlBase
    {
        /// <summary>
        /// Starts as an empty collection, so a derived Create can add choices at once without
        /// assigning Collection first.
        /// </summary>
        private ObservableCollection<SelectableDynamicPropertyBase<T>> _collection = new ObservableCollection<SelectableDynamicPropertyBase<T>>();

        public ObservableCollection<SelectableDynamicPropertyBase<T>> Collection
        {
            get { return _collection; }
            set
            {
                SetProperty(ref _collection, value);
            }
        }

        /// <summary>
        /// Get-only, so a binding always sees one instance; derived types change its contents
        /// through the two helpers below.
        /// </summary>
        public ObservableCollection<T> AllowedValues { get; } = new ObservableCollection<T>();

        protected void AddAllowedValue(T value)
        {
            // The Contains check stores each value only once: adding 1 twice leaves one entry.
            if (!AllowedValues.Contains(value))
            {
                AllowedValues.Add(value);
            }
        }

        protected void RemoveAllowedValue(T value)
        {
            // Removing a value that is not present does nothing.
            AllowedValues.Remove(value);
        }
    }
}
