/*
 * Code-behind for an animation page user control whose only code-side work is building its
 * XAML-defined content in the constructor.
 */
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_PageAnimation.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_PageAnimation : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_PageAnimation()
        {
            InitializeComponent();
        }
    }
}
