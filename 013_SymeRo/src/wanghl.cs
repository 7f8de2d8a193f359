/*
 * These are static launchers. Each one either creates and shows one test window without blocking,
 * or calls the log test. None of them keeps a reference to what it opens.
 */
namespace SymeRo
{
    public class wanghl
    {
        public static void TestThumb()
        {
            TestThumbWindow window = new TestThumbWindow();
            window.Show();
        }

        public static void TestLog()
        {
            WriteLogTest.Test("选中项数量");
        }

        public static void TestMuliLanguage()
        {
            LanguageTestWin win = new LanguageTestWin();
            win.Show();
        }


        public static void TestSelect()
        {
            // The fully qualified name is needed because no using directive imports
            // TestCase.fenvitra_testCase.
            TestCase.fenvitra_testCase.SelectWindow selectWindow = new TestCase.fenvitra_testCase.SelectWindow();
            selectWindow.Show();
        }


        public static void TestToggle()
        {
            TestCase.fenvitra_testCase.Window1 window1 = new TestCase.fenvitra_testCase.Window1();
            window1.Show();
        }
    }
}
