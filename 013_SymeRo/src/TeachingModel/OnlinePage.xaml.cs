using System;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Pager under the online search results: shows the result count, the page index and the
    /// page count, and hands "-" or "+" to whoever turns the page (MenuToolCommand).
    /// </summary>
    public partial class OnlinePage : UserControl
    {
        public Action<object> ActionbtnPrev;
        public Action<object> ActionbtnNext;

        public OnlinePage()
        {
            InitializeComponent();
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            ActionbtnPrev?.Invoke("-");
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            ActionbtnNext?.Invoke("+");
        }
    }
}
