/*
 * Routed command that calls SetSlider(-10) on the page-management singleton for Ctrl plus either
 * the keypad Subtract key or the main-row minus key.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class ZoomOutCommand : RoutedCommand
    {
        public ZoomOutCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Subtract,ModifierKeys.Control));
            // OemMinus covers the main keyboard, where Subtract alone would only catch the numeric
            // keypad.
            InputGestures.Add(new KeyGesture(Key.OemMinus,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Negative counterpart of ZoomInCommand's 10; the same method gets the opposite step.
            ExcutePageManageCommand.GetInstance().SetSlider(-10);
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
