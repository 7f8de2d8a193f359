/*
 * Routed command that, on Ctrl+X, passes the CutCommand enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;


namespace SymeRo.CustomCommand
{
    public class CutCommand : RoutedCommand
    {
        public CutCommand()
        {
            InputGestures.Add(new KeyGesture(Key.X,ModifierKeys.Control));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The key is the enum member name, so a renamed member sends a different string.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.CutCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
