/*
 * Test creates a CourseManaWin and shows it without blocking the caller.
 */
using SymeRo.CourseMana;

namespace SymeRo
{
    public class LzjStartIn
    {
        public static void Test()
        {
            CourseManaWin win = new CourseManaWin();
            win.Show();
        }
    }
}
