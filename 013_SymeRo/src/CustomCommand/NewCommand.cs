/*
 * Routed command that, on Ctrl+N, passes the NewFileCommond enum member name to the shared
 * menu-command instance; CanExecute always allows it.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class NewCommand : RoutedCommand
    {
        public NewCommand()
        {
            InputGestures.Add(new KeyGesture(Key.N,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The key is the enum member name, so it must match the dispatcher's spelling exactly.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.NewFileCommond.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
