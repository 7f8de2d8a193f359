/*
 * Shows a window whose New, Del and Save buttons each invoke a caller-assigned Action; while an
 * Action is null, its button does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// WinCompileColl.xaml 的交互逻辑
    /// </summary>
    public partial class WinCompileColl : Window
    {
        /// <summary>
        /// Each click invokes its action once.
        /// </summary>
        public Action New;
        public Action Del;
        public Action Save;
        public WinCompileColl()
        {
            InitializeComponent();
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            New?.Invoke();
        }

        private void BtnDel_Click(object sender, RoutedEventArgs e)
        {
            Del?.Invoke();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Save?.Invoke();
        }
    }
}
