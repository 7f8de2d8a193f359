/*
 * Hosts the style tool layout declared in XAML and only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// StyleTool.xaml 的交互逻辑
    /// </summary>
    public partial class StyleTool : UserControl
    {
        public StyleTool()
        {
            InitializeComponent();
        }
    }
}
