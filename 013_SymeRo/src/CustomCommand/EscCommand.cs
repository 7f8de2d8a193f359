/*
 * Routed command that passes the CloseCommand enum member name to the shared menu-command instance
 * on Ctrl+Q or Alt+F4; no Escape gesture is registered.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class EscCommand : RoutedCommand
    {
        public EscCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Q, ModifierKeys.Control));
            // Both gestures lead to the same Execute, so Ctrl+Q and Alt+F4 send the same
            // CloseCommand key.
            InputGestures.Add(new KeyGesture(Key.F4,ModifierKeys.Alt));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.CloseCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
