using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// A page thumbnail that stays checked when chosen. index is the page it stands for and
    /// contentSource the picture its template shows; the template is set by the program that uses it.
    /// </summary>
    public class ThumbButton : ToggleButton
    {
        public static readonly DependencyProperty indexProperty =
            DependencyProperty.Register("index", typeof(int), typeof(ThumbButton), new PropertyMetadata(0));

        public static readonly DependencyProperty contentSourceProperty =
            DependencyProperty.Register("contentSource", typeof(ImageSource), typeof(ThumbButton), new PropertyMetadata(null));

        public int index
        {
            get { return (int)GetValue(indexProperty); }
            set { SetValue(indexProperty, value); }
        }

        public ImageSource contentSource
        {
            get { return (ImageSource)GetValue(contentSourceProperty); }
            set { SetValue(contentSourceProperty, value); }
        }
    }
}
