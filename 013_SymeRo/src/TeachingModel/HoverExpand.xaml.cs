/*
 * Code-behind for a user control that only loads its XAML content and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// HoverExpand.xaml 的交互逻辑
    /// </summary>
    public partial class HoverExpand : UserControl
    {
        public HoverExpand()
        {
            InitializeComponent();
        }
    }
}
