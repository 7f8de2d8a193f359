/*
 * Sums the first two values of a WPF multi-binding as doubles to give one height; converting back
 * returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace SymeRo.DrawViewTable
{
    public class TableHeightConver : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each value is turned to text and parsed under the current thread culture, so 20 and
            // 30 give 50.
            return double.Parse(values[0].ToString()) + double.Parse(values[1].ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
