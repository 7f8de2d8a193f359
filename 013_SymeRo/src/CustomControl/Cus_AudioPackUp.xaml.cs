/*
 * Code-behind for a control whose content comes entirely from its XAML; it adds no behaviour of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_AudioPackUp.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_AudioPackUp : UserControl
    {
        public Cus_AudioPackUp()
        {
            this.InitializeComponent();
        }
    }
}
