/*
 * Test calls DrawViewLog.WriteLog with no arguments; TestDuan does nothing.
 */
using DrawView_CommonLib;

namespace SymeRo
{
    public class WriteLogTest
    {
        public static void Test(string str="")
        {
            DrawViewLog.WriteLog();
        }

        public static void TestDuan()
        {
        }
    }
}
