/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo
{
    /// <summary>
    /// MemoryControl.xaml 的交互逻辑
    /// </summary>
    public partial class MemoryControl : UserControl
    {
        public MemoryControl()
        {
            // Builds the XAML-declared elements, so named controls are usable only after this
            // call.
            InitializeComponent();
        }
    }
}
