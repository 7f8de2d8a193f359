/*
 * A toolbar-like control whose image radio buttons can be turned off by pressing them again.
 * Presses are sent to a callback as the button's CommandParameter. The fields last and staticRbi
 * hold state across presses, so the order of presses changes the result. Click and touch toggle in
 * different ways: touch flips IsChecked directly, while click uses last whenever the same button
 * is pressed twice. Any press that ends unchecked calls VisibilitySecondHierarchy on the
 * ElementSelectorCommand singleton instead of the callback.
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
    /// SelectOptions.xaml 的交互逻辑
    /// </summary>
    public partial class SelectOptions : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Receives the pressed button's CommandParameter; it is not called for presses that end
        /// unchecked.
        /// </summary>
        public Action<Object> ButtonEventHandler = null;

        /// <summary>
        /// Check state the click path applies when staticRbi is pressed again; it is cleared after
        /// BtnEndpoint.
        /// </summary>
        public bool last = false;

        /// <summary>
        /// Most recent image radio button that stayed checked, other than BtnColor.
        /// </summary>
        private DrawView_UIResource.ImageRadioButton staticRbi = null;

        #region 构造
        public SelectOptions()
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
            // Handled is set first, so the early returns below still consume the touch.
            e.Handled = true;

            ButtonBase bu = e.Source as ButtonBase;
            if (bu == null) return;
            if (e.Source is DrawView_UIResource.ImageRadioButton)
            {
                DrawView_UIResource.ImageRadioButton rbi = e.Source as DrawView_UIResource.ImageRadioButton;
                // Touch flips the check state itself and does not read or update last.
                if (rbi.IsChecked == false)
                {
                    rbi.IsChecked = true;
                }
                else
                {
                    rbi.IsChecked = false;
                }
                if (rbi.IsChecked == false)
                {
                    // An uncheck skips the callback entirely.
                    ElementSelectorCommand.GetInstance().VisibilitySecondHierarchy();
                    return;
                }
                // BtnColor never becomes staticRbi, so the click path's second-press toggle never
                // applies to it.
                if (rbi.Name != "BtnColor") staticRbi = rbi;
                {
                    // These braces do not belong to the if above and run for every button.
                    // BtnEndpoint is unchecked again at once, yet the callback below still fires
                    // for it.
                    if (rbi.Name == "BtnEndpoint") { rbi.IsChecked = false; last = false; }           //弹窗按钮关闭
                }
                
            }
            if (ButtonEventHandler != null)
            {
                this.ButtonEventHandler(bu.CommandParameter);          
            }
        }

        //点击
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            ButtonBase bu = e.Source as ButtonBase;
            if (bu == null) return;
            if (e.Source is DrawView_UIResource.ImageRadioButton)
            {
                // Same button as staticRbi: the state flips from last. Any other button keeps
                // IsChecked as the click left it, and last copies it. Trace: press A (true, last
                // true, staticRbi A), press A again (!true gives false, hierarchy call, return),
                // then press A again (!false gives true).
                DrawView_UIResource.ImageRadioButton rbi = e.Source as DrawView_UIResource.ImageRadioButton;
                (e.Source as DrawView_UIResource.ImageRadioButton).IsChecked = last = rbi == staticRbi ? !last : rbi.IsChecked == true ? true : false;
                if (rbi.IsChecked == false)
                {
                    ElementSelectorCommand.GetInstance().VisibilitySecondHierarchy();
                    return;
                }
                // The return above comes before this line, so an uncheck leaves staticRbi
                // unchanged. That is why the third press in the trace flips last again.
                if (rbi.Name != "BtnColor") staticRbi = rbi;
                {
                    if (rbi.Name == "BtnEndpoint") { rbi.IsChecked = false; last = false; }           //弹窗按钮关闭
                }
            }
            // Non-radio buttons skip the toggle logic and go straight here.
            if (ButtonEventHandler != null)
            {
                this.ButtonEventHandler(bu.CommandParameter );
            }
        }
        #endregion
    }
}
