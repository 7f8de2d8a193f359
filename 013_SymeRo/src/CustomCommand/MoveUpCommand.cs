using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+Oem4 (the left-bracket key on US layouts) moves the selection one layer up.
    /// </summary>
    public class MoveUpCommand : RoutedCommand
    {
        public MoveUpCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Oem4,ModifierKeys.Control));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_MoveUp();
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
