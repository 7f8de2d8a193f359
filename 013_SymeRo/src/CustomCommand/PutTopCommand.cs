/*
 * Routed command that calls Hierarchy_BringFront on the attribute-command singleton when
 * Ctrl+Shift+Oem4 is pressed; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class PutTopCommand : RoutedCommand
    {
        public PutTopCommand()
        {
            // MoveUpCommand uses Ctrl+Oem4 without Shift, so the Shift modifier is what separates
            // the two.
            InputGestures.Add(new KeyGesture(Key.Oem4,ModifierKeys.Control|ModifierKeys.Shift));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_BringFront();
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
