/*
 * A single shared instance, created with double-checked locking, sets a page's cursor from the
 * current page command. The two text-element commands give a cross cursor and every other command
 * gives an arrow.
 */
using System.Windows.Input;

namespace SymeRo
{
    public class CursouManager
    {
        private static CursouManager instance;
        private static object _lock = new object();

        private CursouManager()
        {

        }

        public static CursouManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    // The second check inside the lock stops two threads that both passed the
                    // outer check from each creating an instance.
                    if (instance == null)
                        instance = new CursouManager();
                }
            }
            return instance;
        }
        public void SetCursor(DrawViewPage.PageNode page, CustomCommand.EnumPageCommand cmd)
        {
            switch (cmd)
            {
                // Select and the default case set the same arrow cursor, so only the text commands
                // change the cursor.
                case CustomCommand.EnumPageCommand.Select:
                    page.Cursor = Cursors.Arrow;
                    break;
                case CustomCommand.EnumPageCommand.HTextElement:
                case CustomCommand.EnumPageCommand.VTextElement:
                    page.Cursor = Cursors.Cross;
                    break;
                default:
                    page.Cursor = Cursors.Arrow;
                    break;
            }
        }
    }
}
