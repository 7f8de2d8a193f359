/*
 * Hosts a user control whose only code loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// VoteTool.xaml 的交互逻辑
    /// </summary>
    public partial class VoteTool : UserControl
    {
        public VoteTool()
        {
            InitializeComponent();
        }

    }
}
