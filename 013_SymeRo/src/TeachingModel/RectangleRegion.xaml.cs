/*
 * Code-behind for a user control that only loads its XAML content and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// RectangleRegion.xaml 的交互逻辑
    /// </summary>
    public partial class RectangleRegion : UserControl
    {
        public RectangleRegion()
        {
            InitializeComponent();
        }
    }
}
