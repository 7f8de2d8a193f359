/*
 * Fills a panel with checkboxes built from a tips XML file in the temporary-file folder and makes
 * them act as a single-choice group. The constructor fixes the file path, and Init must be called
 * to populate the panel. Each click unchecks the other boxes and passes the clicked box's tag to
 * the OnlineType callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using DrawView_CommonLib;
using DrawView_UIResource;
using Color = System.Windows.Media.Color;
namespace SymeRo.LoginWin
{
    /// <summary>
    /// OnlineCourseware.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineCourseware
    {
        private string address;
        /// <summary>
        /// Receives the Tag text of the clicked box; while it is null, clicks only change check
        /// states.
        /// </summary>
        public Action<string> OnlineType = null;
        public OnlineCourseware()
        {
            address = CommonVariable.s_TempFilePath + "tips.xml";
            InitializeComponent();
        }
        /// <summary>
        /// 初始化加载
        /// </summary>
        public void Init()
        {
            try
            {
                // If the file is missing, the panel keeps whatever checkboxes it already had.
                if (System.IO.File.Exists(address))
                {
                    XmlDocument xml = new XmlDocument();
                    xml.Load(address);
                    XmlNode rootNode = xml.SelectSingleNode("CWInfos");
                    // Each child of CWInfos becomes one checkbox: its second child's text is the
                    // label and its third child's text is the tag.
                    XmlNodeList list = rootNode.ChildNodes;
                    int i = 0;
                    Style myStyle = (Style)FindResource("MainCheckbox");
                    // Invoke (not BeginInvoke) finishes the clear before any of the queued
                    // additions below run.
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        CheckWrap.Children.Clear();
                    }));
                    foreach (XmlNode item in list)
                    {
                        // Copies the counter so each queued delegate keeps its own index; i has
                        // usually moved on by the time a delegate runs.
                        int j = i;
                        Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            CheckBox cbx = new CheckBox();
                            cbx.Name = "check_" + j.ToString();
                            cbx.Content = item.ChildNodes[1].InnerText;
                            cbx.Tag = item.ChildNodes[2].InnerText;
                            cbx.Style = myStyle;
                            cbx.FontFamily = new FontFamily(FindResource("PingF_PRO_Regular").ToString());
                            cbx.Margin = new Thickness(40, 0, 0, 0);
                            cbx.Click += new RoutedEventHandler(Check_Click);
                            CheckWrap.Children.Add(cbx);
                        }), new object[] { });
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        //提示类别的选择
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox chk = sender as CheckBox;
                // At most one box stays checked. Clicking the checked box unchecks it, yet its tag
                // is still reported.
                foreach (CheckBox cbx in CheckWrap.Children)
                {
                    if (cbx != chk)
                    {
                        cbx.IsChecked = false;
                    }
                }
                OnlineType?.Invoke(chk.Tag.ToString());
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
    }
}
