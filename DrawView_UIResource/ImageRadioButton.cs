/*
 * Uses the same ImageState scheme as ImageButton, but with five image properties and no hover
 * input: UpdateImages passes null for hover, so the hover image is always the normal one, and
 * pressed and disabled fall back to normal when unset. SourceMarginLeft and SourceMarginBottom
 * share one callback that rebuilds the read-only SourceMargin thickness. The remaining properties
 * store size hints and the choice the button stands for, with no logic of their own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// Radio button that shows an image per state: normal, hover, checked/pressed and disabled.
    /// It also carries the choice it stands for: a quick style, an animation effect and direction.
    /// </summary>
    public class ImageRadioButton : RadioButton, IImageStates
    {
        static ImageRadioButton()
        {
            // Lets the ImageRadioButton style in the theme resources replace RadioButton's look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageRadioButton), new FrameworkPropertyMetadata(typeof(ImageRadioButton)));
        }

        /// <summary>
        /// Registered through ImageState.Image, so each change reruns UpdateImages; the resolved
        /// images stay null until one of these is first set.
        /// </summary>
        public static readonly DependencyProperty NormalImageSourceProperty = ImageState.Image("NormalImageSource", typeof(ImageRadioButton));
        public static readonly DependencyProperty PressedImageSourceProperty = ImageState.Image("PressedImageSource", typeof(ImageRadioButton));
        public static readonly DependencyProperty DisableImageSourceProperty = ImageState.Image("DisableImageSource", typeof(ImageRadioButton));
        public static readonly DependencyProperty normalSourceProperty = ImageState.Image("normalSource", typeof(ImageRadioButton));
        /// <summary>
        /// enabledSource fills the normal image only when NormalImageSource and normalSource are
        /// both unset.
        /// </summary>
        public static readonly DependencyProperty enabledSourceProperty = ImageState.Image("enabledSource", typeof(ImageRadioButton));

        /// <summary>
        /// NaN, WPF's value for an unset Width or Height, leaves a bound element auto-sized until a
        /// size is given.
        /// </summary>
        public static readonly DependencyProperty SourceWidthProperty = DependencyProperty.Register("SourceWidth", typeof(double), typeof(ImageRadioButton), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty SourceHeightProperty = DependencyProperty.Register("SourceHeight", typeof(double), typeof(ImageRadioButton), new PropertyMetadata(double.NaN));
        /// <summary>
        /// The default is written 0.0 because a dependency property default must match the
        /// registered double type; an int 0 would fail at registration. Both margin inputs share
        /// OnSourceMarginChanged, so editing either rebuilds SourceMargin.
        /// </summary>
        public static readonly DependencyProperty SourceMarginLeftProperty = DependencyProperty.Register("SourceMarginLeft", typeof(double), typeof(ImageRadioButton), new PropertyMetadata(0.0, OnSourceMarginChanged));
        public static readonly DependencyProperty SourceMarginBottomProperty = DependencyProperty.Register("SourceMarginBottom", typeof(double), typeof(ImageRadioButton), new PropertyMetadata(0.0, OnSourceMarginChanged));
        /// <summary>
        /// The key stays private so only this class can write SourceMargin; the public
        /// SourceMarginProperty exposes it for reading by bindings and styles.
        /// </summary>
        private static readonly DependencyPropertyKey SourceMarginKey = DependencyProperty.RegisterReadOnly("SourceMargin", typeof(Thickness), typeof(ImageRadioButton), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty SourceMarginProperty = SourceMarginKey.DependencyProperty;
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(string), typeof(ImageRadioButton));
        /// <summary>
        /// IndexValue, Type, quickStyle, effectMode and direction have no change callbacks; this
        /// class only stores them.
        /// </summary>
        public static readonly DependencyProperty IndexValueProperty = DependencyProperty.Register("IndexValue", typeof(string), typeof(ImageRadioButton));
        public static readonly DependencyProperty quickStyleProperty = DependencyProperty.Register("quickStyle", typeof(QuickStyle), typeof(ImageRadioButton));
        public static readonly DependencyProperty effectModeProperty = DependencyProperty.Register("effectMode", typeof(string), typeof(ImageRadioButton));
        public static readonly DependencyProperty directionProperty = DependencyProperty.Register("direction", typeof(string), typeof(ImageRadioButton));

        public ImageSource NormalImageSource { get { return (ImageSource)GetValue(NormalImageSourceProperty); } set { SetValue(NormalImageSourceProperty, value); } }
        public ImageSource PressedImageSource { get { return (ImageSource)GetValue(PressedImageSourceProperty); } set { SetValue(PressedImageSourceProperty, value); } }
        public ImageSource DisableImageSource { get { return (ImageSource)GetValue(DisableImageSourceProperty); } set { SetValue(DisableImageSourceProperty, value); } }
        public ImageSource normalSource { get { return (ImageSource)GetValue(normalSourceProperty); } set { SetValue(normalSourceProperty, value); } }
        /// <summary>The image of the choice (a line, a quick style, an effect preview).</summary>
        public ImageSource enabledSource { get { return (ImageSource)GetValue(enabledSourceProperty); } set { SetValue(enabledSourceProperty, value); } }
        public double SourceWidth { get { return (double)GetValue(SourceWidthProperty); } set { SetValue(SourceWidthProperty, value); } }
        public double SourceHeight { get { return (double)GetValue(SourceHeightProperty); } set { SetValue(SourceHeightProperty, value); } }
        /// <summary>
        /// Setting either wrapper runs the same margin callback that a XAML value or a binding
        /// would.
        /// </summary>
        public double SourceMarginLeft { get { return (double)GetValue(SourceMarginLeftProperty); } set { SetValue(SourceMarginLeftProperty, value); } }
        public double SourceMarginBottom { get { return (double)GetValue(SourceMarginBottomProperty); } set { SetValue(SourceMarginBottomProperty, value); } }
        /// <summary>Image margin built from SourceMarginLeft and SourceMarginBottom.</summary>
        public Thickness SourceMargin { get { return (Thickness)GetValue(SourceMarginProperty); } }
        /// <summary>"Image": the image fills the button instead of sitting beside the content.</summary>
        public string Type { get { return (string)GetValue(TypeProperty); } set { SetValue(TypeProperty, value); } }
        public string IndexValue { get { return (string)GetValue(IndexValueProperty); } set { SetValue(IndexValueProperty, value); } }
        public QuickStyle quickStyle { get { return (QuickStyle)GetValue(quickStyleProperty); } set { SetValue(quickStyleProperty, value); } }
        /// <summary>Name of the animation effect the button chooses.</summary>
        public string effectMode { get { return (string)GetValue(effectModeProperty); } set { SetValue(effectModeProperty, value); } }
        /// <summary>Name of the animation direction the button chooses.</summary>
        public string direction { get { return (string)GetValue(directionProperty); } set { SetValue(directionProperty, value); } }

        /// <summary>
        /// Rebuilds the margin from both inputs each time: SourceMarginLeft = 6 and
        /// SourceMarginBottom = 2 give Thickness(6, 0, 0, 2), that is left 6, top 0, right 0,
        /// bottom 2. Until either is set, SourceMargin stays the zero default.
        /// </summary>
        private static void OnSourceMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageRadioButton b = (ImageRadioButton)d;
            // Writing through the key is the only way to set a read-only dependency property.
            b.SetValue(SourceMarginKey, new Thickness(b.SourceMarginLeft, 0, 0, b.SourceMarginBottom));
        }

        /// <summary>
        /// Explicit implementation, reached only through the ImageState.Image callbacks.
        /// </summary>
        void IImageStates.UpdateImages()
        {
            ImageSource normal = ImageState.First(NormalImageSource, normalSource, enabledSource);
            // With only NormalImageSource = A and enabledSource = E set, normal is A and E is
            // ignored, while hover, pressed and disabled all fall back to A.
            ImageState.Set(this, normal, null, PressedImageSource, DisableImageSource);
        }
    }
}
