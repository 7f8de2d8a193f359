/*
 * Code-behind for a XAML user control whose constructor only loads its markup through
 * InitializeComponent.
 */
using DrawView_UIResource;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TextNode
{
    /// <summary>
    /// ImageTextNode.xaml 的交互逻辑
    /// </summary>
    public partial class ImageTextNode : UserControl, System.Windows.Markup.IComponentConnector
    {
        public ImageTextNode()
        {
            InitializeComponent();
        }
    }
}
