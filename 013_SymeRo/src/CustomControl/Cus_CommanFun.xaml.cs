/*
 * A toolbar control that passes clicks in its popups on to a host, inserts tables and starts media
 * insertion or lesson tools. Clicks in the text, shape, table and arrange popups go through
 * popup_Click, which hands the clicked element's Name and the popup type to PopupAction. The table
 * picker reports through TableAction, and ChangeTableStyle tells its events apart by an integer.
 * The media and course-tool popups get one routed Click handler each at construction, which
 * switches on the clicked button's Name.
 */
using DrawView_UIResource;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewTable;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_CommanFun.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_CommanFun : UserControl
    {
        /// <summary>
        /// popup_Click calls this with the clicked element's Name and the popup it came from. When
        /// it is null the click is still handled and the text popup still closes, but nothing is
        /// forwarded.
        /// </summary>
        public Action<string, EnumPopupType> PopupAction;
        public Cus_CommanFun()
        {
            InitializeComponent();
            // The picker raises this with type 1 to insert a table and type 2 to report its
            // current size.
            table.TableAction += ChangeTableStyle;

            //添加公共事件
            popupMedia.AddHandler(Button.ClickEvent, new RoutedEventHandler(popupMedia_Click));
            // Attaching to the popups themselves lets one handler catch every Click routed up from
            // the buttons inside them.
            popupCourseTool.AddHandler(Button.ClickEvent, new RoutedEventHandler(popupCourseTool_Click));
        }

        /// <summary>
        /// 改变表格
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="type"></param>
        private void ChangeTableStyle(object obj, int type)
        {
            // With type 1 the popup closes first, then a table of the picker's size is inserted.
            // For example, a picker at 3 rows and 4 columns inserts a 3-by-4 table.
            if (type == 1)
            {
                popupTable.IsOpen = false;
                TableManager.GetInstance().InsertTextTableNode(table.rowNum, table.columnNum);
            }
            else if (type == 2)
            {
                // With type 2 the sender is cast to Table, so a 3-row, 4-column picker shows "3×4"
                // in the label.
                Table table = obj as Table;
                lblNumber.Content = table.rowNum + "×" + table.columnNum;
            }
        }

        #region 弹出样式点击事件
        private void popupText_Click(object sender, RoutedEventArgs e)
        {
            popup_Click(e, EnumPopupType.Text);
        }
        private void popupShape_Click(object sender, RoutedEventArgs e)
        {
            popup_Click(e, EnumPopupType.Shape);
        }

        private void popupTable_Click(object sender, RoutedEventArgs e)
        {
            popup_Click(e, EnumPopupType.Table);
        }

        private void popup_Click(RoutedEventArgs e, EnumPopupType type)
        {
            // e.Source is the element that raised the routed click, and its Name tells the host
            // which item was chosen.
            FrameworkElement source = e.Source as FrameworkElement;
            if (source != null)
            {
                if (PopupAction != null)
                {
                    PopupAction(source.Name, type);
                }
                // This line closes only the text popup, whatever the type passed in.
                popupText.IsOpen = false;
            }
            // The click is marked handled even when the source is not a FrameworkElement and
            // nothing is forwarded.
            e.Handled = true;
        }

        private void popupArrange_Click(object sender, RoutedEventArgs e)
        {
            popup_Click(e, EnumPopupType.Arrange);
        }

        #region 媒体
        /// <summary>
        /// 弹出媒体菜单操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popupMedia_Click(object sender, RoutedEventArgs e)
        {
            // Only clicks that start on an ImageButton toggle the popup or act. Any other click
            // inside the popup is just marked handled.
            if (e.OriginalSource is ImageButton)
            {
                popupMedia.IsOpen = !popupMedia.IsOpen;

                ImageButton btn = e.OriginalSource as ImageButton;
                // Each button name maps to one media type for insertion. An unmatched name still
                // toggles the popup but opens nothing.
                switch (btn.Name)
                {
                    case "btnMedia_Image": //插入图片
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.InsertMedia, EnumMediaReplaceType.Image);
                        break;
                    case "btnMedia_Audio": //插入 Audio              
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.InsertMedia, EnumMediaReplaceType.Audio);
                        break;
                    case "btnMedia_Video":
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.InsertMedia, EnumMediaReplaceType.Video);
                        break;
                    case "btnMedia_Flash": //插入 Flash
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.InsertMedia, EnumMediaReplaceType.Flash);
                        break;
                    case "btnMedia_Office":
                        MediaManager.GetInstance().OpenMedia(EnumOpenStyle.InsertMedia, EnumMediaReplaceType.Office);
                        break;
                }
            }
            e.Handled = true;
        }

        #endregion

        #region 备课工具
        /// <summary>
        /// 弹出备课工具菜单操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popupCourseTool_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ImageButton)
            {
                popupCourseTool.IsOpen = !popupCourseTool.IsOpen;

                ImageButton btn = e.OriginalSource as ImageButton;
                switch (btn.Name)
                {
                    case "btnCourseTool_GS": //公式编辑器  
                        ExcuteCommonCommand.GetInstance(null).OpenFormulas();
                        break;
                    case "btnCourseTool_HS": //化学式编辑器              
                        // The editor executable is looked up in the application's base directory.
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\化学式编辑器.exe");
                        break;
                }
            }
            e.Handled = true;

        }

        #endregion

        #endregion


    }
}
