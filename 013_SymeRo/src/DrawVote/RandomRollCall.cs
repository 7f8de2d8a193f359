/*
 * Shows a topmost tool window with a picture, a name and a button, and fills it with one entry
 * drawn at random from the vote manager's student dictionary, first on load and again on each
 * button click. The dictionary is read afresh on every pick, so the window always uses whatever
 * class the manager holds at that moment. When the window closes, the manager's vote window is
 * made visible again if one exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// 随机点名窗口：picks a student of the current class (VoteManger.stuDatas) at random; "again"
    /// picks another; closing it brings the vote tool back.
    /// </summary>
    public class RandomRollCall : Window
    {
        /// <summary>
        /// Kept as a field so every pick in this window draws from the same generator.
        /// </summary>
        private readonly Random random = new Random();
        private readonly Image imgHead = new Image { Width = 160, Height = 160 };
        private readonly TextBlock txtName = new TextBlock { FontSize = 36, HorizontalAlignment = HorizontalAlignment.Center };

        public RandomRollCall()
        {
            WindowStyle = WindowStyle.ToolWindow;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            Topmost = true;
            ShowInTaskbar = false;
            Background = Brushes.White;
            Button btnAgain = new Button { Content = "↻", Width = 80, Height = 36, Margin = new Thickness(0, 12, 0, 0) };
            btnAgain.Click += (s, e) => PickStudent();
            StackPanel panel = new StackPanel { Margin = new Thickness(40) };
            panel.Children.Add(imgHead);
            panel.Children.Add(txtName);
            panel.Children.Add(btnAgain);
            Content = panel;
            // The first pick waits for Loaded so the controls are already in place; the button
            // then repeats the same pick.
            Loaded += (s, e) => PickStudent();
            Closed += (s, e) =>
            {
                if (VoteManger.GetInstance().votewindow != null)
                    VoteManger.GetInstance().votewindow.Visibility = Visibility.Visible;
            };
        }

        /// <summary>
        /// 随机抽取一名学生并显示姓名和头像
        /// </summary>
        private void PickStudent()
        {
            var students = VoteManger.GetInstance().stuDatas;
            // With no dictionary or no entries, the previous name and picture stay as they are, or
            // stay empty on the first pick.
            if (students == null || students.Count == 0)
                return;
            // Next(Count) gives 0 to Count-1, so with 5 students the index is 0 to 4; ElementAt
            // walks the dictionary's values to that position.
            StudentInfo info = students.Values.ElementAt(random.Next(students.Count));
            txtName.Text = info.studentName;
            // A missing picture file clears the image rather than failing; an existing path is
            // read as an absolute Uri.
            imgHead.Source = File.Exists(info.filePath) ? new BitmapImage(new Uri(info.filePath, UriKind.Absolute)) : null;
        }
    }
}
