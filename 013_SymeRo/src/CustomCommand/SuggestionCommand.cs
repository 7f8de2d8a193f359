/*
 * Routed command whose only gesture is the left Ctrl key with no modifier set; its CanExecute
 * handler always reports true.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class SuggestionCommand : RoutedCommand
    {
        public SuggestionCommand()
        {
            // LeftCtrl only; the right Ctrl key is not registered.
            InputGestures.Add(new KeyGesture(Key.LeftCtrl));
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
