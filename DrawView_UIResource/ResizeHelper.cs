/*
 * Implements drag-resizing of elements placed on a Canvas and two thumbs for a screen-shot frame.
 * ResizeHelper walks up from a thumb to the element sitting directly on a Canvas, then changes
 * that element's Canvas position and size by the thumb's alignment, keeping each side at least
 * MinSize. ShotResizeThumb runs that resize on every DragDelta and reports the element to a static
 * callback when it is a Control; ShotMoveThumb only forwards the raw drag change, leaving the move
 * to whoever set its callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>Resizes the element on a Canvas that holds a resize thumb, on the side the thumb is aligned to.</summary>
    internal static class ResizeHelper
    {
        /// <summary>
        /// Smallest width or height a drag may leave, in device-independent units.
        /// </summary>
        private const double MinSize = 10;

        /// <summary>The thumb's ancestor that sits directly on a Canvas (the frame being resized).</summary>
        public static FrameworkElement FindItem(DependencyObject thumb)
        {
            DependencyObject current = thumb;
            while (current != null)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(current);
                // The nearest ancestor whose visual parent is a Canvas wins, so a deeper Canvas
                // child inside the frame is never returned; null when no Canvas is found up the
                // tree.
                if (parent is Canvas && current is FrameworkElement)
                    return (FrameworkElement)current;
                current = parent;
            }
            return null;
        }

        public static FrameworkElement Resize(Thumb thumb, DragDeltaEventArgs e)
        {
            FrameworkElement item = FindItem(thumb);
            if (item == null) return null;
            double left = Canvas.GetLeft(item), top = Canvas.GetTop(item);
            // An unset Canvas.Left or Top reads as NaN; treating it as 0 keeps the arithmetic
            // below finite.
            if (double.IsNaN(left)) left = 0;
            if (double.IsNaN(top)) top = 0;
            // An auto-sized element has NaN Width or Height, so its rendered size is used instead.
            double width = double.IsNaN(item.Width) ? item.ActualWidth : item.Width;
            double height = double.IsNaN(item.Height) ? item.ActualHeight : item.Height;

            switch (thumb.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    // The shift is capped so width never drops below MinSize: width 50, drag +60
                    // gives dx 40, left moves by 40 and width becomes 10. A leftward (negative)
                    // drag is not capped and grows the element.
                    double dx = System.Math.Min(e.HorizontalChange, width - MinSize);
                    Canvas.SetLeft(item, left + dx);
                    item.Width = width - dx;
                    break;
                case HorizontalAlignment.Right:
                    // Only width changes here: width 50 with change -45 gives Max(10, 5) = 10.
                    item.Width = System.Math.Max(MinSize, width + e.HorizontalChange);
                    break;
            }
            // Stretch or Center alignment leaves that axis untouched, so corner thumbs act on both
            // axes and edge thumbs on one.
            switch (thumb.VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    double dy = System.Math.Min(e.VerticalChange, height - MinSize);
                    Canvas.SetTop(item, top + dy);
                    item.Height = height - dy;
                    break;
                case VerticalAlignment.Bottom:
                    item.Height = System.Math.Max(MinSize, height + e.VerticalChange);
                    break;
            }
            return item;
        }
    }

    /// <summary>Moves the screen-shot frame: hands the drag's change to the shot window.</summary>
    public class ShotMoveThumb : Thumb
    {
        /// <summary>
        /// Static, so one handler serves every ShotMoveThumb; assigning replaces the previous one,
        /// and with none set a drag does nothing.
        /// </summary>
        public static System.Action<double, double> ShotMoveThumbAction;

        public ShotMoveThumb()
        {
            DragDelta += (s, e) => ShotMoveThumbAction?.Invoke(e.HorizontalChange, e.VerticalChange);
        }
    }

    /// <summary>Resizes the screen-shot frame on its side, then tells the shot window which frame changed.</summary>
    public class ShotResizeThumb : Thumb
    {
        public static System.Action<Control> ShotResizeThumbAction;

        public ShotResizeThumb()
        {
            DragDelta += (s, e) =>
            {
                FrameworkElement item = ResizeHelper.Resize(this, e);
                // A null or non-Control item is not reported, though a found item has already been
                // resized.
                if (item is Control)
                    ShotResizeThumbAction?.Invoke((Control)item);
            };
        }
    }
}
