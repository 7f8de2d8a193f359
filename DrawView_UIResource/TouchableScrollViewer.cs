using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrawView_UIResource
{
    /// <summary>
    /// Scroll viewer that scrolls by dragging its content with the mouse or a finger. m_IsMove tells
    /// the click handlers inside that the last press became a drag, so they can ignore it.
    /// </summary>
    public class TouchableScrollViewer : ScrollViewer
    {
        /// <summary>True once the current (or last) press has moved farther than the drag threshold.</summary>
        public bool m_IsMove;

        private Point startPoint;
        private double startHorizontal;
        private double startVertical;
        private bool pressed;

        public TouchableScrollViewer()
        {
            PanningMode = PanningMode.Both;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            pressed = true;
            m_IsMove = false;
            startPoint = e.GetPosition(this);
            startHorizontal = HorizontalOffset;
            startVertical = VerticalOffset;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (!pressed || e.LeftButton != MouseButtonState.Pressed) return;
            Vector delta = e.GetPosition(this) - startPoint;
            if (!m_IsMove && System.Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance
                          && System.Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            m_IsMove = true;
            ScrollToHorizontalOffset(startHorizontal - delta.X);
            ScrollToVerticalOffset(startVertical - delta.Y);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            pressed = false;
        }
    }
}
