/*
 * The window's button follows the active language resource dictionary. It also shows a red
 * rectangle Path with its own context menu. The two language buttons swap the first merged
 * application dictionary for the one at the configured language's headerHref. Elements bound by
 * resource reference then pick up the new strings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DrawView_CommonLib;

namespace SymeRo
{
    /// <summary>
    /// LanguageTestWin.xaml 的交互逻辑
    /// </summary>
    public partial class LanguageTestWin : Window
    {
        public LanguageTestWin()
        {
            InitializeComponent();

            //需要动态改变的部分不能直接写死，需要绑定资源
            btnOpen.SetResourceReference(ContentProperty, "OpenExGraphic");

            #region 测试遮罩过程中，QRectToolView.ContextMenu无效的问题

            Path p = new Path();
            ContextMenu cm = new ContextMenu();
            MenuItem mi = new MenuItem()
            {
                Header="菜单项测试"
            };
            cm.Items.Add(mi);
            p.ContextMenu = cm;

            var r2 = new RectangleGeometry();
            // The Rect is x 10, y 10, width 100, height 50.
            r2.Rect = new Rect(10, 10, 100, 50);
            p.Fill = new SolidColorBrush(Colors.Red);
            p.Data = r2;
            wrp.Children.Add(p);

            #endregion
        }

        private void btnChinese_Click(object sender, RoutedEventArgs e)
        {
            // The config must hold a language with id "1". Otherwise FirstOrDefault yields null
            // and reading headerHref throws.
            string str = DrawView.GetInstance().drawViewConfig.allLanguages.FirstOrDefault(o => o.languageId == "1").headerHref;

            // Replacing slot 0 requires at least one merged dictionary to exist. Only dynamic
            // resource references refresh after the swap.
            Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary()
            {
                Source = new Uri(str, UriKind.RelativeOrAbsolute)
            };
        }

        private void btnEnglish_Click(object sender, RoutedEventArgs e)
        {
            string str = DrawView.GetInstance().drawViewConfig.allLanguages.FirstOrDefault(o => o.languageId == "2").headerHref;

            Application.Current.Resources.MergedDictionaries[0] = new ResourceDictionary()
            {
                Source = new Uri(str, UriKind.RelativeOrAbsolute)
            };
        }
    }
}
