using System.Windows;

namespace HidService
{
    /// <summary>
    /// The small always-on-top icon that the touch desktop key puts at a screen edge; the desktop
    /// key closes it again.
    /// </summary>
    public class TouchTriggerIcon : Window
    {
        public TouchTriggerIcon()
        {
            Width = 50;
            Height = 50;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
        }
    }
}
