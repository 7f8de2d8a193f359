using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+1 sets the zoom back to 100, the page's full size (Ctrl+0 fits it to the window).
    /// </summary>
    public class CompleteZoomCommand :RoutedCommand
    {
        public CompleteZoomCommand()
        {
            InputGestures.Add(new KeyGesture(Key.D1,ModifierKeys.Control));
        }
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ExcutePageManageCommand.GetInstance().SetRatioSlider(100);
        }
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
