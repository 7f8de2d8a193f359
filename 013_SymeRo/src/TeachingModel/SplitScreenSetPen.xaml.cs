/*
 * Pen palette for a split-screen drawing area. Its radio buttons set curColor or switch on erase
 * mode, and other code reads these through the public fields. A touch down runs the same logic as
 * a click and then checks the touched button.
 */
using DrawView_UIResource;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 划线设置笔迹工具
    /// </summary>
    public partial class SplitScreenSetPen : UserControl
    {
        public Color curColor;
        public bool isEraseMode;        //删除模式....false 为作图状态  true为删除状态
        /// <summary>
        /// Must be set before the erase button is used, because BtnClick calls into it.
        /// </summary>
        public SplitScreen parentScreen;


        /// <summary>
        /// 初始化划线设置笔
        /// </summary>
        public SplitScreenSetPen()
        {
            InitializeComponent();
            isEraseMode = false;
            curColor = Colors.White;
        }

        /// <summary>
        /// 点击按钮事件，当点击按钮是时候可以选择设置画笔颜色或者选择橡皮擦功能。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClick(object sender, RoutedEventArgs e)
        {
            ImageRadioButton btn = sender as ImageRadioButton;

            // Any button press first leaves erase mode; an unknown button name keeps the old
            // color.
            isEraseMode = false;

            switch (btn.Name)
            {
                case "btnWhite":
                    curColor = Colors.White;
                    break;
                case "btnBlue":
                    curColor = Colors.Blue;
                    break;
                case "btnPurple":
                    curColor = Colors.Purple;
                    break;
                case "btnRed":
                    curColor = Colors.Red;
                    break;
                case "btnErase":
                    isEraseMode = true;
                    // Passes this control's own Name to the parent screen.
                    parentScreen.AddStrokeToCache(Name);
                    break;
                default:
                    break;
            }
            e.Handled = true;
        }

        private void BtnPreviewTouchDown(object sender, TouchEventArgs e)
        {
            BtnClick(sender, e);
            ImageRadioButton btn = sender as ImageRadioButton;
            // The button is checked here directly, because the touch event is marked handled.
            btn.IsChecked = true;
            e.Handled = true;
        }

        /// <summary>
        /// 禁用移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnErase_TouchMove(object sender, TouchEventArgs e)
        {
            // Marks touch moves on the erase button as handled so they go no further.
            e.Handled = true;
        }
    }
}
