/*
 * A user control whose only code loads its markup through InitializeComponent, so all of its
 * content and behavior come from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel.Control
{
    /// <summary>
    /// Interaction logic for ThreeSwitchBox.xaml
    /// </summary>
    public partial class ThreeSwitchBox : UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ThreeSwitchBox()
        {
            InitializeComponent();
        }
    }
}
