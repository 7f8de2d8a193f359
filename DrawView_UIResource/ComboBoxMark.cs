/*
 * Keeps one grey watermark adorner over the combo box while WaterMark holds text, no item is
 * selected and Text is empty. UpdateWaterMark adds or removes that adorner, keeping it in a field,
 * and is rerun on load, on selection change, on typing in the editable box and on each WaterMark
 * change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>Combo box that shows a grey watermark text while nothing is chosen or typed.</summary>
    public class ComboBoxMark : ComboBox
    {
        public static readonly DependencyProperty WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string), typeof(ComboBoxMark),
            new PropertyMetadata(null, (d, e) => ((ComboBoxMark)d).UpdateWaterMark()));

        public string WaterMark { get { return (string)GetValue(WaterMarkProperty); } set { SetValue(WaterMarkProperty, value); } }

        private WaterMarkAdorner adorner;

        public ComboBoxMark()
        {
            // The adorner layer is looked up from the visual tree, so the first useful check waits
            // until the control is loaded.
            Loaded += (s, e) => UpdateWaterMark();
            SelectionChanged += (s, e) => UpdateWaterMark();
            // TextChanged bubbles up from the inner text box of an editable combo box; registering
            // with AddHandler catches it here.
            AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) => UpdateWaterMark()));
        }

        private void UpdateWaterMark()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            // Without a layer nothing is drawn or removed; the next event tries again.
            if (layer == null) return;
            bool show = !string.IsNullOrEmpty(WaterMark) && SelectedItem == null && string.IsNullOrEmpty(Text);
            if (show && adorner == null)
            {
                adorner = new WaterMarkAdorner(this);
                layer.Add(adorner);
            }
            else if (!show && adorner != null)
            {
                layer.Remove(adorner);
                adorner = null;
            }
            adorner?.InvalidateVisual();
        }

        private class WaterMarkAdorner : Adorner
        {
            /// <summary>
            /// Hit testing is off so clicks reach the combo box beneath the text.
            /// </summary>
            public WaterMarkAdorner(ComboBoxMark owner) : base(owner) { IsHitTestVisible = false; }

            protected override void OnRender(DrawingContext dc)
            {
                ComboBoxMark box = (ComboBoxMark)AdornedElement;
                FormattedText text = new FormattedText(box.WaterMark ?? "", System.Globalization.CultureInfo.CurrentUICulture, box.FlowDirection,
                    new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch), box.FontSize, Brushes.Gray);
                // Centred vertically: a 24-pixel-high box with 16-pixel-high text draws at y = 4.
                dc.DrawText(text, new Point(box.Padding.Left + 4, (box.ActualHeight - text.Height) / 2));
            }
        }
    }
}
