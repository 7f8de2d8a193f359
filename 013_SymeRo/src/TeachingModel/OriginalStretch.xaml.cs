/*
 * Lets the user resize this control on its parent Canvas by dragging four edge thumbs. On load it
 * records its width and height. Right and bottom drags change only the size and cannot grow past
 * that loaded size. Top and left drags also move the control's Canvas position, tracked in topPull
 * and leftPull; these start at zero and add up each drag delta rather than being read back from
 * the Canvas. Every edge drag is ignored when the new size would be 100 or less.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// OriginalStretch.xaml 的交互逻辑
    /// </summary>
    public partial class OriginalStretch : UserControl
    {
        /// <summary>
        /// 缩放窗体的左边距离
        /// </summary>
        private double leftPull;

        /// <summary>
        /// 缩放窗体的上边距离
        /// </summary>
        private double topPull;

        /// <summary>
        /// 刚拉出模块时自身宽度
        /// </summary>
        private double originalWidth;

        /// <summary>
        /// 刚拉出模块时自身高度
        /// </summary>
        private double originalHeight;

        /// <summary>
        /// 缩放窗体加载完毕,记录缩放窗体自身原始的大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Stretch_Loaded(object sender, RoutedEventArgs e)
        {
            // These values are the ceiling for right and bottom drags and the width the left drag
            // falls back to at the canvas edge; they are re-recorded each time Loaded fires.
            originalWidth = this.Width;
            originalHeight = this.Height;    
        }

        /// <summary>
        /// 当拉动模块的上边时触发
        /// 即改变高度,及记录模块高度改变时模块的上边缘距离界面的距离
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void topThunb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            
                // Dragging the top edge up gives a negative VerticalChange, so the height grows:
                // Height 300 with a change of -20 gives 320, and topPull drops by 20 so the bottom
                // edge stays put.
                double tmp = (this.Height - e.VerticalChange);
                // A drag that would leave 100 or less is dropped whole, so neither the height nor
                // the position changes.
                if (tmp > 100)
                {
                    if ((this.Height - e.VerticalChange) > 0)
                    {
                        //记录模块上边缘距离界面的距离  在移动模块时也用到了此变量
                        topPull = topPull + e.VerticalChange;
                        //限定模块上边距离窗口的距离，假如不加以限制将可能导致模块上边缘位于窗口外面
                        if (topPull < 0)
                        {
                            // At the top of the canvas the control is pinned to y = 0 and grows
                            // so that the bottom edge stays fixed.
                            this.Height = this.Height - e.VerticalChange + topPull;
                            // Example: topPull 10 and a 30-pixel upward drag make topPull -20, and
                            // the line above takes the height from 300 to 310, growing only by the
                            // 10 pixels of room left; zeroing topPull keeps later drags counted
                            // from the canvas top.
                            topPull = 0;
                            Canvas.SetTop(this, 0);
                            App.DoEvents();
                            return;
                        }
                        else
                        {
                            //设置模块在容器中Cavans(即模块的父容器)的上边距离
                            Canvas.SetTop(this, topPull);
                            //更改模块的高度
                            this.Height = this.Height - e.VerticalChange;
                            App.DoEvents();
                        }
                    }
                }          
          
        }

        /// <summary>
        /// 当拉动模块的左边时触发
        /// 即改变宽度,及记录模块宽度改变时模块的左边缘距离界面的距离
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void leftThunb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Mirrors the top edge: Width 200 dragged left by 15 (HorizontalChange -15) gives 215,
            // and leftPull falls by 15 so the right edge stays where it was.
            double tmp = (this.Width - e.HorizontalChange);
            if (tmp > 100)
            {
                if ((this.Width - e.HorizontalChange) > 0)
                {
                    //记录模块左边缘距离界面的距离
                    leftPull = leftPull + e.HorizontalChange;
                    //限定模块左边距离窗口的距离，假如不加以限制将可能导致模块左边缘位于窗口外面
                    if (leftPull < 0)
                    {
                        // Unlike the top edge, overshooting the left side resets the width to the
                        // loaded width instead of growing it by the room that was left.
                        leftPull = 0;
                        Canvas.SetLeft(this, 0);
                        //更改模块的宽度
                        this.Width = originalWidth;
                        App.DoEvents();
                        return;
                    }
                    else
                    {
                        //设置模块在容器中Cavans(即模块的父容器)的左边距离
                        Canvas.SetLeft(this, leftPull);
                        //更改模块的宽度
                        this.Width = tmp;
                        App.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// 当拉动模块的下边时触发
        /// 即改变高度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bottomThunb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The bottom edge moves alone, so only the height changes and the Canvas top is
            // untouched; dragging down gives a positive VerticalChange and a taller control.
            double tmp = (this.Height + e.VerticalChange);
            if (tmp > 100)
            {
                if ((this.Height + e.VerticalChange) > 0)
                {
                    double temp = this.Height + e.VerticalChange;
                    // Growing past the loaded height snaps the control 5 pixels below it:
                    // originalHeight 400, Height 398 and a drag of 5 give 403, so the height
                    // becomes 395.
                    if (temp > originalHeight)
                    {
                        this.Height = originalHeight - 5;
                    }
                    else
                    {
                        this.Height = this.Height + e.VerticalChange;
                    }
                }
            }
        }

        /// <summary>
        /// 当拉动模块的右边时触发
        /// 即改变宽度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightThunb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            double tmp = (this.Width + e.HorizontalChange);
            if(tmp > 100)
            {
                if ((this.Width + e.HorizontalChange) > 0)
                {
                    double temp = this.Width + e.HorizontalChange;
                    // Same cap as the bottom edge: with originalWidth 300, a width that would
                    // reach 310 is set to 295.
                    if (temp > originalWidth)
                    {
                        this.Width = originalWidth - 5;
                    }
                    else
                    {
                        this.Width = this.Width + e.HorizontalChange;
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标在Thumb(模块包括此Thumb的边框)经过时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void topThunb_MouseMove(object sender, MouseEventArgs e)
        {
            // Marking the event handled keeps this mouse move from reaching handlers further up
            // the element tree that skip handled events.
            e.Handled = true;
        }

        public OriginalStretch()
        {
            InitializeComponent();
            this.Loaded += Stretch_Loaded;
        }

        /// <summary>
        /// 关闭缩放窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Collapsing hides the control and frees its layout space but keeps topPull, leftPull
            // and the recorded size, so a later show resumes from them.
            this.Visibility = Visibility.Collapsed;
        }
    }
}
