/*
 * Routed command that calls Hierarchy_AtBottom on the attribute-command singleton when
 * Ctrl+Shift+Oem6 is pressed; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class PutBottomCommand : RoutedCommand
    {
        public PutBottomCommand()
        {
            // MoveDownCommand uses Ctrl+Oem6 without Shift, so the Shift modifier is what
            // separates the two.
            InputGestures.Add(new KeyGesture(Key.Oem6,ModifierKeys.Control|ModifierKeys.Shift));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_AtBottom();
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
