/*
 * Routed command with no input gesture; its CanExecute handler always reports true, so any control
 * bound to it stays enabled.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    public class TextBoxCommand : RoutedCommand
    {
        public TextBoxCommand()
        {
           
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
