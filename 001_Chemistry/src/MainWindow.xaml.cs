/*
 * Builds the main window. The index passed in moves the Chinese or English string dictionary to
 * the end of the application's merged dictionaries, the window then hosts a CPeriodicTable, and on
 * narrow screens the close button moves to the bottom right. Clicking that button shuts the whole
 * application down.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Chemistry.Class;
using System.Windows.Media.Animation;

namespace Chemistry
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private int index;
        public MainWindow(int index)
        {
            InitializeComponent();
            #region 初始化表格
            try
            {
                List<ResourceDictionary> dictionaryList = new List<ResourceDictionary>();
                foreach (ResourceDictionary dictionary in Application.Current.Resources.MergedDictionaries)
                {
                    dictionaryList.Add(dictionary);
                }
                string requestedCulture = "";
                // Index 0 selects the Chinese dictionary, and every other value, negatives
                // included, selects English.
                if (index == 0)
                    requestedCulture = @"pack://application:,,,/Chemistry;component/Lan/Chinese.xaml";
                else
                    requestedCulture = @"pack://application:,,,/Chemistry;component/Lan/English.xaml";
                var resourceDictionary = dictionaryList.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));
                // Removing and re-adding moves the chosen dictionary to the end. WPF resolves keys
                // from the last merged dictionary first, so its strings override keys of the same
                // name in the others.
                Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                gridname.Children.Add(new CPeriodicTable());
            }
            catch (Exception e)
            {
                // The error is shown but not rethrown, so the window still opens, possibly without
                // the table.
                MessageBox.Show(e.ToString());
            }
            #endregion
            this.index = index;
            double width = SystemParameters.PrimaryScreenWidth;
            // With top-left alignment, this margin puts the button 50 px left of and above the
            // screen's bottom-right corner. For example, 1280x720 gives Thickness(1230, 670, 0,
            // 0).
            if (width < 1334)
            {
                double height = SystemParameters.PrimaryScreenHeight;
                btnClose.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                btnClose.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                double y = height - 50;
                double x = width - 50;
                btnClose.Margin = new Thickness(x, y, 0, 0);
            }              
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Application.Current.Shutdown();
        }
    }
}
