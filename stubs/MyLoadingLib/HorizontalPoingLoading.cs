// Stand-in for the maker's loading-animation library (MyLoadingLib.HorizontalPoingLoading, a row of
// moving dots shown while a list loads), which can't be had here. Its animation is not rebuilt:
// it is a plain indeterminate progress bar, shown and hidden as the callers set its Visibility.
using System.Windows;
using System.Windows.Controls;

namespace MyLoadingLib
{
    public class HorizontalPoingLoading : ProgressBar
    {
        public HorizontalPoingLoading()
        {
            IsIndeterminate = true;
            Height = 6;
            MinWidth = 60;
            VerticalAlignment = VerticalAlignment.Center;
        }
    }
}
