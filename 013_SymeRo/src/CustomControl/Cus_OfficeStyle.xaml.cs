/*
 * Panel for an Office-file node that shows the node's file name and reports a replace request
 * through OfficeTypeAction with a null payload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_OfficeStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_OfficeStyle : UserControl,IStandard
    {
        public Action<EnumMediaActionType, object> OfficeTypeAction;

        public Cus_OfficeStyle()
        {
            InitializeComponent();
        }


       
        private void btnReplace_Click(object sender, RoutedEventArgs e)
        {
            OfficeTypeAction?.Invoke(EnumMediaActionType.ReplaceImage, null);
            // Marking the click handled stops it reaching ancestor click handlers.
            e.Handled = true;
        }

        public void SetDefaultAttribuate<T>(T para)
        {
            OfficefileNode officefileNode = para as OfficefileNode;
            // The node's filename is shown as is in lblImageName.
            lblImageName.Text = officefileNode.filename;
        }

        private void grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Presses inside grid stop here instead of bubbling to parent handlers.
            e.Handled = true;
        }
    }
}
