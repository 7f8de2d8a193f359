/*
 * Switches which option panel of the page-animation control is shown. The zoom, line and erasure
 * buttons each show their own panel inside GridSpecial and hide the other two, while btn_Click
 * collapses GridSpecial and leaves only the zoom panel set visible.
 */
using SymeRo.TeachingModel;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// PageAnimation.xaml 的交互逻辑
    /// </summary>
    public partial class PageAnimation : UserControl
    {
        public PageAnimation()
        {
            InitializeComponent();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Each handler sets all four elements, so the layout depends only on the last button
            // clicked.
            GridSpecial.Visibility = Visibility.Collapsed;
            SpZoom.Visibility = Visibility.Visible;
            SpLine.Visibility = Visibility.Collapsed;
            SpErasure.Visibility = Visibility.Collapsed;
        }
        private void btnZoom_Click(object sender, RoutedEventArgs e)
        {
            // GridSpecial is made visible again here, which undoes the collapse done by btn_Click.
            GridSpecial.Visibility = Visibility.Visible;
            SpZoom.Visibility = Visibility.Visible;
            SpLine.Visibility = Visibility.Collapsed;
            SpErasure.Visibility = Visibility.Collapsed;
        }
        private void btnErasure_Click(object sender, RoutedEventArgs e)
        {
            GridSpecial.Visibility = Visibility.Visible;
            SpZoom.Visibility = Visibility.Collapsed;
            SpLine.Visibility = Visibility.Collapsed;
            SpErasure.Visibility = Visibility.Visible ;
        }
        private void btnLine_Click(object sender, RoutedEventArgs e)
        {
            GridSpecial.Visibility = Visibility.Visible;
            SpZoom.Visibility = Visibility.Collapsed;
            SpLine.Visibility = Visibility.Visible;
            SpErasure.Visibility = Visibility.Collapsed;
        }
    }
}
