/*
 * A WPF user control that sends every button click or touch inside its grid to one public
 * callback, passing the pressed button's CommandParameter as the sender argument. The constructor
 * puts routed handlers on the grid, so child buttons need no handlers of their own. The touch path
 * checks the touched radio button before calling back. The touch overrides mark touch down, move
 * and up as handled on the control itself.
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
    /// EndpointSecondary.xaml 的交互逻辑
    /// </summary>
    public partial class EndpointSecondary : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set by the owning view. It is called with the button's CommandParameter as sender and
        /// null EventArgs. While it is null, presses are still marked handled, so they vanish
        /// without notice.
        /// </summary>
        public EventHandler ButtonEventHandler = null;

        #region 构造
        public EndpointSecondary()
        {
            // InitializeComponent has to run first, because the grid field used by the AddHandler
            // calls below only exists after the XAML is loaded.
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
            // Marking the touch handled stops it from bubbling on to the control's ancestors.
            e.Handled = true;
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            //屏蔽UC事件
            base.OnTouchMove(e);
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
            // On touch, the radio button is checked here before the callback runs, so the owner
            // sees the new selection.
            ButtonBase bu = e.Source as ButtonBase;
            (e.Source as System.Windows.Controls.RadioButton).IsChecked = true;
            if (ButtonEventHandler != null)
                ButtonEventHandler(bu.CommandParameter, null);
            e.Handled = true;
        }

        //点击
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ButtonBase bu = e.Source as ButtonBase;
            if (ButtonEventHandler != null)
                ButtonEventHandler(bu.CommandParameter, null);
            // Handled stops the Click from reaching handlers higher in the tree.
            e.Handled = true;
        }
        #endregion

    }
}
