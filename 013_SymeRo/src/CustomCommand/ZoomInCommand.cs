/*
 * Routed command that calls SetSlider(10) on the page-management singleton for Ctrl plus either
 * the keypad Add key or the main-row plus key.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class ZoomInCommand : RoutedCommand
    {
        public ZoomInCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Add,ModifierKeys.Control));
            // OemPlus covers the main keyboard, where Add alone would only catch the numeric
            // keypad.
            InputGestures.Add(new KeyGesture(Key.OemPlus, ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // ZoomOutCommand calls the same method with -10, so the two differ only in this
            // argument's sign.
            ExcutePageManageCommand.GetInstance().SetSlider(10);
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
