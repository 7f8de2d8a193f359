using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+Oem6 (the right-bracket key on US layouts) is registered, but Execute is empty.
    /// </summary>
    public class MoveDownCommand : RoutedCommand
    {
        public MoveDownCommand()
        {
            InputGestures.Add(new KeyGesture(Key.Oem6,ModifierKeys.Control));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
