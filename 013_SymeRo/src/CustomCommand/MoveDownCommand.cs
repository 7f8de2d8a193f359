using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+Oem6 (the right-bracket key on US layouts) moves the selection one layer down.
    /// </summary>
    public class MoveDownCommand : RoutedCommand
    {
        public MoveDownCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Oem6,ModifierKeys.Control));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_MoveDown();
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
