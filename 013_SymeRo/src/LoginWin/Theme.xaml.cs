/*
 * Shows the vertical scrollbar of fileContext while a mouse or touch is over this control, and
 * hides it again when the pointer or touch leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// Theme.xaml 的交互逻辑
    /// </summary>
    public partial class Theme : UserControl
    {
        public Theme()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The touch and mouse handlers come in matching pairs, so both kinds of input give the
        /// same result.
        /// </summary>
        private void UserControl_TouchLeave(object sender, TouchEventArgs e)
        {
            fileContext.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            fileContext.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        private void UserControl_TouchEnter(object sender, TouchEventArgs e)
        {
            fileContext.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            fileContext.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }
    }
}
