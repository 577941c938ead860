using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using UI.Core.Factory.DynamicProperties;

namespace UI.Core.Converters
{
    /// <summary>
    /// Turns a list's entries into combo box items, leaving out the empty entries. Anything else
    /// than a list's entries is not handed on.
    /// </summary>
    public class ComboBoxItemsSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable<SelectableDynamicPropertyBase<int>> entries
                ? new ObservableCollection<SelectableDynamicPropertyBase<int>>(entries.Where(entry => !string.IsNullOrEmpty(entry.Text)))
                : Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
