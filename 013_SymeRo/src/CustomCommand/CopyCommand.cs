/*
 * Routed command that, on Ctrl+C, passes the CopyCommand enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class CopyCommand : RoutedCommand
    {
        public CopyCommand()
        {
            InputGestures.Add(new KeyGesture(Key.C,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // ToString on the enum gives the member name, so renaming that member changes the key
            // the dispatcher receives.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.CopyCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
