/*
 * Shows a full-screen, always-on-top sign-in board with one tile per student from VoteManger, then
 * asks VoteManger to start sign-in. SetStudentInfo marks the tile whose Tag matches a student key
 * as signed and moves one from the remaining count to the arrived count. It goes through the
 * Dispatcher, so it can be called from a thread other than the UI thread. The exit button clears
 * the vote window's reference to this window and stops sign-in before closing.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// SignWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SignWindow : Window
    {
        public SignWindow()
        {
            InitializeComponent();
            WindowState = WindowState.Maximized;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            this.Topmost = true;
            this.Height = CommonVariable.s_areaHeight;
            this.Width = CommonVariable.s_areaWidth;
            // The tiles are built before sign-in starts, so SetStudentInfo can find them once
            // sign-ins arrive.
            InintStudentInfo();
            VoteManger.GetInstance().StartSignin();
            ArrivedText.Text = "0";
        }
        private void InintStudentInfo()
        {
            // The expected and remaining counts both start at the student count, and
            // SetStudentInfo lowers only the remaining one.
            DueText.Text = VoteManger.GetInstance().stuDatas.Count.ToString();
            LineText.Text = VoteManger.GetInstance().stuDatas.Count.ToString();
            for (int i = 0; i < VoteManger.GetInstance().stuDatas.Count; i++)
            {
                ImageButton btn = new ImageButton();
                btn.cornerRadius = new CornerRadius(10);
                // Sizes are fractions of the window, so at 1920 x 1080 a tile is about 159 x 168.
                // The image rect uses the width for both of its sides (76.8 x 76.8 at 1920), so it
                // stays square.
                btn.Height = this.Height * 0.156;
                btn.Width = this.Width * 0.083;
                btn.Template = (ControlTemplate)this.FindResource("ImageButton_Template");
                btn.rectHeight = this.Width * 0.04;
                btn.rectWidth = this.Width * 0.04;
                btn.ImagePoint = new Point(this.Width * 0.02, this.Width * 0.02);
                btn.imgButtonWith = this.Width * 0.02;
                btn.imgButtonHeigth = this.Width * 0.02;
                btn.normalSource = CommonMethod.GetBitmapImageByPath(VoteManger.GetInstance().stuDatas[i].filePath);
                btn.pressedSource = (ImageSource)this.FindResource("yuanxingpngjpg");
                btn.overSource = (ImageSource)this.FindResource("yuanxingpngjpg");
                btn.enabledSource = (ImageSource)this.FindResource("yuanxingpngjpg");
                btn.Content = VoteManger.GetInstance().stuDatas[i].studentName;
                // SetStudentInfo matches the student key stored in Tag.
                btn.Tag = VoteManger.GetInstance().stuDatas[i].keyID;
                btn.contentMargin = new Thickness(0, btn.Height * 0.1, 0, 0);
                btn.FontFamily = new FontFamily("微软雅黑");
                btn.FontSize = 16;
                btn.Foreground = new SolidColorBrush(Color.FromArgb(255, 23, 23, 23));
                btn.Margin = new Thickness(this.Width * 0.015, this.Height * 0.022, 0, 0);
                // 设置按钮的背景（未签到的）
                ImageBrush myBrush = new ImageBrush((ImageSource)this.FindResource("WeiQian_BackColor"));
                btn.Background = myBrush;
                wplFolder.Children.Add(btn);
            }
        }
        private void ExitBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VoteManger.GetInstance().votewindow.signWin = null;
            VoteManger.GetInstance().StopSingin();
            Close();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        public void SetStudentInfo(string keySN, string sInfo)
        {

            // Invoke runs the update on the UI thread and waits for it to finish. The inner Invoke
            // calls are already on that thread, so they run directly.
            this.wplFolder.Dispatcher.Invoke(new Action(delegate
            {
                foreach (var index in this.wplFolder.Children)
                {
                    ImageButton btn = (ImageButton)index;
                    // Every tile with a matching key is updated. The tile's state is not checked,
                    // so a repeated call with the same key adds to the arrived count and takes
                    // from the remaining count again.
                    if ((String)btn.Tag == keySN)
                    {
                        ImageBrush Brush = new ImageBrush((ImageSource)this.FindResource("yiqian"));
                        btn.Background = Brush;
                        btn.Foreground = System.Windows.Media.Brushes.White;
                        ArrivedText.Dispatcher.Invoke(new Action(delegate
                        {
                            // The counts are kept only as text and are parsed back on each update.
                            ArrivedText.Text = (int.Parse(ArrivedText.Text) + 1) + "";
                        }));
                        LineText.Dispatcher.Invoke(new Action(delegate
                        {
                            LineText.Text = (int.Parse(LineText.Text) - 1) + "";
                        }));
                    }
                }
            }));
        }
    }
}
