/*
 * Places a small window at the bottom centre of the primary screen, 12 units above the bottom
 * edge. Clicking it with the left button hides it. The click also hides the hover window and
 * returns to the white board through two command singletons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// NewWhiteBoardHoverWin.xaml 的交互逻辑
    /// </summary>
    public partial class NewWhiteBoardHoverWin : Window
    {
        /// <summary>
        /// NewWhiteBoardHoverWin.xaml 的交互逻辑
        /// </summary>
        public NewWhiteBoardHoverWin()
        {
            InitializeComponent();

            double width = System.Windows.SystemParameters.PrimaryScreenWidth;
            double height = System.Windows.SystemParameters.PrimaryScreenHeight;
            // InitializeComponent has already run, so Height and Width here are the sizes set in
            // the window's markup.
            this.Top = height - this.Height - 12;
            this.Left =  width /2 - this.Width/2;
            this.MouseLeftButtonDown += NewWhiteBoardHoverWin_MouseLeftButtonDown;
            
        }

        void NewWhiteBoardHoverWin_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HideWhiteBoard();
            // The click is marked handled so no other handler acts on it.
            e.Handled = true;
        }

        /// <summary>
        /// 隐藏新白板
        /// </summary>
        public void HideWhiteBoard()
        {
            this.Hide();
            HoverMenuCommand.GetInstance().HideHoverWin();
            TeachingToolCommand.GetInstance().ReturnWhiteBoard();
        }
    }
}
