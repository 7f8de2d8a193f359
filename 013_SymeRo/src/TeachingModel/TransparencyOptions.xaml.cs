/*
 * Lets the user set transparency either with a slider or with preset buttons inside grid. A preset
 * reads its value from its own name and writes it to the slider. The slider's ValueChanged handler
 * is the one place that forwards the value to ButtonEventHandler, as a string. Presets are ignored
 * while no handler is assigned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 透明度选项
    /// </summary>
    public partial class TransparencyOptions : UserControl
    {
        #region 构造函数及加载控件加加载

        public TransparencyOptions()
        {
            InitializeComponent();
            this.grid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
            this.grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(Button_TouchDown));
        }

        #endregion

        #region Button_Click

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ButtonBase btn = e.Source as ButtonBase; //Value
            if (ButtonEventHandler != null && btn != null)
            {
                double opact = 0;
                string str = btn.Name.Replace("btnTransparency", "");
                if (!string.IsNullOrEmpty(str))
                    opact = Convert.ToDouble(str);

                // Setting the slider value raises ValueChanged, which calls the handler. Nothing
                // fires when the value is unchanged, and the slider limits the value to its
                // Minimum and Maximum.
                sliderTransparency.Value = opact;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Repeats the click logic for touch down, so presets also respond to touch input.
        /// </summary>
        private void Button_TouchDown(object sender, RoutedEventArgs e)
        {
            ButtonBase btn = e.Source as ButtonBase; //Value
            if (ButtonEventHandler != null && btn != null)
            {
                double opact = 0;
                string str = btn.Name.Replace("btnTransparency", "");
                if (!string.IsNullOrEmpty(str))
                    opact = Convert.ToDouble(str);

                sliderTransparency.Value = opact;
            }
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// 值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sliderTransparency_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The value is sent as text formatted with the current culture, not as a double.
            if (ButtonEventHandler != null)
                ButtonEventHandler(sliderTransparency.Value.ToString());
            e.Handled = true;
        }

        public Action<object> ButtonEventHandler;
    }
}
