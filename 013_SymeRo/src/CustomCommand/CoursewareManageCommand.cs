using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+Shift+O is registered here, separate from Ctrl+O open; Execute does nothing.
    /// </summary>
    public class CoursewareManageCommand : RoutedCommand
    {
        public CoursewareManageCommand()
        {
            InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift));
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
