/*
 * Routed command that, on Ctrl+O, passes the OpenFileCommand enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class OpenCommand : RoutedCommand
    {
        public OpenCommand()
        {
            // Plain Ctrl+O; CoursewareManageCommand uses Ctrl+Shift+O, so only the Shift key tells
            // the two apart.
            InputGestures.Add(new KeyGesture(Key.O,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.OpenFileCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

    }
}
