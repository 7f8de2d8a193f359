/*
 * Provides a pen-choice radio button whose look comes from three image sources, held as dependency
 * properties registered through ImageState.Image. Its default style key is its own type, so its
 * template is looked up in the assembly's theme dictionary. UpdateImages, reachable only through
 * IImageStates, maps the three images onto the four state slots that ImageState.Set takes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>Pen choice: normalSource when unchecked, pressedSource when checked, clickSource while pressed.</summary>
    public class PenRadioButton : RadioButton, IImageStates
    {
        static PenRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PenRadioButton), new FrameworkPropertyMetadata(typeof(PenRadioButton)));
        }

        /// <summary>
        /// The lower-case names are the registered names, so XAML and bindings must use them
        /// exactly as written.
        /// </summary>
        public static readonly DependencyProperty normalSourceProperty = ImageState.Image("normalSource", typeof(PenRadioButton));
        public static readonly DependencyProperty pressedSourceProperty = ImageState.Image("pressedSource", typeof(PenRadioButton));
        public static readonly DependencyProperty clickSourceProperty = ImageState.Image("clickSource", typeof(PenRadioButton));

        public ImageSource normalSource { get { return (ImageSource)GetValue(normalSourceProperty); } set { SetValue(normalSourceProperty, value); } }
        public ImageSource pressedSource { get { return (ImageSource)GetValue(pressedSourceProperty); } set { SetValue(pressedSourceProperty, value); } }
        public ImageSource clickSource { get { return (ImageSource)GetValue(clickSourceProperty); } set { SetValue(clickSourceProperty, value); } }

        /// <summary>
        /// The fourth, disabled slot is given null, so this button supplies no disabled image; the
        /// pressed slot is built from pressedSource and clickSource by ImageState.First.
        /// </summary>
        void IImageStates.UpdateImages()
        {
            // Hover shows the click image; checked and pressed show the pressed one.
            ImageState.Set(this, normalSource, clickSource, ImageState.First(pressedSource, clickSource), null);
        }
    }
}
