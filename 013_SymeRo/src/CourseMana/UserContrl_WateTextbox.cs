using System.Windows.Controls;

namespace SymeRo.CourseMana
{
    /// <summary>
    /// 课件管理窗口的搜索输入框（btnSearchKey）：the search box of the course manager window; the
    /// window reads nothing from it beyond what a TextBox offers.
    /// </summary>
    public class UserContrl_WateTextbox : TextBox
    {
    }
}
