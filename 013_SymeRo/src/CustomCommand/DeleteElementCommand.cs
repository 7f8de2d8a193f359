/*
 * Routed command that passes the DeleteElementCommand enum member name to the shared menu-command
 * instance when Delete or Backspace is pressed.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class DeleteElementCommand : RoutedCommand
    {
        public DeleteElementCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Delete));
            // Backspace is a second gesture for the same Execute, so either key alone, with no
            // modifier, triggers the deletion request.
            InputGestures.Add(new KeyGesture(Key.Back));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.DeleteElementCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


    }
}
