/*
 * SelectWindow loads its XAML markup in the constructor. Its Loaded and DragDelta handlers hold no
 * statements, so those events change nothing here.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.TestCase.fenvitra_testCase
{
    /// <summary>
    /// SelectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectWindow
    {
        public SelectWindow()
        {
            InitializeComponent();
        }

        private void SelectWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void DragDelta(object arg1, DragDeltaEventArgs arg2)
        {
        }
    }
}
