/*
 * Text-entry control that passes user input to its host through events. The search button raises
 * ImportText with the box text, and focus on the content box invokes the ImportDown delegate. The
 * web and image buttons only mark their clicks handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// UserControl_EnteText.xaml 的交互逻辑
    /// </summary>
    public partial class UserControl_EnteText : UserControl
    {
        #region
        /// <summary>
        /// Subscribers get the text as typed, which may be empty.
        /// </summary>
        public event Action<string> ImportText;
        public event Action<object> SearchWeb;
        public event Action<object> SearchImage;
        #endregion

        #region
        /// <summary>
        /// A public delegate field, so any holder can replace it or call it directly, unlike the
        /// events above.
        /// </summary>
        public Action ImportDown;
        #endregion

        /// <summary>
        /// UserControl_EnteText
        /// </summary>
        public UserControl_EnteText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// btnSearch_OnClick
        /// </summary>
        private void BtnSearch_OnClick(object sender, RoutedEventArgs e)
        {
            // With no subscribers nothing is raised, but the click is still marked handled.
            if (ImportText != null)
            {
                ImportText(tbSearchKey.Text);
            }
            // Marking the routed click handled keeps parent elements from acting on it too.
            e.Handled = true;
        }

        /// <summary>
        /// tbSearchKey_OnKeyDown
        /// </summary>
        private void tbSearchKey_OnKeyDown(object sender, KeyEventArgs e)
        {
           
        }

        /// <summary>
        /// BtnWeb_Click
        /// </summary>
        private void BtnWeb_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
           
            e.Handled = true;
        }

        /// <summary>
        /// BtnImage_Click
        /// </summary>
        private void BtnImage_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// tbSearchContent_GotFocus
        /// </summary>
        private void tbSearchContent_GotFocus(object sender, RoutedEventArgs e)
        {
            // Skipped when no delegate has been assigned, so gaining focus then has no effect.
            if (ImportDown != null)
            {
                ImportDown();
            }
        }
    }
}
