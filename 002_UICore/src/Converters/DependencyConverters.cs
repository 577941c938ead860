using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace UI.Core.Converters
{
    /// <summary>
    /// Tells whether a parameter's value is one of the comma-separated values given as the
    /// converter parameter, comparing invariant texts.
    /// </summary>
    public abstract class DependencyConverterBase : IValueConverter
    {
        protected static bool IsOneOf(object value, object values) =>
            System.Convert.ToString(values, CultureInfo.InvariantCulture).Split(',').Select(v => v.Trim())
                .Contains(System.Convert.ToString(value, CultureInfo.InvariantCulture));

        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Visible when the value is listed, else collapsed.
    /// </summary>
    public class ControlVisibilityConverter : DependencyConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsOneOf(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Collapsed when the value is listed, else visible.
    /// </summary>
    public class ControlInvisibilityConverter : DependencyConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsOneOf(value, parameter) ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Gives Disabled: enabled only when the value is listed.
    /// </summary>
    public class EnableControlConverter : DependencyConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !IsOneOf(value, parameter);
    }

    /// <summary>
    /// Gives Disabled: disabled when the value is listed.
    /// </summary>
    public class DisableControlConverter : DependencyConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => IsOneOf(value, parameter);
    }
}
