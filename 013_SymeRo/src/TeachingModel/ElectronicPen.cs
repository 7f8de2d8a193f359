using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Pen input of the teaching window: while the window is shown (Init), the system's pen
    /// gestures (press-and-hold, flicks, tap feedback) are turned off on it, so an electronic pen
    /// writes at once; on going to the desktop (unInit) they are turned back on.
    /// </summary>
    public class ElectronicPen
    {
        private static readonly ElectronicPen instance = new ElectronicPen();

        public static ElectronicPen GetInstance()
        {
            return instance;
        }

        public void Init(Window window)
        {
            SetSystemGestures(window, false);
        }

        public void unInit(Window window)
        {
            SetSystemGestures(window, true);
        }

        private static void SetSystemGestures(Window window, bool enabled)
        {
            if (window == null) return;
            Stylus.SetIsPressAndHoldEnabled(window, enabled);
            Stylus.SetIsFlicksEnabled(window, enabled);
            Stylus.SetIsTapFeedbackEnabled(window, enabled);
        }
    }
}
