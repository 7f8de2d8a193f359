using System.Windows;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// The four images an image button shows (normal, hover, pressed, disabled), resolved from
    /// whichever of its source properties are set. The templates in Themes/Generic.xaml show
    /// Normal and switch to the others with triggers on IsMouseOver, IsPressed/IsChecked and
    /// IsEnabled.
    /// </summary>
    public static class ImageState
    {
        private static readonly DependencyPropertyKey NormalKey = DependencyProperty.RegisterAttachedReadOnly("Normal", typeof(ImageSource), typeof(ImageState), new PropertyMetadata(null));
        private static readonly DependencyPropertyKey HoverKey = DependencyProperty.RegisterAttachedReadOnly("Hover", typeof(ImageSource), typeof(ImageState), new PropertyMetadata(null));
        private static readonly DependencyPropertyKey PressedKey = DependencyProperty.RegisterAttachedReadOnly("Pressed", typeof(ImageSource), typeof(ImageState), new PropertyMetadata(null));
        private static readonly DependencyPropertyKey DisabledKey = DependencyProperty.RegisterAttachedReadOnly("Disabled", typeof(ImageSource), typeof(ImageState), new PropertyMetadata(null));

        public static readonly DependencyProperty NormalProperty = NormalKey.DependencyProperty;
        public static readonly DependencyProperty HoverProperty = HoverKey.DependencyProperty;
        public static readonly DependencyProperty PressedProperty = PressedKey.DependencyProperty;
        public static readonly DependencyProperty DisabledProperty = DisabledKey.DependencyProperty;

        public static ImageSource GetNormal(DependencyObject d) { return (ImageSource)d.GetValue(NormalProperty); }
        public static ImageSource GetHover(DependencyObject d) { return (ImageSource)d.GetValue(HoverProperty); }
        public static ImageSource GetPressed(DependencyObject d) { return (ImageSource)d.GetValue(PressedProperty); }
        public static ImageSource GetDisabled(DependencyObject d) { return (ImageSource)d.GetValue(DisabledProperty); }

        /// <summary>Stores the resolved images; a missing hover, pressed or disabled image falls back to the normal one.</summary>
        public static void Set(DependencyObject d, ImageSource normal, ImageSource hover, ImageSource pressed, ImageSource disabled)
        {
            d.SetValue(NormalKey, normal);
            d.SetValue(HoverKey, hover ?? normal);
            d.SetValue(PressedKey, pressed ?? hover ?? normal);
            d.SetValue(DisabledKey, disabled ?? normal);
        }

        /// <summary>First non-null source.</summary>
        public static ImageSource First(params ImageSource[] sources)
        {
            foreach (ImageSource s in sources)
                if (s != null) return s;
            return null;
        }

        internal static DependencyProperty Image(string name, System.Type owner)
        {
            return DependencyProperty.Register(name, typeof(ImageSource), owner, new PropertyMetadata(null, (d, e) => ((IImageStates)d).UpdateImages()));
        }
    }

    /// <summary>A control whose resolved images (see <see cref="ImageState"/>) depend on its source properties.</summary>
    internal interface IImageStates
    {
        void UpdateImages();
    }
}
