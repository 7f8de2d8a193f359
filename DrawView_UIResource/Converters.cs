using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace DrawView_UIResource
{
    /// <summary>
    /// Enables a button while its source holds something: a count or number above zero, a
    /// non-empty collection or text, true, or any other non-null object.
    /// </summary>
    public class EnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return false;
            if (value is bool) return value;
            if (value is string) return ((string)value).Length > 0;
            if (value is ICollection) return ((ICollection)value).Count > 0;
            if (value is IConvertible)
            {
                try { return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > 0; }
                catch (FormatException) { return true; }
                catch (InvalidCastException) { return true; }
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
