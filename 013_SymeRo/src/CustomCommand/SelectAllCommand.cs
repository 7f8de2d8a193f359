/*
 * Routed command that, on Ctrl+A, passes the SelectAllCommand enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;


namespace SymeRo.CustomCommand
{
    public class SelectAllCommand : RoutedCommand
    {
        public SelectAllCommand()
        {
            // Ctrl+A without Shift; CancelSelectAllCommand takes Ctrl+Shift+A, so Shift decides
            // between select and cancel.
            InputGestures.Add(new KeyGesture(Key.A,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.SelectAllCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
