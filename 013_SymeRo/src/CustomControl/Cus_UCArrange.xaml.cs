/*
 * Runs the arrange toolbar. Alignment buttons turn their own names into an ArrangeObject command,
 * two buttons rotate the current selection by 90 degrees, and one handler dispatches the
 * layer-order buttons by name. Each action works on state held by the SelectToolManager and
 * ExcuteAttribuateCommand singletons, not on fields of this control.
 */
using DrawView_UIResource;
using DrawView_UIResource.SelectResource;
using SymeRo.DrawViewShape;
using SymeRo.TeachingModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_UCArrange.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_UCArrange : UserControl
    {
        public Cus_UCArrange()
        {
            InitializeComponent();
            //处理整个层级按钮的事件
            this.girdHierarchy.AddHandler(Button.ClickEvent, new RoutedEventHandler(HierarchySet));
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source is ImageButton)
            {
                ExcuteCommonCommand.GetInstance().CloseOpenedPopup();

                ImageButton item = e.Source as ImageButton;
                // The enum member is the button's Name with "arrangeBtn" removed, so a button
                // named arrangeBtnX runs ArrangeObject.X. Enum.Parse throws ArgumentException if
                // the remainder is not a member name, so every alignment button must follow this
                // naming pattern.
                ArrangeObject arrangeObj = (ArrangeObject)System.Enum.Parse(typeof(ArrangeObject), item.Name.Replace("arrangeBtn", ""));
                ExcuteAttribuateCommand.GetInstance().ExcuteCommand(arrangeObj);
            }
            // The click is marked handled even when the source is not an ImageButton, so it never
            // bubbles past this handler.
            e.Handled = true;
        }

        /// <summary>
        /// 顺时针按钮
        /// </summary>
        private void BtnClockwise_Click(object sender, RoutedEventArgs e)
        {
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement ele = item.Key;
                // Only ShapeBase elements are rotated; a Path passes the outer test but is left
                // unchanged.
                if (ele is ShapeBase || ele is Path)
                {
                    if (ele is ShapeBase)
                    {
                        (ele as ShapeBase).GestureRotateTransform(90, true);
                    }
                }
            }
        }

        /// <summary>
        /// 逆时针按钮
        /// </summary>
        private void BtnAnticlockwise_Click(object sender, RoutedEventArgs e)
        {
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in SelectToolManager.GetInstance().selectedElments)
            {
                FrameworkElement ele = item.Key;

                if (ele is ShapeBase || ele is Path)
                {
                    // Passing false turns the shape the other way from the clockwise handler's
                    // true; Path elements are again left as they are.
                    if (ele is ShapeBase)
                    {
                        (ele as ShapeBase).GestureRotateTransform(90, false);
                    }
                }
            }
        }

        /// <summary>
        /// 层级处理
        /// </summary>
        public void HierarchySet(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the button that raised Click, so clicks from plain Buttons in the
            // grid are ignored.
            if (e.OriginalSource is ImageButton)
            {
                ImageButton source = e.OriginalSource as ImageButton;
                // Names other than the four cases below fall through and nothing happens.
                switch (source.Name)
                {
                    case "btnHierarchyTop":
                        ExcuteAttribuateCommand.GetInstance().Hierarchy_BringFront();
                        break;
                    case "btnHierarchyBottom":
                        ExcuteAttribuateCommand.GetInstance().Hierarchy_AtBottom();
                        break;
                    case "btnHierarchyUp":
                        ExcuteAttribuateCommand.GetInstance().Hierarchy_MoveUp();
                        break;
                    case "btnHierarchyDown":
                        ExcuteAttribuateCommand.GetInstance().Hierarchy_MoveDown();
                        break;
                }
            }
        }
    }
}
