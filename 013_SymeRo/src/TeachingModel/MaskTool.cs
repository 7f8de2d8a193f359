/*
 * Shows a window that first covers the whole primary screen from the top-left corner and stays
 * above other windows. Dragging with the left mouse button moves it, and four edge thumbs resize
 * it. Every edge handler refuses a resize that would make that dimension 100 or less. The top and
 * left handlers also shift the window origin by the same amount, so the opposite edge stays where
 * it is. A button tells the menu command object that the overlay is closing and then closes the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// MaskTool.xaml 的交互逻辑
    /// </summary>
    public partial class MaskTool : Window
    {
        /// <summary>
        /// MaskTool.xaml 的交互逻辑
        /// </summary>
        public MaskTool()
        {
            InitializeComponent();
            this.MouseMove += new MouseEventHandler(MainWindow_MouseMove);
            // Manual placement makes the window use the Left and Top values set below instead of a
            // system-chosen position.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.MaxHeight = SystemParameters.PrimaryScreenHeight;
            this.MaxWidth = SystemParameters.PrimaryScreenWidth;
            this.Width = SystemParameters.PrimaryScreenWidth;
            this.Height = SystemParameters.PrimaryScreenHeight;
            Topmost = true;
            Left = 0;
            Top = 0;
        }

        /// <summary>
        /// 让窗体可随意拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove needs the left button to be down, so the handler checks it before calling.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// 控制缩放窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void topThunb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Example: with Height 500, dragging the top thumb down 30 gives VerticalChange 30 and
            // changeH 470, so Top grows by 30 and Height becomes 470. A drag that would leave 100
            // or less is ignored.
            double changeH = this.Height - e.VerticalChange;
            if (changeH > 100)
            {
                if (this.Height - e.VerticalChange > 0)
                {
                    Top += e.VerticalChange;
                    this.Height -= e.VerticalChange;
                }
            }
        }
        /// <summary>
        /// The left edge works like the top edge but on the horizontal axis, moving Left and
        /// shrinking Width together.
        /// </summary>
        private void leftThunb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double changeW = this.Width - e.HorizontalChange;
            if (changeW > 100)
            {
                if (this.Width - e.HorizontalChange > 0)
                {
                    Left += e.HorizontalChange;
                    this.Width -= e.HorizontalChange;
                }
            }
        }
        private void bottomThunb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Only Height changes here, because the top edge stays fixed when the bottom edge is
            // dragged.
            double changeH = this.Height + e.VerticalChange;
            if (changeH>100)
            {
                if (this.Height + e.VerticalChange > 0) this.Height += e.VerticalChange;
            }
        }
        private void rightThunb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            double changeW = this.Width + e.HorizontalChange;
            if (changeW > 100)
            {
                if (this.Width + e.HorizontalChange > 0) this.Width += e.HorizontalChange;
            }
        }
        private void topThunb_MouseMove(object sender, MouseEventArgs e)
        {
            // Marking the move handled stops it bubbling to the window's MouseMove handler, which
            // would otherwise start a DragMove.
            e.Handled = true;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The menu command object is notified before the window closes.
            MenuToolCommand.GetInstance().CloseWindow(false, MenuToolEnum.ResourcesUserControl.Overspread);
            this.Close();
        }
    }
}
