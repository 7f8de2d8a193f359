/*
 * Provides a radio button for menus that holds four image sources, one per visual state, as
 * dependency properties that styles and bindings can set. The static constructor makes this type
 * its own default style key, so its template comes from the theme dictionary of this assembly and
 * not from RadioButton's. The images are handed to ImageState.Set only through UpdateImages, which
 * is reachable only through an IImageStates reference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>Menu entry as a radio button: an image per state with the caption beside it.</summary>
    public class MenuItemRadioButton : RadioButton, IImageStates
    {
        static MenuItemRadioButton()
        {
            // Without this override the control would keep RadioButton's default style and never
            // pick up a template made for it.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuItemRadioButton), new FrameworkPropertyMetadata(typeof(MenuItemRadioButton)));
        }

        /// <summary>
        /// Each property is registered through ImageState.Image with its name and this owner type;
        /// XAML sets dependency properties through SetValue directly, so the CLR wrappers below add
        /// no logic of their own.
        /// </summary>
        public static readonly DependencyProperty NormalImageSourceProperty = ImageState.Image("NormalImageSource", typeof(MenuItemRadioButton));
        public static readonly DependencyProperty HoverImageSourceProperty = ImageState.Image("HoverImageSource", typeof(MenuItemRadioButton));
        public static readonly DependencyProperty PressedImageSourceProperty = ImageState.Image("PressedImageSource", typeof(MenuItemRadioButton));
        public static readonly DependencyProperty DisableImageSourceProperty = ImageState.Image("DisableImageSource", typeof(MenuItemRadioButton));

        public ImageSource NormalImageSource { get { return (ImageSource)GetValue(NormalImageSourceProperty); } set { SetValue(NormalImageSourceProperty, value); } }
        public ImageSource HoverImageSource { get { return (ImageSource)GetValue(HoverImageSourceProperty); } set { SetValue(HoverImageSourceProperty, value); } }
        public ImageSource PressedImageSource { get { return (ImageSource)GetValue(PressedImageSourceProperty); } set { SetValue(PressedImageSourceProperty, value); } }
        public ImageSource DisableImageSource { get { return (ImageSource)GetValue(DisableImageSourceProperty); } set { SetValue(DisableImageSourceProperty, value); } }

        /// <summary>
        /// Explicit interface implementation: this button and its four sources are passed to
        /// ImageState.Set in normal, hover, pressed, disable order.
        /// </summary>
        void IImageStates.UpdateImages()
        {
            ImageState.Set(this, NormalImageSource, HoverImageSource, PressedImageSource, DisableImageSource);
        }
    }
}
