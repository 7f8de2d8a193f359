/*
 * Fills the templated PART_Palette grid with a 12-column palette of swatch buttons each time a
 * template is applied: four rows of the twelve hues 30 degrees apart, pale on top and darker
 * below, then one row of greys. Clicking a swatch sets SelectedColor, and that property's change
 * callback raises the bubbling SelectedColorChanged routed event with the old and new colour. All
 * swatches share one lazily built template that draws only a grey-edged border filled with the
 * button's own background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>
    /// Colour chooser: a palette of hues in several brightness steps plus a grey row. Clicking a
    /// swatch sets SelectedColor, which raises SelectedColorChanged.
    /// </summary>
    [TemplatePart(Name = "PART_Palette", Type = typeof(UniformGrid))]
    public class ColorPicker : Control
    {
        static ColorPicker()
        {
            // Points the default style key at this type, so the theme style keyed by ColorPicker
            // supplies the template; OnApplyTemplate depends on that template to find
            // PART_Palette.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }

        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        public Color SelectedColor { get { return (Color)GetValue(SelectedColorProperty); } set { SetValue(SelectedColorProperty, value); } }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker picker = (ColorPicker)d;
            // WPF invokes this callback only when the value actually changes, so clicking the
            // swatch of the colour already selected raises no event.
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UniformGrid palette = GetTemplateChild("PART_Palette") as UniformGrid;
            if (palette == null) return;
            // Cleared first because a template can be applied again, which would otherwise stack a
            // second set of swatches onto the grid.
            palette.Children.Clear();
            palette.Columns = 12;
            // Rows of the 12 hues from light to dark, then a row of greys from white to black.
            double[] values = { 1.0, 0.85, 0.65, 0.45 };
            // Pairs with values by row; for example row 0, hue 0 gives c = 0.3, x = 0, m = 0.7 in
            // FromHsv, so RGB (255, 178, 178).
            double[] saturations = { 0.3, 0.6, 1.0, 1.0 };
            for (int row = 0; row < values.Length; row++)
                for (int hue = 0; hue < 12; hue++)
                    palette.Children.Add(Swatch(FromHsv(hue * 30, saturations[row], values[row])));
            for (int i = 0; i < 12; i++)
            {
                // Multiplication happens before the integer division, so the steps are 255, 232,
                // 209 and so on, and i = 11 lands exactly on 0.
                byte v = (byte)(255 - i * 255 / 11);
                palette.Children.Add(Swatch(Color.FromRgb(v, v, v)));
            }
        }

        private Button Swatch(Color color)
        {
            // Focusable is off so clicking a swatch never takes keyboard focus; the tooltip shows
            // the colour's #AARRGGBB text.
            Button b = new Button { Background = new SolidColorBrush(color), Width = 16, Height = 16, Margin = new Thickness(1), ToolTip = color.ToString(), Focusable = false };
            b.Template = SwatchTemplate;
            b.Click += (s, e) => SelectedColor = color;
            return b;
        }

        private static ControlTemplate swatchTemplate;

        private static ControlTemplate SwatchTemplate
        {
            get
            {
                if (swatchTemplate == null)
                {
                    FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
                    border.SetValue(Border.BorderBrushProperty, Brushes.Gray);
                    border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
                    border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
                    swatchTemplate = new ControlTemplate(typeof(Button)) { VisualTree = border };
                    // Built once and sealed, so the single instance shared by every swatch cannot
                    // be changed afterwards.
                    swatchTemplate.Seal();
                }
                return swatchTemplate;
            }
        }

        private static Color FromHsv(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - System.Math.Abs((h / 60) % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            if (h < 60) { r = c; g = x; }
            else if (h < 120) { r = x; g = c; }
            else if (h < 180) { g = c; b = x; }
            else if (h < 240) { g = x; b = c; }
            else if (h < 300) { r = x; b = c; }
            else { r = c; b = x; }
            // Casting truncates instead of rounding: h = 120, s = 1, v = 0.45 takes the 120 to 180
            // branch with g = 0.45 and x = 0, and g becomes byte 114, not 115.
            return Color.FromRgb((byte)((r + m) * 255), (byte)((g + m) * 255), (byte)((b + m) * 255));
        }
    }
}
