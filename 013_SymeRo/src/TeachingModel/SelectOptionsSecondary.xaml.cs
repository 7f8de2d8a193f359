/*
 * Reports presses on buttons in its grid to one callback, passing the button's Name as the sender
 * argument instead of a command parameter. Handlers on the grid catch Click and TouchDown from
 * child elements. Touch down checks the touched radio button before calling back. The control's
 * own touch down and up are marked handled.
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
    /// SelectOptionsSecondary.xaml 的交互逻辑
    /// </summary>
    public partial class SelectOptionsSecondary : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Receives the button's Name as sender and null EventArgs.
        /// </summary>
        public EventHandler ButtonEventHandler = null;
        #region 构造
        public SelectOptionsSecondary()
        {
            this.InitializeComponent();
            //全局点击
            this.grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.Button_Click));
            //全局触摸
            this.grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(this.Button_TouchDown));
        }
        #endregion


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
            System.Windows.Controls.RadioButton rb = e.Source as System.Windows.Controls.RadioButton;
            // Touches on anything but a RadioButton return before Handled is set, so they keep
            // routing upward.
            if (rb == null)
                return;
            // Checked before the callback, so a receiver that looks up the button by name finds it
            // already selected.
            rb.IsChecked = true;
            if (ButtonEventHandler != null)
                ButtonEventHandler(bu.Name, null);
            e.Handled = true;

        }

        //点击
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ButtonBase bu = e.Source as ButtonBase;
            if (ButtonEventHandler != null)
                ButtonEventHandler(bu.Name, null);
            // Handled stops the Click from reaching ancestors after the callback has run.
            e.Handled = true;
        }
        #endregion


    }

    
}
