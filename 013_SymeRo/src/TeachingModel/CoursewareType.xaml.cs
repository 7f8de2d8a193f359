/*
 * A user control whose code-behind only loads its XAML-defined layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 课件类型
    /// </summary>
    public partial class CoursewareType : UserControl
    {
        #region 构造函数及加载控件加加载

        public CoursewareType()
        {
            InitializeComponent();
        }

        #endregion
    }
}
