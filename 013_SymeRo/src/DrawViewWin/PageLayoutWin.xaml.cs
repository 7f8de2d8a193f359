/*
 * A window that loads its markup, removes the border's effect and hides itself on close, so the
 * same instance can be shown again.
 */
using SymeRo.CustomControl;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.DrawViewWin
{
    /// <summary>
    /// Interaction logic for PageLayoutWin.xaml
    /// </summary>
    public partial class PageLayoutWin : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PageLayoutWin()
        {
            InitializeComponent();
            // Clears any effect set on border in the markup, so it draws without one.
            border.Effect = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
