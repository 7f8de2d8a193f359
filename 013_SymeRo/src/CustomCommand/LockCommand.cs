/*
 * Routed command that registers Ctrl+Shift+L as its keyboard gesture and always reports itself
 * executable through CanExecute.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class LockCommand : RoutedCommand
    {
        public LockCommand()
        {
            // Shift is required as well as Ctrl, so a plain Ctrl+L does not match.
            InputGestures.Add(new KeyGesture(Key.L,ModifierKeys.Control|ModifierKeys.Shift));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
