/*
 * A user control whose close button shuts the shared resource popup held by the MenuToolCommand
 * singleton and marks the click handled.
 */
using DrawView_UIResource;
using SymeRo.DrawViewMedia;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Collection.xaml 的交互逻辑
    /// </summary>
    public partial class Collection : UserControl
    {
        public Collection()
        {
            InitializeComponent();
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through the singleton's popup, so it hides whatever content that popup
            // currently shows, not only this control.
            MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
            e.Handled = true;
        }

    }
}
