/*
 * Each button click raises a counter that starts at 1. The new value is written into the
 * PART_Content Label inside rbtnThumb's template, so the first click shows 2.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo
{
    /// <summary>
    /// TestThumbWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TestThumbWindow : Window
    {
        int index;
        public TestThumbWindow()
        {
            index = 1;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            index++;
            var controlTemplate = rbtnThumb.Template;
            // This returns null if the template is not applied yet, or if the part is missing or
            // not a Label.
            Label content = controlTemplate.FindName("PART_Content", rbtnThumb) as Label;
            content.Content = index.ToString();
        }
    }
}
