using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// 抢答成功窗口：shows the student whose keypad answered first in a quick-answer round
    /// (VoteManger fills it through SetNameAndHead and shows it); a click or touch closes it.
    /// </summary>
    public class CatchphraseSucceed : Window
    {
        /// <summary>
        /// 本轮抢答的题目ID（VoteManger sets it on the first press of the round）
        /// </summary>
        public string questionID;

        private readonly Image imgHead = new Image { Width = 160, Height = 160 };
        private readonly TextBlock txtName = new TextBlock { FontSize = 36, HorizontalAlignment = HorizontalAlignment.Center };

        public CatchphraseSucceed()
        {
            WindowStyle = WindowStyle.None;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            Topmost = true;
            ShowInTaskbar = false;
            Background = Brushes.White;
            StackPanel panel = new StackPanel { Margin = new Thickness(40) };
            panel.Children.Add(imgHead);
            panel.Children.Add(txtName);
            Content = panel;
            MouseUp += (s, e) => Close();
            TouchUp += (s, e) => Close();
        }

        /// <summary>
        /// 显示抢答学生的姓名和头像
        /// </summary>
        public void SetNameAndHead(string name, string filePath)
        {
            // Called from the keypad SDK's callback thread, so the controls are set on their own.
            Dispatcher.Invoke(new Action(() =>
            {
                txtName.Text = name;
                if (File.Exists(filePath))
                    imgHead.Source = new BitmapImage(new Uri(filePath, UriKind.Absolute));
            }));
        }
    }
}
