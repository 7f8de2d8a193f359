/*
 * Routed command that, on Ctrl+V, passes the PasteCommand enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class PasteCommand : RoutedCommand
    {
        public PasteCommand()
        {
            InputGestures.Add(new KeyGesture(Key.V,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // CloneCommand sends this same PasteCommand key right after a copy, so changes to it
            // affect both shortcuts.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.PasteCommand.ToString() );
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
