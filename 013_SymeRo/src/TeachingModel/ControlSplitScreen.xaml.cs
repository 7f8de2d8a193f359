/*
 * A user control whose code-behind only loads its XAML-defined layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 切屏控制
    /// </summary>
    public partial class ControlSplitScreen : UserControl
    {
        public  ControlSplitScreen()
        {
            InitializeComponent();
        }
    }
}
