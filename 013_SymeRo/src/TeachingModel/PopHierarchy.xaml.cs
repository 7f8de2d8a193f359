/*
 * Sends button presses inside its grid to a single public callback, with the button's
 * CommandParameter in the sender slot. Handlers on the grid catch Click and TouchDown from any
 * child. The control's own overrides mark touch down and up as handled; touch move is not
 * overridden here. Unlike the endpoint control, touch does not change any check state.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// PopHierarchy.xaml 的交互逻辑
    /// </summary>
    public partial class PopHierarchy : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Called with CommandParameter as sender and null EventArgs; it may stay null.
        /// </summary>
        public EventHandler ButtonEventHandler = null;
        #region 构造
        public PopHierarchy()
        {
            this.InitializeComponent();
            //全局点击
            this.grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.Button_Click));
            //全局触摸
            this.grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(this.Button_TouchDown));
        }
        #endregion


        /// <summary>
        /// Handled keeps touches on this control from bubbling to its parents.
        /// </summary>
        protected override void OnTouchDown(TouchEventArgs e)
        {
            //屏蔽UC事件
            base.OnTouchDown(e);
            e.Handled = true;
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            //屏蔽UC事件
            base.OnTouchUp(e);
            e.Handled = true;
        }

        #region 按钮事件
        //触摸
        private void Button_TouchDown(object sender, System.Windows.RoutedEventArgs e)
        {
            ButtonBase bu = e.Source as ButtonBase;
            // Touches whose source is not a button, such as the grid background, give no callback
            // but are still marked handled.
            if (bu != null && ButtonEventHandler != null)
                ButtonEventHandler(bu.CommandParameter, null);
            e.Handled = true;
        }

        //点击
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ButtonBase bu = e.Source as ButtonBase;
            if (ButtonEventHandler != null)
                ButtonEventHandler(bu.CommandParameter, null);
            e.Handled = true;
        }
        #endregion


    }
}
