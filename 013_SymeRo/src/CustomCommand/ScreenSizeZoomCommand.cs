/*
 * Routed command that calls PageSizeAuto on the page-management singleton on Ctrl+0;
 * CompleteZoomCommand's Ctrl+1 sets a fixed ratio of 100 instead.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class ScreenSizeZoomCommand : RoutedCommand
    {
        public ScreenSizeZoomCommand()
        {
            // D0 is the main-row digit key, not the numeric keypad's NumPad0.
            InputGestures.Add(new KeyGesture(Key.D0, ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcutePageManageCommand.GetInstance().PageSizeAuto();
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
