/*
 * Code-behind for a WPF panel that edits shape animations for entry, emphasis and exit. Changes to
 * the play-mode combo boxes, time and delay sliders and direction buttons become short strings: a
 * two-letter prefix plus a value. These are passed to whatever delegate the host has put in
 * shapeAnimationAction. A toolbar over PageListBox previews, reorders or deletes entries in the
 * current page's animation list through the PageManager and ExcuteAttribuateCommand singletons.
 * The other handlers only show or collapse sub-panels so that the option group matching the chosen
 * effect is visible.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.DrawViewPage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ZXing;
using ZXing.Common;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// ShapeAnimation.xaml 的交互逻辑
    /// </summary>
    public partial class ShapeAnimation : UserControl
    {
        #region 变量
        /// <summary>
        /// Receives every message this panel raises: "cb", "ts", "ds" or "dc" followed by a value.
        /// Each caller uses ?.Invoke, so while it is null all edits are silently dropped.
        /// </summary>
        public Action<object> shapeAnimationAction;    //主框体传过来的动画调整委托
        #endregion
        #region 构造与继承
        /// <summary>
        /// 初始化页面
        /// </summary>
        public ShapeAnimation()
        {
            InitializeComponent();
            //绑定进入动画事件
            in_cbPlayMode.SelectionChanged += CbPlayMode_SelectionChanged;
            // The same three handlers are shared by the entry, emphasis and exit groups, so the
            // message carries no marker of which group it came from.
            in_sdTime.ValueChanged += SdTime_ValueChanged;
            in_sdDelay.ValueChanged += SdDelay_ValueChanged;
            // Direction buttons raise Click, which bubbles to this panel, so one handler covers
            // every button inside it. Only entry and exit get direction handlers; emphasis has
            // none.
            in_spDirection.AddHandler(Button.ClickEvent, new RoutedEventHandler(ChangeDirection));
            //绑定强调动画事件
            emphasis_cbPlayMode.SelectionChanged += CbPlayMode_SelectionChanged;
            emphasis_sdTime.ValueChanged += SdTime_ValueChanged;
            emphasis_sdDelay.ValueChanged += SdDelay_ValueChanged;
            //绑定退出动画事件
            out_cbPlayMode.SelectionChanged += CbPlayMode_SelectionChanged;
            out_sdTime.ValueChanged += SdTime_ValueChanged;
            out_sdDelay.ValueChanged += SdDelay_ValueChanged;
            out_spDirection.AddHandler(Button.ClickEvent, new RoutedEventHandler(ChangeDirection));
            //绑定动画顺序按钮编辑事件
            gridOperation.AddHandler(Button.ClickEvent, new RoutedEventHandler(OperationSet));
            // Each toolbar button's IsEnabled is recomputed from PageListBox.SelectedItem through
            // the given converter whenever the selection changes. Move-up uses its own converter.
            BtnPreview.SetBinding(ImageButton.IsEnabledProperty, new Binding("SelectedItem") { Source = PageListBox, Converter = new VisiableConverter() });
            BtnMoveUp.SetBinding(ImageButton.IsEnabledProperty, new Binding("SelectedItem") { Source = PageListBox, Converter = new UpEnabledConverter() });
            BtnMoveDown.SetBinding(ImageButton.IsEnabledProperty, new Binding("SelectedItem") { Source = PageListBox, Converter = new VisiableConverter() });
            BtnDelete.SetBinding(ImageButton.IsEnabledProperty, new Binding("SelectedItem") { Source = PageListBox, Converter = new VisiableConverter() });

        }
        /// <summary>
        /// 编辑动画顺序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperationSet(object sender, RoutedEventArgs e)
        {
            // With nothing selected, every toolbar click is ignored.
            if (PageListBox.SelectedItem != null)
            {
                // Clicks from any button inside gridOperation arrive here. Only ImageButton
                // sources are handled, and they are dispatched by their Name.
                if (e.OriginalSource is ImageButton)
                {
                    ImageButton ibtn = e.OriginalSource as ImageButton;
                    int index;
                    AnimationList animationList = PageListBox.SelectedItem as AnimationList;
                    switch (ibtn.Name)
                    {
                        case "BtnPreview":
                            // Copies the list entry's stored settings onto its animation object
                            // before playing, so the preview uses what the list shows.
                            AnimationBase animation = animationList.AnimationKey as AnimationBase;
                            animation.animationMode = animationList.AnimationType;
                            animation.effectMode = animationList.AnimationMode;
                            animation.delay = animationList.AnimationDelay;
                            animation.time = animationList.AnimationTime;
                            animation.direction = animationList.AnimationDirection;
                            animation.StartAnimation();
                            break;
                        case "BtnMoveUp":
                            // The list box index is used as the position in curElementsAnimation.
                            // It is computed before Remove: with [A,B,C] and B selected at 1,
                            // index becomes 0, the list becomes [A,C], and inserting at 0 gives
                            // [B,A,C].
                            index = PageListBox.SelectedIndex - 1;
                            PageManager.GetInstance().curPageNode.curElementsAnimation.Remove(animationList);
                            PageManager.GetInstance().curPageNode.curElementsAnimation.Insert(index, animationList);//插入数据到新的位置
                            // After any change the list is re-sorted and the attribute view
                            // refreshed, so PageListBox reflects the new order.
                            PageManager.GetInstance().curPageNode.AninmationSort();
                            ExcuteAttribuateCommand.GetInstance().AninmationRefresh();
                            break;

                        case "BtnMoveDown":
                            // Moving the last entry down is a no-op.
                            if (PageListBox.SelectedIndex == PageListBox.Items.Count - 1)
                                return;
                            // With [A,B,C] and B selected at 1, index is 2. Removing B gives
                            // [A,C], and inserting at 2 appends it, giving [A,C,B].
                            index = PageListBox.SelectedIndex + 1;
                            PageManager.GetInstance().curPageNode.curElementsAnimation.Remove(animationList);
                            PageManager.GetInstance().curPageNode.curElementsAnimation.Insert(index, animationList);
                            PageManager.GetInstance().curPageNode.AninmationSort();
                            ExcuteAttribuateCommand.GetInstance().AninmationRefresh();
                            break;
                        case "BtnDelete":
                            PageManager.GetInstance().curPageNode.curElementsAnimation.Remove(animationList);
                            PageManager.GetInstance().curPageNode.AninmationSort();
                            ExcuteAttribuateCommand.GetInstance().AninmationRefresh();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 切换方向
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeDirection(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ImageRadioButton)
            {
                ImageRadioButton irb = e.OriginalSource as ImageRadioButton;
                // Buttons without a direction value send nothing.
                if (irb.direction != null)
                {
                    shapeAnimationAction?.Invoke("dc" + irb.direction);
                }

            }
        }

        /// <summary>
        /// 延迟时间值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SdDelay_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = e.NewValue;
            // double.ToString() follows the current culture, so a delay of 1.5 may arrive as
            // "ds1.5" or "ds1,5" depending on the machine's decimal separator.
            shapeAnimationAction?.Invoke("ds" + value.ToString());
        }
        /// <summary>
        /// 播放时间值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SdTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = e.NewValue;
            shapeAnimationAction?.Invoke("ts" + value.ToString());
        }

        private void CbPlayMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = e.Source as ComboBox;
            // The index is shifted down by one. Item 0 sends "cb-1", item 2 sends "cb1", and an
            // empty selection (index -1) sends "cb-2".
            shapeAnimationAction?.Invoke("cb" + (cb.SelectedIndex - 1).ToString());
        }
        #endregion
        #region 方法
        #region 进入动画
        /// <summary>
        /// 单击文字选中进入展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the caption text flips the same checked state as clicking tg itself.
            tg.IsChecked = !tg.IsChecked;
        }
        /// <summary>
        /// 动画显示方式选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            //进入效果
            GridResult.Visibility = Visibility.Visible;
            // Entry effects: the result grid is shown and the rotate and window-shade groups are
            // hidden. The switch below then shows exactly one of the erasure, fly and float
            // groups.
            Sprotate.Visibility = Visibility.Collapsed;
            SpWindowshades.Visibility = Visibility.Collapsed;

            ImageRadioButton rbtn = sender as ImageRadioButton;
            // A sender with any other name leaves the erasure, fly and float groups as they were.
            switch (rbtn.Name)
            {
                case "btnErasure":
                    SpErasure.Visibility = Visibility.Visible;
                    SpFly.Visibility = Visibility.Collapsed;
                    SpFloat.Visibility = Visibility.Collapsed;
                    break;
                case "btnFly":
                    SpErasure.Visibility = Visibility.Collapsed;
                    SpFly.Visibility = Visibility.Visible;
                    SpFloat.Visibility = Visibility.Collapsed;
                    break;
                case "btnFloat":
                    SpErasure.Visibility = Visibility.Collapsed;
                    SpFly.Visibility = Visibility.Collapsed;
                    SpFloat.Visibility = Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// 弹出单击事件(进入)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCutOut_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other entry handlers, this one collapses the result grid and leaves the
            // erasure, fly and float groups untouched.
            GridResult.Visibility = Visibility.Collapsed;
            Sprotate.Visibility = Visibility.Visible;
            SpWindowshades.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 百叶窗单击事件(进入)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWindowShade_Click(object sender, RoutedEventArgs e)
        {
            // Hides every other entry option group, then shows the result grid with only the
            // window-shade options.
            Sprotate.Visibility = Visibility.Collapsed;
            SpErasure.Visibility = Visibility.Collapsed;
            SpFly.Visibility = Visibility.Collapsed;
            SpFloat.Visibility = Visibility.Collapsed;
            GridResult.Visibility = Visibility.Visible;
            SpWindowshades.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 旋转单击事件(进入)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            // Shows only the rotate options inside the result grid. Pop-out also shows Sprotate,
            // but with the grid collapsed.
            Sprotate.Visibility = Visibility.Visible;
            SpErasure.Visibility = Visibility.Collapsed;
            SpFly.Visibility = Visibility.Collapsed;
            SpFloat.Visibility = Visibility.Collapsed;
            GridResult.Visibility = Visibility.Visible;
            SpWindowshades.Visibility = Visibility.Collapsed;
        }

        private void EmphasisTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Flips tg1's checked state, the emphasis counterpart of the entry caption handler.
            tg1.IsChecked = !tg1.IsChecked;
        }
        #endregion
        #region 强调动画
        /// <summary>
        /// 单击文字选中退出展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Flips tg2's checked state for the exit group.
            tg2.IsChecked = !tg2.IsChecked;
        }
        #endregion
        #region 退出动画

        /// <summary>
        /// 单击动画选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, RoutedEventArgs e)//单击动画
        {
            //退出效果
            ExitGridResult.Visibility = Visibility.Visible;
            // Exit effects repeat the entry logic on the SpExit* panels: the grid is shown and
            // rotate and window shades are hidden before one group is picked.
            SpExitRotate.Visibility = Visibility.Collapsed;
            SpExitWindowshades.Visibility = Visibility.Collapsed;

            ImageRadioButton rbtn = sender as ImageRadioButton;
            // Names are matched exactly, including the lower-case "btnflyOff"; any other name
            // changes none of the three groups.
            switch (rbtn.Name)
            {
                case "btnExitErasure":
                    SpExitErasure.Visibility = Visibility.Visible;
                    SpExitFly.Visibility = Visibility.Collapsed;
                    SpExitFloat.Visibility = Visibility.Collapsed;
                    break;
                case "btnflyOff":
                    SpExitErasure.Visibility = Visibility.Collapsed;
                    SpExitFly.Visibility = Visibility.Visible;
                    SpExitFloat.Visibility = Visibility.Collapsed;
                    break;
                case "btnExitFloat":
                    SpExitErasure.Visibility = Visibility.Collapsed;
                    SpExitFly.Visibility = Visibility.Collapsed;
                    SpExitFloat.Visibility = Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// 弹出点击动画（退出）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExitCutOut_Click(object sender, RoutedEventArgs e)
        {
            // Collapses the exit result grid and shows SpExitRotate, leaving the other exit groups
            // as they were.
            ExitGridResult.Visibility = Visibility.Collapsed;
            SpExitRotate.Visibility = Visibility.Visible;
            SpExitWindowshades.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 百叶窗单击事件（退出）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExitWindowShade_Click(object sender, RoutedEventArgs e)
        {
            // Hides all other exit groups and shows only the window-shade options in the visible
            // result grid.
            SpExitRotate.Visibility = Visibility.Collapsed;
            SpExitErasure.Visibility = Visibility.Collapsed;
            SpExitFly.Visibility = Visibility.Collapsed;
            SpExitFloat.Visibility = Visibility.Collapsed;
            ExitGridResult.Visibility = Visibility.Visible;
            SpExitWindowshades.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 旋转单击事件（退出）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExitRotate_Click(object sender, RoutedEventArgs e)
        {
            // Leaves only the rotate group visible in the exit result grid.
            SpExitRotate.Visibility = Visibility.Visible;
            SpExitErasure.Visibility = Visibility.Collapsed;
            SpExitFly.Visibility = Visibility.Collapsed;
            SpExitFloat.Visibility = Visibility.Collapsed;
            ExitGridResult.Visibility = Visibility.Visible;
            SpExitWindowshades.Visibility = Visibility.Collapsed;
        }

        private void Btnplay_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so ancestors' handlers registered without handledEventsToo
            // do not see it; this handler does nothing else.
            e.Handled = true;
        }

        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            // Same as Btnplay_Click: the click is only marked handled.
            e.Handled = true;
        }


        #endregion

        public bool CanUndoFullExecute<T>(T par)
        {
            // Returns true for every argument, including null.
            return true;
        }
        #endregion
    }

}
