/*
 * A window that loads its markup, makes its background brush nearly transparent and then calls
 * LockKeyBoard from the constructor.
 */
using DrawView_UIResource;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Interaction logic for LockWin.xaml
    /// </summary>
    public partial class LockWin : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LockWin()
        {
            InitializeComponent();
            // At 1% opacity the background is almost invisible but is still drawn.
            this.Background.Opacity = 0.01;
            LockKeyBoard();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LockKeyBoard()
        {
        }
    }
}
