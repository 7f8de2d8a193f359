/*
 * Routed command that registers Ctrl+G as its keyboard gesture and always reports itself
 * executable through its CanExecute handler.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class CombinationCommand : RoutedCommand
    {
        public CombinationCommand()
        {
            // Ctrl+G is the only gesture, so this is the keystroke that raises the command.
            InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control));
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
