using DrawView_Common;
using DrawView_Common.PublicEven;
using DrawView_ToolControl;
using DrawView_ToolModel;
using DrawView_UIResource;
using DrawView_UIResource.Common.Control;
using DrawViewModel.Controller;
using WELVARO_WB.Common.Tool;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TeacherServiceReference;
using WindowsFormsApplication1;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Interaction logic for LockWin.xaml
    /// </summary>
    public partial class LockWin : Window
    {
        /// <summary>
        /// Full-screen topmost window that covers the desktop while locked; only the centred unlock
        /// button is meant to be the way out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LockWin()
        {
            InitializeComponent();
            // An opacity of 0.01 keeps the black brush effectively invisible, but it is non-zero,
            // so the window still receives mouse clicks.
            this.Background.Opacity = 0.01;
            LockKeyBoard();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LockKeyBoard()
        {
        }
    }
}
