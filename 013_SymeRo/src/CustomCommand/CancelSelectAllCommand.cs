/*
 * Routed command that, on Ctrl+Shift+A, passes the CancelSelectAllCommand enum member name as a
 * string key to the shared menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class CancelSelectAllCommand : RoutedCommand
    {
        public CancelSelectAllCommand()
        {
            var modifierKeys = ModifierKeys.None;
            // The None set just above is overwritten here; Control and Shift together keep this
            // gesture apart from plain Ctrl+A, which SelectAllCommand takes.
            modifierKeys= ModifierKeys.Control|ModifierKeys.Shift;
            InputGestures.Add(new KeyGesture(Key.A, modifierKeys));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.CancelSelectAllCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
