/*
 * Reports a colour choice by passing the Background of the clicked or touched button inside grid
 * to the ButtonEventHandler callback. The handlers are attached once on grid, so every nested
 * button's bubbling Click or TouchDown reaches them. On touch, a RadioButton is also checked
 * explicitly. All touch down and up events are marked handled so they stop at this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 颜色选项
    /// </summary>
    public partial class SelectOptionsColor : UserControl
    {

        #region 构造函数及加载控件加加载

        public SelectOptionsColor()
        {
            InitializeComponent();
            this.grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
            this.grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(Button_TouchDown));
        }

        private void Button_TouchDown(object sender, RoutedEventArgs e)
        {
            ButtonBase btn = e.Source as ButtonBase;
            RadioButton rdbtn = e.Source as RadioButton;
            if (rdbtn != null)
                rdbtn.IsChecked = true;
            if (ButtonEventHandler != null && btn != null)
                ButtonEventHandler(btn.Background);

            e.Handled = true;
        }

        /// <summary>
        /// Marking touches handled keeps them from bubbling to parent elements.
        /// </summary>
        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
            e.Handled = true;
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            e.Handled = true;
        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ButtonBase btn = e.Source as ButtonBase;
            if (ButtonEventHandler != null)
                ButtonEventHandler(btn.Background);
            e.Handled = true;
        }

        /// <summary>
        /// Receives the button's Background brush as an object; when it is null, clicks and touches
        /// are still consumed but nothing is reported.
        /// </summary>
        public Action<object> ButtonEventHandler;
    }
}
