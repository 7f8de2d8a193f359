/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace ViedoShow
{
    /// <summary>
    /// TeachingMenu.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingMenu : UserControl
    {
        public TeachingMenu()
        {
            InitializeComponent();


        }
    
    }
}
