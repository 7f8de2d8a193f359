/*
 * Hosts a XAML-defined panel that sends a replace request to its owner through the
 * AudioStyleAction callback. It marks mouse-downs and replace clicks as handled so they do not
 * bubble up to parent elements.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using SymeRo.CustomCommand;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_AudioStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_AudioStyle : UserControl
    {
        #region  委托/事件
        /// <summary>
        /// The owner sets this; it receives the kind of action and an optional payload.
        /// </summary>
        public Action<EnumMediaActionType, object> AudioStyleAction;
        #endregion

        public Cus_AudioStyle()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 阻止有关Grid事件冒泡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void btnReplace_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens if no owner has set the callback; this action sends no payload.
            this.AudioStyleAction?.Invoke(EnumMediaActionType.ReplaceImage, null);

            e.Handled = true;
        }
    }
}
