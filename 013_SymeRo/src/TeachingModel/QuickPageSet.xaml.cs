/*
 * Code-behind for a quick page-setting control whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// QuickPageSet.xaml 的交互逻辑
    /// </summary>
    public partial class QuickPageSet : UserControl
    {
        public QuickPageSet()
        {
            InitializeComponent();
        }
    }

}
