using System.Windows.Input;

namespace   SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+D clones the selection: it is copied and pasted again through the shared menu handler.
    /// </summary>
    public class CloneCommand : RoutedCommand
    {
        public CloneCommand()
        {
            InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.CopyCommand.ToString());
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.PasteCommand.ToString());
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
