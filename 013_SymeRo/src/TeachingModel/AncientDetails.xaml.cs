/*
 * Shows one entry from a Content object in a topmost WPF window and lets the user switch between
 * the original text and its translation, maximize or restore the window, and open the entry's and
 * author's web pages. The collect buttons add or remove the entry's workid in the
 * ListAncientCollect list of the DrawView singleton. The constructor writes workid into WorkID,
 * and the collect handlers read the id back from there.
 */
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;


namespace SymeRo.TeachingModel
{
    /// <summary>
    /// AncientDetails.xaml 的交互逻辑
    /// </summary>
    public partial class AncientDetails : Window
    {
        public AncientDetails(Content content)
        {
            // InitializeComponent must run first so the named controls exist before their Text is
            // set.
            InitializeComponent();
            TitleName.Text = content.title;
            introduce.Text = content.introduce;
            ManIntroduce.Text = content.ManIntroduce;
            author.Text = content.author;
            dynasty.Text = content.dynasty;
            WorkID.Text = content.workid;
            translation.Text = content.translation;
            contentWap.Text = content.content;
            // An empty link string leaves NavigateUri null, and Hyperlink_Click then shows a
            // message instead of opening anything.
            if (content.Manwiki != "")
            {
                this.authortgHyperlink.NavigateUri = new Uri(content.Manwiki);
            }
            if (content.wiki != "")
            {
                this.TitleHyperlink.NavigateUri = new Uri(content.wiki);
            }
            // This only switches to the "already collected" buttons; otherwise the buttons keep
            // their XAML visibility.
            if (DrawView.GetInstance().ListAncientCollect.Contains(content.workid))
            {
                this.BtnNoCollect.Visibility = Visibility.Visible;
                this.BtnCollect.Visibility = Visibility.Collapsed;
            }
            Topmost = true;
        }

        private void yuan_Click(object sender, RoutedEventArgs e)
        {
            // The original text and the translation share the same area, so each of these two
            // handlers shows one and collapses the other.
            this.contentWap.Visibility = Visibility.Visible;
            this.translation.Visibility= Visibility.Collapsed;
        }

        private void yiwen_click(object sender, RoutedEventArgs e)
        {
            this.contentWap.Visibility = Visibility.Collapsed;
            this.translation.Visibility = Visibility.Visible;
        }

        private void close_click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void FullScreen_click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
            this.BtnMax.Visibility = Visibility.Collapsed;
            this.BtnMin.Visibility = Visibility.Visible;
            //重新设置文本框的宽度
            this.contentWap.Width = Splcontent.ActualWidth;
            this.translation.Width = Splcontent.ActualWidth;
        }

        private void BtnMin_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
            this.BtnMax.Visibility = Visibility.Visible;
            this.BtnMin.Visibility = Visibility.Collapsed;
            this.contentWap.Width = Splcontent.ActualWidth;
            this.translation.Width = Splcontent.ActualWidth;
        }

        private void BtnCollect_Click(object sender, RoutedEventArgs e)
        {
            this.BtnNoCollect.Visibility = Visibility.Visible;
            this.BtnCollect.Visibility = Visibility.Collapsed;
            // The Contains check keeps repeated clicks from adding the same workid to the shared
            // list twice.
            if (!DrawView.GetInstance().ListAncientCollect.Contains(WorkID.Text))
            {
                DrawView.GetInstance().ListAncientCollect.Add(WorkID.Text);
            }
        }
        private void BtnNoCollect_Click(object sender, RoutedEventArgs e)
        {
            this.BtnNoCollect.Visibility = Visibility.Collapsed;
            this.BtnCollect.Visibility = Visibility.Visible;
            // Removal is keyed by WorkID.Text, the same id the constructor looked up, so the list
            // and the buttons stay in step.
            if (DrawView.GetInstance().ListAncientCollect.Contains(WorkID.Text))
            {
                DrawView.GetInstance().ListAncientCollect.Remove(WorkID.Text);
            }
        }
        //点击浏览器转到指定文章和作者页面
        private void Hyperlink_Click(object sender, RoutedEventArgs e)

        {
            Hyperlink hyperlink = sender as Hyperlink;
            if (hyperlink.NavigateUri == null)
            {
                MessageBox.Show((Application.Current.FindResource("MessClickLink").ToString()));
            }
            else {
                System.Diagnostics.Process.Start("explorer.exe", hyperlink.NavigateUri.AbsoluteUri);
                // Topmost is cleared after the page is opened, so the window no longer stays above
                // other windows.
                Topmost = false;
            }
           
        }
    }
}
