/*
 * Each of the eight image properties is registered through ImageState.Image, whose change callback
 * calls UpdateImages; that resolves the two naming families into ImageState's Normal, Hover,
 * Pressed and Disabled attached values, which the template reads. Until one image property
 * changes, those four stay null. The remaining properties only store values: the size hints
 * default to NaN, FlagDelete to Collapsed, and the rest to their type's default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// Button that shows an image for each state. The XAML screens set NormalImageSource,
    /// PressedImageSource and DisableImageSource (or enabledSource alone); code and SymeRo's own
    /// templates use normalSource, overSource/hoverSource and pressedSource. Both families feed the
    /// same normal/hover/pressed/disabled images that the default template switches between.
    /// </summary>
    public class ImageButton : Button, IImageStates
    {
        static ImageButton()
        {
            // Points the default style key at this type so the ImageButton style in the theme
            // resources replaces Button's look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        /// <summary>
        /// ImageState.Image registers an ImageSource property with a null default whose callback
        /// casts the owner to IImageStates, so any type using it must implement that interface or
        /// the first set throws.
        /// </summary>
        public static readonly DependencyProperty normalSourceProperty = ImageState.Image("normalSource", typeof(ImageButton));
        public static readonly DependencyProperty hoverSourceProperty = ImageState.Image("hoverSource", typeof(ImageButton));
        /// <summary>
        /// hoverSource and overSource both feed the hover image; when both are set, hoverSource
        /// wins because it is listed first in UpdateImages.
        /// </summary>
        public static readonly DependencyProperty overSourceProperty = ImageState.Image("overSource", typeof(ImageButton));
        public static readonly DependencyProperty pressedSourceProperty = ImageState.Image("pressedSource", typeof(ImageButton));
        /// <summary>
        /// enabledSource fills the normal image only when neither NormalImageSource nor
        /// normalSource is set.
        /// </summary>
        public static readonly DependencyProperty enabledSourceProperty = ImageState.Image("enabledSource", typeof(ImageButton));
        public static readonly DependencyProperty NormalImageSourceProperty = ImageState.Image("NormalImageSource", typeof(ImageButton));
        public static readonly DependencyProperty PressedImageSourceProperty = ImageState.Image("PressedImageSource", typeof(ImageButton));
        /// <summary>
        /// DisableImageSource is the only input for the disabled image; without it the button shows
        /// its normal image while disabled.
        /// </summary>
        public static readonly DependencyProperty DisableImageSourceProperty = ImageState.Image("DisableImageSource", typeof(ImageButton));

        /// <summary>
        /// Like the other non-image properties below, IndexValue has no change callback and this
        /// class never reads it; its meaning comes from the template and the code that sets it.
        /// </summary>
        public static readonly DependencyProperty IndexValueProperty = DependencyProperty.Register("IndexValue", typeof(string), typeof(ImageButton));
        /// <summary>
        /// NaN is the value WPF treats as an unset Width or Height, so a template that binds an
        /// element's size to this leaves it auto-sized until a number is given.
        /// </summary>
        public static readonly DependencyProperty SourceWidthProperty = DependencyProperty.Register("SourceWidth", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty SourceHeightProperty = DependencyProperty.Register("SourceHeight", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Collapsed by default: the delete mark stays hidden and takes no layout space until code
        /// shows it.
        /// </summary>
        public static readonly DependencyProperty FlagDeleteProperty = DependencyProperty.Register("FlagDelete", typeof(Visibility), typeof(ImageButton), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty NumProperty = DependencyProperty.Register("Num", typeof(int), typeof(ImageButton));
        public static readonly DependencyProperty targetPathProperty = DependencyProperty.Register("targetPath", typeof(string), typeof(ImageButton));
        public static readonly DependencyProperty strResourceProperty = DependencyProperty.Register("strResource", typeof(string), typeof(ImageButton));
        public static readonly DependencyProperty RightContentProperty = DependencyProperty.Register("RightContent", typeof(string), typeof(ImageButton));
        public static readonly DependencyProperty rectWidthProperty = DependencyProperty.Register("rectWidth", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty rectHeightProperty = DependencyProperty.Register("rectHeight", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Unset, this is a zero CornerRadius, that is square corners.
        /// </summary>
        public static readonly DependencyProperty cornerRadiusProperty = DependencyProperty.Register("cornerRadius", typeof(CornerRadius), typeof(ImageButton));
        public static readonly DependencyProperty ImagePointProperty = DependencyProperty.Register("ImagePoint", typeof(Point), typeof(ImageButton));
        public static readonly DependencyProperty imgButtonWithProperty = DependencyProperty.Register("imgButtonWith", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty imgButtonHeigthProperty = DependencyProperty.Register("imgButtonHeigth", typeof(double), typeof(ImageButton), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Unset, contentMargin is a zero Thickness.
        /// </summary>
        public static readonly DependencyProperty contentMarginProperty = DependencyProperty.Register("contentMargin", typeof(Thickness), typeof(ImageButton));

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue; XAML and bindings set the dependency
        /// property directly, so any work that must follow a change belongs in the property's
        /// metadata callback, as the image properties do.
        /// </summary>
        public ImageSource normalSource { get { return (ImageSource)GetValue(normalSourceProperty); } set { SetValue(normalSourceProperty, value); } }
        public ImageSource hoverSource { get { return (ImageSource)GetValue(hoverSourceProperty); } set { SetValue(hoverSourceProperty, value); } }
        public ImageSource overSource { get { return (ImageSource)GetValue(overSourceProperty); } set { SetValue(overSourceProperty, value); } }
        public ImageSource pressedSource { get { return (ImageSource)GetValue(pressedSourceProperty); } set { SetValue(pressedSourceProperty, value); } }
        public ImageSource enabledSource { get { return (ImageSource)GetValue(enabledSourceProperty); } set { SetValue(enabledSourceProperty, value); } }
        public ImageSource NormalImageSource { get { return (ImageSource)GetValue(NormalImageSourceProperty); } set { SetValue(NormalImageSourceProperty, value); } }
        public ImageSource PressedImageSource { get { return (ImageSource)GetValue(PressedImageSourceProperty); } set { SetValue(PressedImageSourceProperty, value); } }
        public ImageSource DisableImageSource { get { return (ImageSource)GetValue(DisableImageSourceProperty); } set { SetValue(DisableImageSourceProperty, value); } }

        /// <summary>Identifier of the command the button stands for.</summary>
        public string IndexValue { get { return (string)GetValue(IndexValueProperty); } set { SetValue(IndexValueProperty, value); } }
        public double SourceWidth { get { return (double)GetValue(SourceWidthProperty); } set { SetValue(SourceWidthProperty, value); } }
        public double SourceHeight { get { return (double)GetValue(SourceHeightProperty); } set { SetValue(SourceHeightProperty, value); } }
        /// <summary>Visibility of the small delete mark in the corner.</summary>
        public Visibility FlagDelete { get { return (Visibility)GetValue(FlagDeleteProperty); } set { SetValue(FlagDeleteProperty, value); } }
        public int Num { get { return (int)GetValue(NumProperty); } set { SetValue(NumProperty, value); } }
        /// <summary>Program or file the button opens.</summary>
        public string targetPath { get { return (string)GetValue(targetPathProperty); } set { SetValue(targetPathProperty, value); } }
        /// <summary>Resource key or path of what the button inserts.</summary>
        public string strResource { get { return (string)GetValue(strResourceProperty); } set { SetValue(strResourceProperty, value); } }
        /// <summary>Key carried beside the content (for example a student id).</summary>
        public string RightContent { get { return (string)GetValue(RightContentProperty); } set { SetValue(RightContentProperty, value); } }
        /// <summary>Size of the image area.</summary>
        public double rectWidth { get { return (double)GetValue(rectWidthProperty); } set { SetValue(rectWidthProperty, value); } }
        public double rectHeight { get { return (double)GetValue(rectHeightProperty); } set { SetValue(rectHeightProperty, value); } }
        public CornerRadius cornerRadius { get { return (CornerRadius)GetValue(cornerRadiusProperty); } set { SetValue(cornerRadiusProperty, value); } }
        /// <summary>Centre of the round image clip.</summary>
        public Point ImagePoint { get { return (Point)GetValue(ImagePointProperty); } set { SetValue(ImagePointProperty, value); } }
        /// <summary>Radii of the round image clip.</summary>
        public double imgButtonWith { get { return (double)GetValue(imgButtonWithProperty); } set { SetValue(imgButtonWithProperty, value); } }
        public double imgButtonHeigth { get { return (double)GetValue(imgButtonHeigthProperty); } set { SetValue(imgButtonHeigthProperty, value); } }
        public Thickness contentMargin { get { return (Thickness)GetValue(contentMarginProperty); } set { SetValue(contentMarginProperty, value); } }

        /// <summary>
        /// Explicit implementation, reached only through the ImageState.Image callbacks. Example:
        /// with only enabledSource = E and overSource = O set, normal is E, hover is O, pressed
        /// falls back to hover O inside ImageState.Set, and disabled falls back to E.
        /// </summary>
        void IImageStates.UpdateImages()
        {
            // Priority for the normal image is NormalImageSource, then normalSource, then
            // enabledSource.
            ImageSource normal = ImageState.First(NormalImageSource, normalSource, enabledSource);
            // With only NormalImageSource = A and PressedImageSource = B set, hover and disabled
            // fall back to A and pressed is B.
            ImageState.Set(this, normal,
                ImageState.First(hoverSource, overSource),
                ImageState.First(PressedImageSource, pressedSource),
                DisableImageSource);
        }
    }
}
