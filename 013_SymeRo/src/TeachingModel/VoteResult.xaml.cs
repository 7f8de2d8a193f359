/*
 * Shows vote results and, on request, opens a single VoteReport window that holds a white-backed
 * 257 by 277 snapshot of QRCode.myChart. The report is registered in slot 3 of QuickVoteHelper.
 * Repeated clicks then only bring the existing report forward, until that report clears the slot
 * when it closes.
 */
using DrawView_CommonLib;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// VoteResult.xaml 的交互逻辑
    /// </summary>
    public partial class VoteResult : Window
    {
        public VoteResult()
        {
            InitializeComponent();

        }

        private void btnFormVoteReport_Click(object sender, RoutedEventArgs e)
        {
            // A null slot 3 means no report is open; any non-null entry is cast to VoteReport and
            // activated.
            if (QuickVoteHelper.quickVoteWindows[3] == null)
            {
                VoteReport vr = new VoteReport();
                QuickVoteHelper.quickVoteWindows[3] = vr;
               
                //设置坐标
                vr.Left = (CommonVariable.s_boundWidth - vr.Width) / 2;
                vr.Top = 0;
                // Date and time parts are joined without separators or zero padding. For example,
                // month 3, day 7, 9 o'clock and 5 minutes give "37 95" after the year, followed by
                // the voteResult resource text.
                vr.lblVoteReport.Content = DateTime.Now.Year.ToString() +
                                        DateTime.Now.Month.ToString() +
                                        DateTime.Now.Day.ToString() + " " +
                                        DateTime.Now.Hour.ToString() +
                                        DateTime.Now.Minute.ToString() + this.FindResource("voteResult");

                RenderTargetBitmap bmp = new RenderTargetBitmap(257, 277, 96, 96, PixelFormats.Default);
                VisualBrush myVisualBrush = new VisualBrush(QRCode.myChart);
                DrawingVisual dv1 = new DrawingVisual();
                using (DrawingContext dc = dv1.RenderOpen())
                {
                    //3、用矩形填充选中的部分  
                    dc.DrawRectangle(myVisualBrush, null, new Rect(new Point(), new Size(257, 277)));
                }
                DrawingVisual dv = new DrawingVisual();
                using (DrawingContext dc = dv.RenderOpen())
                {
                    dc.DrawRectangle(new SolidColorBrush(Color.FromRgb(255, 255, 255)), null, new Rect(new Point(), new Size(257, 277)));
                }
                // White is rendered first and the chart second, so the chart sits on an opaque
                // base rather than on transparency.
                bmp.Render(dv);
                bmp.Render(dv1);
                vr.imgResult.Source = bmp;
                vr.Show();
            }
            else if (QuickVoteHelper.quickVoteWindows[3] != null)
            {
                (QuickVoteHelper.quickVoteWindows[3] as VoteReport).Activate();
            }


        }

        private void windowVoteResult_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void imageClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Clears slot 2 so the registry no longer holds this closed result window.
            QuickVoteHelper.quickVoteWindows[2] = null;
        }
    }
}
