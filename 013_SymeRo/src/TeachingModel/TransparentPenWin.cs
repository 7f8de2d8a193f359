/*
 * A window whose constructor only loads its markup through InitializeComponent. It has no other
 * code of its own.
 */
using Microsoft.Win32.SafeHandles;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Win32;

namespace SymeRo.TeachingModel
{
    public partial class TransparentPenWin : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TransparentPenWin()
        {
            InitializeComponent();
        }
    }
}
