/*
 * Sends Ctrl+Shift+O to the common-command instance rather than the menu one, passing the
 * CourseManaCommand enum member name as a string key.
 */
using System.Windows.Input;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Ctrl+Shift+O opens courseware management, separate from Ctrl+O open.
    /// </summary>
    public class CoursewareManageCommand : RoutedCommand
    {
        public CoursewareManageCommand()
        {
            InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift));
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The dispatcher gets the enum member name as plain text, so it must match on exactly
            // that spelling.
            ExcuteCommonCommand.GetInstance().ExcuteCommand(EnumCommonCmdType.CourseManaCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, so the shortcut is never blocked.
            e.CanExecute = true;
        }


    }
}
