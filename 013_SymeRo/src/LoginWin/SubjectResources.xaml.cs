/*
 * Builds a row of single-choice check boxes from TeachingResource.xml in the temp folder and
 * reports the chosen entry's tag. Init clears the wrap panel synchronously on the dispatcher, then
 * queues one check box for each entry whose label contains any of three marker strings, and skips
 * the rest. Check_Click unchecks the other boxes and passes the clicked box's Tag to MaterialType.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml;
using DrawView_CommonLib;
using System.Windows.Markup;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using DrawView_UIResource;
using DrawView_UIResource.CustomCtrl;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
namespace SymeRo.LoginWin
{
    /// <summary>
    /// SubjectResources.xaml 的交互逻辑
    /// </summary>
    public partial class SubjectResources : UserControl
    {

        /// <summary>
        /// Receives the Tag of the clicked box, which comes from the entry's third child node. It
        /// is invoked on every click, whether the box ends up checked or not.
        /// </summary>
        public Action<string> MaterialType;
        private string address;
        public SubjectResources()
        {
            // Path fixed once at construction and reused by every Init call.
            address = DrawView_CommonLib.CommonVariable.s_TempFilePath + @"\\TeachingResource.xml";
            InitializeComponent();
        }
        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Init()
        {
            try
            {
                // A missing file leaves the existing boxes in place.
                if (File.Exists(address))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(address);
                    XmlNode root = doc.SelectSingleNode("//viewNodes");
                    XmlNodeList nodelist = root.ChildNodes;
                    int i = 0;
                    Style myStyle = (Style)this.FindResource("ToggleButtonplOther");
                    // Invoke blocks until the panel is empty, so the clear finishes before any of
                    // the BeginInvoke additions below are queued.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                       CheckWrap.Children.Clear();
                    }));
                    foreach (XmlNode item in nodelist)
                    {
                        i++;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Only entries whose second child contains one of the three marker
                            // substrings get a box; for example, three matching entries out of
                            // five give three boxes. The label comes from the second child and the
                            // Tag from the third.
                            if (item.ChildNodes[1].InnerText.Contains("交互") || item.ChildNodes[1].InnerText.Contains("全部") || item.ChildNodes[1].InnerText.Contains("我的资源"))
                            {
                                CheckBox ck = new CheckBox();
                                ck.Name = "RadioButton"+i;
                                ck.Content = item.ChildNodes[1].InnerText;
                                ck.Tag = item.ChildNodes[2].InnerText;
                                ck.Style = myStyle;
                                ck.FontFamily = new System.Windows.Media.FontFamily(this.FindResource("cm").ToString());
                                ck.Margin = new Thickness(40, 0, 0, 0);
                                ck.Click += Check_Click;
                                CheckWrap.Children.Add(ck);
                            }
                        }));
                    }
                }
            }
            catch (Exception e)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(e.Message);
            }
        }

        private void Check_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox ch = sender as CheckBox;
                // Makes the group single-choice, relying on CheckWrap holding only the check boxes
                // Init adds.
                foreach (CheckBox c in CheckWrap.Children)
                {
                    if (c != ch)
                    {
                        c.IsChecked = false;
                    }
                }
                if (MaterialType != null)
                {
                    MaterialType(ch.Tag.ToString());
                }
            }
            catch (Exception error)
            {
                DrawViewLog.WriteLog(error.Message);
            }
        }
    }
}
