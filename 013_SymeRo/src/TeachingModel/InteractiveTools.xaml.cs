/*
 * Code-behind for a user control that only builds its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// InteractiveTools.xaml 的交互逻辑
    /// </summary>
    public partial class InteractiveTools : UserControl
    {
        public InteractiveTools()
        {
            InitializeComponent();
        }
    }
}
