/*
 * Builds a page picker and forwards toolbar actions to the host. SetPageCount fills a popup list
 * with one clickable label per page, sized to fit up to a scroll limit. Clicking a label reads the
 * page number back from its text and passes it to _GotoPage. The rotate button calls _ActRotate,
 * and the pen and page buttons toggle their popups.
 */
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// PdfToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class PdfToolBar : UserControl
    {
        /// <summary>
        /// Host-supplied callbacks; while either is null its button or label click does nothing
        /// beyond the UI toggle.
        /// </summary>
        public Action _ActRotate = null;
        public Action<int> _GotoPage = null;
        public PdfToolBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置页数内容
        /// </summary>
        /// <param name="count"></param>
        public void SetPageCount(int count)
        {
            this.PageBorder.Width = 64;
            for (int i = 0; i < count; i++)
            {
                int intIndex = i + 1;
                // Height grows by 32 per label. With 8 pages it ends at 256 and the scrollbar
                // stays hidden; with 9 it reaches 288, so the check below caps it at 268 and
                // widens the border to 100 to fit the scrollbar.
                this.PageBorder.Height = intIndex * 32;
                TextBlock Txt = new TextBlock();
                Txt.Height = 32;
                Txt.FontSize = 18;
                Txt.Margin = new Thickness(15, 0, 0, 0);
                Txt.FontFamily = new FontFamily("微软雅黑");
                Txt.HorizontalAlignment = HorizontalAlignment.Center;
                Txt.VerticalAlignment = VerticalAlignment.Center;
                Txt.Foreground = new SolidColorBrush(Colors.White);
                Txt.MouseDown += Txt_MouseDown;
                // The "n/count" text is what Txt_MouseDown parses, so the page number must stay
                // before the slash.
                Txt.Text = intIndex.ToString() + "/" + count.ToString();
                // Labels are appended and never cleared here, so calling this again adds a second
                // set.
                this.wrapName.Children.Add(Txt);
            }
            if (this.PageBorder.Height >= 268)
            {
                this.PageBorder.Height = 268;
                this.PageBorder.Width = 100;
                this.scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            else
            {
                this.scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
        }

        private void Txt_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock Txt = sender as TextBlock;
            // Shows the picked label, e.g. "3/12", on the page button through its Tag.
            this.btnPageCode.Tag = Txt.Text;
            this.popupPage.IsOpen = !this.popupPage.IsOpen;
            // strs[0] is the 1-based page number, e.g. "3/12" gives 3.
            string[] strs = Txt.Text.Split('/');
            if (_GotoPage != null)
                _GotoPage(Convert.ToInt32(strs[0]));
            // Marks the click handled so it does not bubble further.
            e.Handled = true;
        }
        /// <summary>
        /// 画笔工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPen_Click(object sender, RoutedEventArgs e)
        {
            this.popupPen.IsOpen = !this.popupPen.IsOpen;
        }
        /// <summary>
        /// 页码显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPageCode_Click(object sender, RoutedEventArgs e)
        {
            this.popupPage.IsOpen = !this.popupPage.IsOpen;
            e.Handled = true;
        }
        /// <summary>
        /// 翻转当前文档功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            if (_ActRotate != null)
                _ActRotate();
            e.Handled = true;
        }
    }
}
