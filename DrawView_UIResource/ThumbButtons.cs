using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>Page thumbnail: the page image (contentSource) with its 1-based number (index); checked is the current page.</summary>
    public class ThumbRadioButton : RadioButton
    {
        static ThumbRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ThumbRadioButton), new FrameworkPropertyMetadata(typeof(ThumbRadioButton)));
        }

        public static readonly DependencyProperty contentSourceProperty = DependencyProperty.Register("contentSource", typeof(ImageSource), typeof(ThumbRadioButton));
        public static readonly DependencyProperty indexProperty = DependencyProperty.Register("index", typeof(int), typeof(ThumbRadioButton));

        public ImageSource contentSource { get { return (ImageSource)GetValue(contentSourceProperty); } set { SetValue(contentSourceProperty, value); } }
        public int index { get { return (int)GetValue(indexProperty); } set { SetValue(indexProperty, value); } }
    }

    /// <summary>
    /// Selectable thumbnail of a template, background or file: contentSource is the image shown,
    /// originalSource the full image it stands for, BgColor the background colour (a colour name or
    /// #ARGB text) used when there is no image.
    /// </summary>
    public class ThumbSeletButton : RadioButton
    {
        static ThumbSeletButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ThumbSeletButton), new FrameworkPropertyMetadata(typeof(ThumbSeletButton)));
        }

        public static readonly DependencyProperty contentSourceProperty = DependencyProperty.Register("contentSource", typeof(ImageSource), typeof(ThumbSeletButton));
        public static readonly DependencyProperty originalSourceProperty = DependencyProperty.Register("originalSource", typeof(ImageSource), typeof(ThumbSeletButton));
        public static readonly DependencyProperty BgColorProperty = DependencyProperty.Register("BgColor", typeof(string), typeof(ThumbSeletButton));

        public ImageSource contentSource { get { return (ImageSource)GetValue(contentSourceProperty); } set { SetValue(contentSourceProperty, value); } }
        public ImageSource originalSource { get { return (ImageSource)GetValue(originalSourceProperty); } set { SetValue(originalSourceProperty, value); } }
        public string BgColor { get { return (string)GetValue(BgColorProperty); } set { SetValue(BgColorProperty, value); } }
    }
}
