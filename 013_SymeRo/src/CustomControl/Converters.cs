using System;
using System.Globalization;
using System.Windows.Data;
using SymeRo.DrawViewPage;

namespace SymeRo.CustomControl
{
    /// <summary>An animation-list button is enabled while an entry is selected.</summary>
    public class VisiableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>Move-up is enabled for a selected entry that is not already the first one.</summary>
    public class UpEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            AnimationList item = value as AnimationList;
            if (item == null)
                return false;
            return PageManager.GetInstance().curPageNode.curElementsAnimation.IndexOf(item) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>A table's DisableRowButton/DisableColumnButton flag becomes the delete button's IsEnabled.</summary>
    public class TableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
