using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DrawView_UIResource.CustomCtrl
{
    /// <summary>
    /// Filter chip that toggles on click. It carries the type and id of the choice it stands for and
    /// raises MouseDown (a plain routed event) when pressed, before the toggle flips.
    /// </summary>
    public class CheckHelper : ToggleButton
    {
        public static new readonly RoutedEvent MouseDownEvent = EventManager.RegisterRoutedEvent("MouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckHelper));

        public static readonly DependencyProperty IsOperationTypeProperty = DependencyProperty.Register("IsOperationType", typeof(string), typeof(CheckHelper));
        public static readonly DependencyProperty IsOperationIdProperty = DependencyProperty.Register("IsOperationId", typeof(string), typeof(CheckHelper));

        public string IsOperationType { get { return (string)GetValue(IsOperationTypeProperty); } set { SetValue(IsOperationTypeProperty, value); } }
        public string IsOperationId { get { return (string)GetValue(IsOperationIdProperty); } set { SetValue(IsOperationIdProperty, value); } }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(MouseDownEvent, this));
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }

    /// <summary>Moves the curtain/spotlight frame: hands the drag's change to the window.</summary>
    public class CurtainMoveThumb : Thumb
    {
        public static Action<double, double> MoveDragDeltaAction;

        public CurtainMoveThumb()
        {
            DragDelta += (s, e) => MoveDragDeltaAction?.Invoke(e.HorizontalChange, e.VerticalChange);
        }
    }

    /// <summary>Resizes the curtain/spotlight frame on its side, then hands the drag to the window.</summary>
    public class CurtainScaleThumb : Thumb
    {
        public static Action<object, DragDeltaEventArgs> ScaleDragDeltaAction;

        public CurtainScaleThumb()
        {
            DragDelta += (s, e) =>
            {
                ResizeHelper.Resize(this, e);
                ScaleDragDeltaAction?.Invoke(this, e);
            };
        }
    }
}
