/*
 * Provides the move and scale thumbs of a selection frame, which turn their own drag and mouse
 * events into calls on static Action fields. Because the fields are static, one set of handlers
 * serves every thumb of the type, and events raised while no handler is assigned are dropped. Each
 * call passes the thumb itself as sender, so the handler can read its DataContext or alignment.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DrawView_UIResource.SelectResource
{
    /// <summary>Area of a selection frame that moves the selection; reports to the static actions, which the page's selection manager sets.</summary>
    public class MoveThumb : Thumb
    {
        /// <summary>
        /// Plain assignment replaces any earlier handler; += is needed to chain several.
        /// </summary>
        public static Action<object, DragStartedEventArgs> MoveDragStartedAction;
        public static Action<object, DragDeltaEventArgs> MoveDragDeltaAction;
        public static Action<object, DragCompletedEventArgs> MoveDragCompletedAction;
        public static Action<object, MouseButtonEventArgs> RightButtonDownAction;
        public static Action<object, MouseButtonEventArgs> MouseDoubleClickAction;

        static MoveThumb()
        {
            // Makes the thumb use the style keyed by its own type instead of Thumb's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MoveThumb), new FrameworkPropertyMetadata(typeof(MoveThumb)));
        }

        public MoveThumb()
        {
            // The lambdas pass this, not s, so the sender is always the thumb that raised the
            // event.
            DragStarted += (s, e) => MoveDragStartedAction?.Invoke(this, e);
            DragDelta += (s, e) => MoveDragDeltaAction?.Invoke(this, e);
            DragCompleted += (s, e) => MoveDragCompletedAction?.Invoke(this, e);
            MouseRightButtonDown += (s, e) => RightButtonDownAction?.Invoke(this, e);
            MouseDoubleClick += (s, e) => MouseDoubleClickAction?.Invoke(this, e);
        }
    }

    /// <summary>Handle of a selection frame; its HorizontalAlignment and VerticalAlignment tell which side it drags.</summary>
    public class ScaleThumb : Thumb
    {
        public static Action<object, DragStartedEventArgs> ScaleDragStartedAction;
        public static Action<object, DragDeltaEventArgs> ScaleDragDeltaAction;
        public static Action<object, DragCompletedEventArgs> ScaleDragCompletedAction;

        static ScaleThumb()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScaleThumb), new FrameworkPropertyMetadata(typeof(ScaleThumb)));
        }

        public ScaleThumb()
        {
            // Only the three drag phases are forwarded; unlike MoveThumb, right-clicks and
            // double-clicks go nowhere.
            DragStarted += (s, e) => ScaleDragStartedAction?.Invoke(this, e);
            DragDelta += (s, e) => ScaleDragDeltaAction?.Invoke(this, e);
            DragCompleted += (s, e) => ScaleDragCompletedAction?.Invoke(this, e);
        }
    }
}
