using System.Windows.Input;

namespace   SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+D is claimed by this command, but Execute does nothing, so the key is consumed
    /// silently.
    /// </summary>
    public class CloneCommand : RoutedCommand
    {
        public CloneCommand()
        {
            InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Control));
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
