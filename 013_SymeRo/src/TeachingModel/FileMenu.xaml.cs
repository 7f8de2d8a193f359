/*
 * A user control whose content comes entirely from its XAML; the code only loads it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// FileMenu.xaml 的交互逻辑
    /// </summary>
    public partial class FileMenu : UserControl
    {
        public FileMenu()
        {
            this.InitializeComponent();
        }
    }
}
