using System;
using System.Globalization;

namespace UI.Core.Helpers.Types
{
    public static class TypeConverter
    {
        /// <summary>
        /// Converts with the invariant culture. Null, or an empty text for a value type, gives the
        /// type's default.
        /// </summary>
        public static object Convert(Type type, object value)
        {
            if (value == null || (type.IsValueType && value is string text && text.Length == 0))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            return type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
