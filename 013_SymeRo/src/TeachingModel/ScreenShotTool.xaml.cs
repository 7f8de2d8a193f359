/*
 * A user control that calls ShotCompletdAction with EnumEventType.Ok when it is double-clicked; if
 * no handler is attached, nothing happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SymeRo.ScreenShot;
using DrawView_CommonLib;
using DrawView_UIResource.CustomCtrl;

namespace SymeRo.TeachingModel
{
    public partial class ShearRectangle : UserControl
    {
        public Action<EnumEventType> ShotCompletdAction;
        public ShearRectangle()
        {
            InitializeComponent();
            // A nearly invisible background keeps the ink surface hit-testable for the mouse.
            this.inkEdit.Background.Opacity = 0.01;
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShotCompletdAction?.Invoke(EnumEventType.Ok);
        }


    }
}
