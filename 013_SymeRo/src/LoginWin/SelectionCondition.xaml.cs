/*
 * Builds a filter panel of toggle chips from FilterTeachingResource.xml in the temp folder and
 * reports the user's picks through callbacks. Init parses the file on the calling thread and
 * queues every UI change on the application dispatcher. It first empties the three wrap panels,
 * then adds one chip per entry, choosing the panel by the entry's element name. Pressing a chip
 * runs Btn_MouseDown, which unchecks the other chips in the panel its name points to, stores the
 * chip's type and id in the public fields and raises actionBtnName. The clear link unchecks every
 * chip and toggle and raises ClearCondition.
 */
using DrawView_UIResource.CustomCtrl;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// SelectionCondition.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCondition : UserControl
    {
        
        /// <summary>
        /// Id of the chip last selected; set to an empty string when a chip that already reads as
        /// checked is pressed.
        /// </summary>
        public string IsOperationId;
        /// <summary>
        /// Type of the chip last selected, kept in step with IsOperationId by Btn_MouseDown.
        /// </summary>
        public string IsOperationType;
        /// <summary>
        /// Raised on each chip press with this control's Name, the operation type, the operation id
        /// and the panel name. The panel name is set only when the pressed chip reads as checked,
        /// which is exactly when type and id are empty.
        /// </summary>
        public Action<string, string, string, string> actionBtnName;
        /// <summary>
        /// Raised after the clear link has unchecked every chip and toggle; null means no listener.
        /// </summary>
        public Action ClearCondition;
        /// <summary>
        /// Full path of the filter XML, computed once in the constructor and read again on every
        /// Init call.
        /// </summary>
        private string address;
        public SelectionCondition()
        {
            address = DrawView_CommonLib.CommonVariable.s_TempFilePath + @"\\FilterTeachingResource.xml";
            InitializeComponent();
        }
        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Init()
        {
            try
            {
                // With no file, Init returns without touching the panels, so chips from an earlier
                // call stay on screen.
                if (File.Exists(address))
                {
                    // UI work is queued on the dispatcher so Init can run off the UI thread. This
                    // clear is queued ahead of the additions at the same priority, so the old
                    // chips are removed before the new ones arrive.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        wplFolder3.Children.Clear();
                        wplFolder2.Children.Clear();
                        wplFolder4.Children.Clear();
                    }));
                    XmlDocument doc = new XmlDocument();
                    doc.Load(address);
                    // Every child of the first viewNodes element becomes one chip. Each must carry
                    // at least four child nodes, read by position as type, id, label and name.
                    XmlNode root = doc.SelectSingleNode("//viewNodes");
                    XmlNodeList nodelist = root.ChildNodes;
                    // Resolved once here on the calling thread and reused by every queued chip.
                    var fontfamily = System.Windows.Application.Current.FindResource("cm").ToString();
                    foreach (XmlNode item in nodelist)
                    {
                        // College entries go to wplFolder3, stage entries to wplFolder2, and any
                        // other element name goes to wplFolder4.
                        if (item.Name == "college")
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ControlTemplate template = (ControlTemplate)this.FindResource("MyToggleButtonOtherInfo");
                                CheckHelper check = new CheckHelper();
                                check.Template = template;
                                check.Height = 24;
                                check.FontSize = 12;
                                check.IsOperationType = item.ChildNodes[0].InnerText;
                                check.IsOperationId = item.ChildNodes[1].InnerText;
                                check.FontFamily = new System.Windows.Media.FontFamily(fontfamily);
                                check.Foreground = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8DFEB"));
                                check.BorderBrush = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#1b2538"));
                                // The label is padded with a space on each side for the chip face,
                                // while the tooltip keeps the bare text; for example, a label Math
                                // shows as " Math ".
                                check.Content = " " + item.ChildNodes[2].InnerText +" ";
                                check.ToolTip = item.ChildNodes[2].InnerText;
                                check.Margin = new Thickness(0, 10, 10, 0);
                                // Btn_MouseDown routes by this name, not by the panel the chip
                                // sits in. A name containing none of the three panel names leaves
                                // the siblings untouched and sends a null panel name.
                                check.Name = item.ChildNodes[3].InnerText;
                                // Registered with handledEventsToo set to true, so the handler
                                // still runs when the chip's template has already marked MouseDown
                                // handled.
                                check.AddHandler(CheckHelper.MouseDownEvent, new RoutedEventHandler(Btn_MouseDown), true);
                                wplFolder3.Children.Add(check);
                            }));
                        }
                        else if (item.Name == "stage")
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ControlTemplate template = (ControlTemplate)this.FindResource("MyToggleButtonOtherInfo");
                                CheckHelper check = new CheckHelper();
                                check.Template = template;
                                check.Height = 24;
                                check.FontSize = 12;
                                check.IsOperationType = item.ChildNodes[0].InnerText;
                                check.IsOperationId = item.ChildNodes[1].InnerText;
                                check.FontFamily = new System.Windows.Media.FontFamily(fontfamily);
                                check.Foreground = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8DFEB"));
                                check.BorderBrush = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#1b2538"));
                                check.Content = " " + item.ChildNodes[2].InnerText + " ";
                                check.ToolTip = item.ChildNodes[2].InnerText;
                                check.Margin = new Thickness(0, 10, 10, 0);
                                check.Name = item.ChildNodes[3].InnerText;
                                check.AddHandler(CheckHelper.MouseDownEvent, new RoutedEventHandler(Btn_MouseDown), true);
                                wplFolder2.Children.Add(check);
                            }));
                        }
                        else
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ControlTemplate template = (ControlTemplate)this.FindResource("MyToggleButtonOtherInfo");
                                CheckHelper check = new CheckHelper();
                                check.Template = template;
                                check.Height = 24;
                                check.FontSize = 12;
                                check.IsOperationType = item.ChildNodes[0].InnerText;
                                check.IsOperationId = item.ChildNodes[1].InnerText;
                                check.FontFamily = new System.Windows.Media.FontFamily(fontfamily);
                                check.Foreground = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8DFEB"));
                                check.BorderBrush = new System.Windows.Media.SolidColorBrush((Color)ColorConverter.ConvertFromString("#1b2538"));
                                check.Content = " " + item.ChildNodes[2].InnerText + " ";
                                check.ToolTip = item.ChildNodes[2].InnerText;
                                check.Margin = new Thickness(0, 10, 10, 0);
                                check.Name = item.ChildNodes[3].InnerText;
                                check.AddHandler(CheckHelper.MouseDownEvent, new RoutedEventHandler(Btn_MouseDown), true);
                                wplFolder4.Children.Add(check);
                            }));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged. This covers parsing and queuing; the queued lambdas
                // run later on the dispatcher, outside this try.
                DrawView_CommonLib.DrawViewLog.WriteLog(e.Message);
            }
        }
        /// <summary>
        /// 按钮选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_MouseDown(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = null;
                // The sender is taken to be a chip created by Init.
                CheckHelper oldBtn = sender as CheckHelper;
                // A chip that already reads as checked clears the selection; otherwise its type
                // and id become the current selection.
                if (oldBtn.IsChecked == true)
                {
                    IsOperationId = "";
                    IsOperationType = "";
                }
                else
                {
                    IsOperationId = oldBtn.IsOperationId;
                    IsOperationType = oldBtn.IsOperationType;
                }
                string chipName = oldBtn.Name;
                // The panel is chosen by substring match on the chip name, tested in the order
                // wplFolder3, wplFolder2, wplFolder4; the first match wins.
                if (chipName.Contains("wplFolder3"))
                {
                    // Unchecks every other chip in that panel so it acts as a single-choice group;
                    // the pressed chip's own state is left as it is.
                    foreach (CheckHelper ch in wplFolder3.Children)
                    {
                        if (ch != oldBtn)
                        {
                            ch.IsChecked = false;
                        }
                    }
                    if (oldBtn.IsChecked == true)
                        str = "wplFolder3";
                    else
                        str = "";
                }
                
                else if (chipName.Contains("wplFolder2"))
                {
                    foreach (CheckHelper ch in wplFolder2.Children) {
                        if (ch != oldBtn)
                        {
                            ch.IsChecked = false;
                        }
                    }
                    if (oldBtn.IsChecked == true)
                        str = "wplFolder2";
                    else
                        str = "";
                }
                else if (chipName.Contains("wplFolder4"))
                {
                    foreach (CheckHelper ch in wplFolder4.Children)
                    {
                        if (ch != oldBtn)
                        {
                            ch.IsChecked = false;
                        }
                    }
                    if (oldBtn.IsChecked == true)
                        str = "wplFolder4";
                    else
                       str = "";
                }
                // Fires even when no panel matched, in which case the panel name is still the
                // initial null.
                if(actionBtnName!=null)
                actionBtnName(this.Name, IsOperationType, IsOperationId, str);
                // Marking the event handled stops MouseDown from bubbling further up from the
                // chip.
                e.Handled = true;
            }
            catch (Exception er)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(er.Message);
            }
        }
        /// <summary>
        /// 清除条件筛选
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="e">参数类型</param>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Resets the three section toggles and then every chip in all three panels;
                // IsOperationId and IsOperationType keep their last values.
                tg2.IsChecked = false;
                tg3.IsChecked = false;
                tg4.IsChecked = false;
                foreach (CheckHelper ch in wplFolder4.Children)
                {
                    ch.IsChecked = false;
                }
                foreach (CheckHelper ch in wplFolder3.Children)
                {
                    ch.IsChecked = false;
                }
                foreach (CheckHelper ch in wplFolder2.Children)
                {
                    ch.IsChecked = false;
                }
                if(ClearCondition!=null)
                ClearCondition();
            }
            catch (Exception er)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(er.Message);
            }
        }
        /// <summary>
        /// 年级
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="e">参数类型</param>
        private void Text2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Flips the section toggle from its caption. A null, indeterminate state stays null,
            // because negating a null bool? gives null.
            tg2.IsChecked = !tg2.IsChecked; 
        }

        /// <summary>
        /// 年级
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="e">参数类型</param>
        private void text3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same flip for tg3, with the same null behaviour.
            tg3.IsChecked = !tg3.IsChecked;
        }

        /// <summary>
        /// 去处
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="e">参数类型</param>
        private void text4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same flip for tg4, with the same null behaviour.
            tg4.IsChecked = !tg4.IsChecked;
        }
    }
}
