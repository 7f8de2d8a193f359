using System;
using System.Windows.Controls;

namespace SymeRo.CourseMana
{
    /// <summary>
    /// 赋值类
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        /// <summary>
        /// 搜索的内容，key
        /// </summary>
        public string SearchText { get; set; }
    }
}
