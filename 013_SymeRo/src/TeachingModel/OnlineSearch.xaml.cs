/*
 * A user control whose close button dismisses the popup owned by the MenuToolCommand singleton.
 */
using DrawView_UIResource;
using SymeRo.DrawViewMedia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// OnlineSearch.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineSearch: UserControl
    {
        public OnlineSearch()
        {
            InitializeComponent();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops the click from bubbling to ancestors once the popup
            // is closed.
            MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
            e.Handled = true;
        }


    }
}
