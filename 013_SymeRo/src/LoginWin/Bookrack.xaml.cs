/*
 * Window-control strip and view switcher whose close, shrink and magnify buttons call Action
 * callbacks supplied by the hosting code, so the control itself never handles a window. Each of
 * these three handlers checks its callback for null first, so a button whose callback was never
 * assigned does nothing. The return button restores the list view in place, by changing only the
 * Visibility of elements defined in the XAML.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// Bookrack.xaml 的交互逻辑
    /// </summary>
    public partial class Bookrack : UserControl
    {
        /// <summary>
        /// Set by the hosting code before use. BtnClose_Click invokes it, and while it is null the
        /// close button does nothing.
        /// </summary>
        public Action CloseWindows;
        /// <summary>
        /// Follows the same contract for the shrink button, and MagnifyWindows does the same for
        /// the magnify button.
        /// </summary>
        public Action ShrinkWindows;
        public Action MagnifyWindows;
        public Bookrack()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 关闭按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Invoking a null Action would throw NullReferenceException, so the check keeps an
            // unhooked button from throwing.
            if (CloseWindows != null)
            {
                CloseWindows();
            }

        }

        /// <summary>
        /// 缩小按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnShrink_Click(object sender, RoutedEventArgs e)
        {
            if (ShrinkWindows != null)
            {
                ShrinkWindows();
            }
        }

        /// <summary>
        /// 放大按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnMagnify_Click(object sender, RoutedEventArgs e)
        {
            if (MagnifyWindows != null)
            {
                MagnifyWindows();
            }
        }

        /// <summary>
        /// 返回按钮的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnReturn_Click(object sender, RoutedEventArgs e)
        {
            // particulars and Particulars are separate elements whose names differ only in case.
            // Both are collapsed so neither stays visible once ImportText and wplFolder are shown
            // again.
            particulars.Visibility = Visibility.Collapsed;
            Particulars.Visibility = Visibility.Collapsed;
            ImportText.Visibility = Visibility.Visible;
            wplFolder.Visibility = Visibility.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchBtn_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
