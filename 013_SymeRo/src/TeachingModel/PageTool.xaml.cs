/*
 * Code-behind for a page tool control that loads its XAML and, when the shared short-screen flag
 * is set, switches to a narrower, restyled layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawView_CommonLib;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// PageTool.xaml 的交互逻辑
    /// </summary>
    public partial class PageTool : UserControl
    {
        public PageTool()
        {
            InitializeComponent();
            // The flag is read only once, here in the constructor; on short screens the page-set
            // button is hidden and the previous-page button is moved to a new margin.
            if (CommonVariable.s_IsShortScreen == true)
            {
                grid.Width = 272;
                ImageBrush Display = new ImageBrush((ImageSource)grid.FindResource("CommonTool_Display"));
                grid.Background = Display;
                btnPageSet.Visibility = Visibility.Hidden;
                btnPreviousPage.Margin = new Thickness(56, 6, 0, 0);
            }
        }
    }
}
