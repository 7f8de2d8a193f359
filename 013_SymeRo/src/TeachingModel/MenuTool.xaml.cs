/*
 * Code-behind for a tool menu control that changes its layout for short screens when it is
 * constructed.
 */
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// MenuTool.xaml 的交互逻辑
    /// </summary>
    public partial class MenuTool : UserControl
    {
        public MenuTool()
        {
            InitializeComponent();
            // The flag is read only here; for a short screen, the grid narrows to 224, uses the
            // short background image resource, and hides two buttons.
            if (CommonVariable.s_IsShortScreen)
            {
                this.grid.Width = 224d;
                var backgroud = new ImageBrush((ImageSource)grid.FindResource("DrawView_ShortToolBackgroud"));
                grid.Background = backgroud;
                btnToolBox.Visibility = Visibility.Collapsed;
                btnReference.Visibility = Visibility.Collapsed;
            }
        }
    }
}
