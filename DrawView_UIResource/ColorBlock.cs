/*
 * Defines a selectable swatch as a RadioButton subclass whose look comes from a style looked up by
 * its own type. Its sources, fill, default flag and eight sizes are dependency properties, so a
 * template can bind to them and trigger on them. Because it is a RadioButton, checking one block
 * unchecks the others in its group. The eight sizes start as NaN, and every other property starts
 * at its type's default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// A colour or image swatch to pick (page background, pen colour). colorBlockFill or normalSource
    /// is shown; BigImageSource is the full image the swatch stands for. The rectangle and its
    /// border grow from the normal to the pressed size when the block is checked.
    /// </summary>
    public class ColorBlock : RadioButton
    {
        /// <summary>
        /// Runs once, before the type is first used. Without the key override WPF would keep
        /// applying RadioButton's default style, and a ColorBlock template in the theme resources
        /// would never be picked up.
        /// </summary>
        static ColorBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorBlock), new FrameworkPropertyMetadata(typeof(ColorBlock)));
        }

        /// <summary>
        /// Each registered name matches its wrapper's name, because XAML, styles and bindings reach
        /// the value through the registered property, not through the wrapper. The sources and the
        /// fill have no metadata, so they start null.
        /// </summary>
        public static readonly DependencyProperty normalSourceProperty = DependencyProperty.Register("normalSource", typeof(ImageSource), typeof(ColorBlock));
        public static readonly DependencyProperty BigImageSourceProperty = DependencyProperty.Register("BigImageSource", typeof(ImageSource), typeof(ColorBlock));
        public static readonly DependencyProperty colorBlockFillProperty = DependencyProperty.Register("colorBlockFill", typeof(Brush), typeof(ColorBlock));
        /// <summary>
        /// Has no metadata, so it starts false and a block is not the default one until this is set
        /// true.
        /// </summary>
        public static readonly DependencyProperty isDefaultProperty = DependencyProperty.Register("isDefault", typeof(bool), typeof(ColorBlock));
        /// <summary>
        /// NaN is WPF's value for an unset, automatic size. Binding an element's Width or Height to
        /// one of these while it is unset therefore lets layout size that element instead of
        /// forcing a number.
        /// </summary>
        public static readonly DependencyProperty normalRectWidthProperty = DependencyProperty.Register("normalRectWidth", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty normalRectHeightProperty = DependencyProperty.Register("normalRectHeight", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty pressedRectWidthProperty = DependencyProperty.Register("pressedRectWidth", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty pressedRectHeightProperty = DependencyProperty.Register("pressedRectHeight", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty normalBorderWidthProperty = DependencyProperty.Register("normalBorderWidth", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty normalBorderHeightProperty = DependencyProperty.Register("normalBorderHeight", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty pressedBorderWidthProperty = DependencyProperty.Register("pressedBorderWidth", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty pressedBorderHeightProperty = DependencyProperty.Register("pressedBorderHeight", typeof(double), typeof(ColorBlock), new PropertyMetadata(double.NaN));

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue. Code added here would not run when
        /// XAML, styles or bindings set the value, so any check on a value belongs in the
        /// property's metadata.
        /// </summary>
        public ImageSource normalSource { get { return (ImageSource)GetValue(normalSourceProperty); } set { SetValue(normalSourceProperty, value); } }
        public ImageSource BigImageSource { get { return (ImageSource)GetValue(BigImageSourceProperty); } set { SetValue(BigImageSourceProperty, value); } }
        public Brush colorBlockFill { get { return (Brush)GetValue(colorBlockFillProperty); } set { SetValue(colorBlockFillProperty, value); } }
        /// <summary>True for the block of the default choice.</summary>
        public bool isDefault { get { return (bool)GetValue(isDefaultProperty); } set { SetValue(isDefaultProperty, value); } }
        public double normalRectWidth { get { return (double)GetValue(normalRectWidthProperty); } set { SetValue(normalRectWidthProperty, value); } }
        public double normalRectHeight { get { return (double)GetValue(normalRectHeightProperty); } set { SetValue(normalRectHeightProperty, value); } }
        public double pressedRectWidth { get { return (double)GetValue(pressedRectWidthProperty); } set { SetValue(pressedRectWidthProperty, value); } }
        public double pressedRectHeight { get { return (double)GetValue(pressedRectHeightProperty); } set { SetValue(pressedRectHeightProperty, value); } }
        public double normalBorderWidth { get { return (double)GetValue(normalBorderWidthProperty); } set { SetValue(normalBorderWidthProperty, value); } }
        public double normalBorderHeight { get { return (double)GetValue(normalBorderHeightProperty); } set { SetValue(normalBorderHeightProperty, value); } }
        public double pressedBorderWidth { get { return (double)GetValue(pressedBorderWidthProperty); } set { SetValue(pressedBorderWidthProperty, value); } }
        public double pressedBorderHeight { get { return (double)GetValue(pressedBorderHeightProperty); } set { SetValue(pressedBorderHeightProperty, value); } }
    }
}
