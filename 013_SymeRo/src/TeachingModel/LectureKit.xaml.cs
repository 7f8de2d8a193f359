/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// LectureKit.xaml 的交互逻辑
    /// </summary>
    public partial class LectureKit : UserControl
    {
        public LectureKit()
        {
            InitializeComponent();
        }
    }
}
