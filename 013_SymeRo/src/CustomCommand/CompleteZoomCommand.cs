using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+1 is registered, but Execute is empty, so the key does nothing.
    /// </summary>
    public class CompleteZoomCommand :RoutedCommand
    {
        public CompleteZoomCommand()
        {
            InputGestures.Add(new KeyGesture(Key.D1,ModifierKeys.Control));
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
