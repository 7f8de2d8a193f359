/*
 * TestMediaWindow creates a TestWindow and shows it without waiting for it to close.
 */
using System.Windows;
using SymeRo.TestCase;

namespace SymeRo
{
    public class Liuxc
    {
        public static void TestMediaWindow()
        {
            TestWindow tw = new TestWindow();
            tw.Show();
        }
    }
}
