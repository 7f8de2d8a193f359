/*
 * Code-behind for a layout page user control whose only code-side work is building its
 * XAML-defined content in the constructor.
 */
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_PageLayout.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_PageLayout : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_PageLayout()
        {
            InitializeComponent();
        }
    }
}
