/*
 * A movable, hideable window. The constructor removes the border's effect and hooks mouse movement
 * on the head element so the window can be dragged by it. The close button hides the window
 * instead of closing it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.DrawViewWin
{
    /// <summary>
    /// Interaction logic for CourseBackgroundWin.xaml
    /// </summary>
    public partial class CourseBackgroundWin : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CourseBackgroundWin()
        {
            InitializeComponent();
            border.Effect = null;
            // Subscribed after InitializeComponent, because head exists only once the markup has
            // been loaded.
            head.MouseMove += new MouseEventHandler(head_MouseMove);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void head_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, so a plain hover over head does
            // nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps this instance usable for a later Show, whereas a closed window cannot be
            // shown again.
            Hide();
        }
    }
}
