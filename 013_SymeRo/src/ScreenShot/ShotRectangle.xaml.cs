/*
 * Forwards the selection's cancel and confirm buttons, and a double click anywhere on it, to one
 * callback as Cancle or Ok. The hosting window decides what each value does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DrawView_UIResource;

namespace SymeRo.ScreenShot
{
    /// <summary>
    /// ShotRectangle.xaml 的交互逻辑
    /// </summary>
    public partial class ShotRectangle : UserControl
    {
        public ShotRectangle()
        {
            InitializeComponent();
            // Sets the ink area's background almost fully transparent while keeping a brush on it.
            this.inkEdit.Background.Opacity = 0.01;
        }

        /// <summary>
        /// Invoked with the null-conditional operator, so events are dropped while it is unset.
        /// </summary>
        public Action<EnumEventType> ShotCompletdAction;

        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            ShotCompletdAction?.Invoke(EnumEventType.Cancle);
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            ShotCompletdAction?.Invoke(EnumEventType.Ok);
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShotCompletdAction?.Invoke(EnumEventType.Ok);
        }
    }
}
