/*
 * Reacts to tab selection in the teaching-resources panel: the "Collect" tag does nothing, and
 * three other tags reset the panel height to 660. "OnlineTab" and "DisciplineTab" first require a
 * logged-in user whose ID, minus its first character, passes the phone check. They then end any
 * running EducTrans processes and start EducTrans.exe from the application folder with a library
 * number and that ID. On success or on a failed check, the resource popup is closed afterwards.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics;
using DrawView_CommonLib;
using Newtonsoft.Json;
using System.Windows.Ink;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Event data that carries a single search string.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        public string SearchText { get; set; }
    }

    /// <summary>
    /// TeachingResources.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingResources : UserControl
    {
        /// <summary>
        /// User ID with its first character dropped, or empty when no ID is set.
        /// </summary>
        private string phoneID = "";

        public TeachingResources()
        {
            InitializeComponent();
            this.Height = 660;

            if (!string.IsNullOrEmpty(DrawView.GetInstance().m_UserID))
            {
                // Substring(1) removes the first character, so a 12-character ID becomes an
                // 11-character one.
                phoneID = DrawView.GetInstance().m_UserID.Substring(1);
            }
          
        }

     

        private void TabItemStyle_Selected(object sender, RoutedEventArgs e)
        {
            var tabitem = sender as DrawView_UIResource.TabItemStyle;
            // The tag is compared as text, and a tag matching none of the branches leaves the
            // selection with no effect.
            string itemtag = tabitem.Tag.ToString();
            if (itemtag == "Collect")
            {
                return;
            }
            else if (itemtag == "SystemTab" || itemtag == "zujuan" || itemtag == "zkzjzy")
            {
                MenuToolCommand.GetInstance().teachingResources.Height = 660;
                return;
            }
            else if (itemtag == "OnlineTab" || itemtag == "DisciplineTab")
            {
                // Without a login, a timed message keyed "teach1" is shown and the popup closes
                // before anything is launched.
                if (!DrawView.GetInstance().m_Islogin)
                {
                    MessageBoxEx.TimeShow(DrawView_UIResource.KeyResources.GetKeyValue("teach1"));
                    MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
                    return;
                }
                // The ID is read again at selection time, so a login after construction is picked
                // up here.
                phoneID = string.IsNullOrEmpty(DrawView.GetInstance().m_UserID) ? "" : DrawView.GetInstance().m_UserID.Substring(1);
                if (!LoginWin.RegexHelper.IsPhone(phoneID))
                {
                    MessageBoxEx.TimeShow(DrawView_UIResource.KeyResources.GetKeyValue("teach2"));
                    MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
                    return;
                }
                // The number tells the launched program which library to open: 1 for OnlineTab and
                // 2 for DisciplineTab.
                int num = 0;
                if (tabitem.Tag.ToString() == "OnlineTab")
                {
                    // 线上课堂库
                    num = 1;
                }
                else if (tabitem.Tag.ToString() == "DisciplineTab")
                {
                    // 教学学科库
                    num = 2;
                }
                string strFolder = "EducTrans";
                //启动程序
                //先杀死已经打开的服务
                Process[] localProArr = Process.GetProcessesByName(strFolder);
                // Running instances are killed first so that a fresh one starts with the new
                // arguments.
                if (localProArr.Length != 0)
                {
                    foreach (Process localPro in localProArr)
                    {
                        localPro.Kill();
                    }
                    // The argument joins the number and ID with "*", for example "2*" followed by
                    // phoneID for DisciplineTab.
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"EducTrans\EducTrans.exe", num.ToString() + "*" + phoneID);
                }
                else
                {
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + @"EducTrans\EducTrans.exe", num.ToString() + "*" + phoneID);
                }
                MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
            }
        }
    }
}
