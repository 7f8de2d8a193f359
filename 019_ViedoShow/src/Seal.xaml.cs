/*
 * A movable seal control. Dragging its image starts a copy drag-and-drop carrying the image source
 * as a bitmap. Pressing on the control and then moving shifts it inside its parent Canvas by the
 * pointer delta. The close button only collapses the control, so it can be shown again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace ViedoShow
{
    /// <summary>
    /// Seal.xaml 的交互逻辑
    /// </summary>
    public partial class Seal : UserControl
    {
        public Seal()
        {
            InitializeComponent();
        }

        //上一次光标位置
        private Point oldpoint = new Point(0, 0);

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Image img = sender as Image;

                DataObject data = new DataObject();
                data.SetData(DataFormats.Bitmap, img.Source);
                DragDrop.DoDragDrop(e.Source as DependencyObject, data, DragDropEffects.Copy);
                // DoDragDrop returns only after the drop finishes, so the same data is then also
                // put on the clipboard. Passing true keeps it there after the application exits.
                Clipboard.SetDataObject(data, true);
            }
        }

        //如果鼠标是被按的，求得拖动增量并将此增量叠加到 Canvas.Left 和 Top 值，同时存储新的光标位置。
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(this.Parent as Canvas);
                // Positions are taken relative to the parent Canvas, so the delta is not distorted
                // by the control's own movement. Example: oldpoint (20,30) and p (25,28) move it 5
                // right and 2 up.
                Canvas.SetLeft(this, Canvas.GetLeft(this) + p.X - oldpoint.X);
                Canvas.SetTop(this, Canvas.GetTop(this) + p.Y - oldpoint.Y);
                
                oldpoint = p;
            }

        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //获取鼠标起始位置
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Recording the press point here keeps the first move from jumping by the distance
            // from any earlier position.
            oldpoint = e.GetPosition(this.Parent as Canvas);
        }
    }
}
