/*
 * Shows a single-choice list of check boxes built from an XML file in the temp folder, and passes
 * the chosen entry's tag to whoever set NumberTeachingType. Init has to be called to fill the
 * list. It clears the panel synchronously on the UI thread, then queues one check box per entry,
 * and Check_Click keeps only the clicked box checked.
 */
using DrawView_UIResource;
using System;
using DrawView_CommonLib;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// NumberTeaching.xaml 的交互逻辑
    /// </summary>
    public partial class NumberTeaching : UserControl
    {
        string address;
        public Action<string> NumberTeachingType;
        public NumberTeaching()
        {
            InitializeComponent();
            // The file name is appended straight onto s_TempFilePath, so that path has to end with
            // a separator.
            address = CommonVariable.s_TempFilePath + @"numberXml.xml";
        }

        public void Init()
        {
            try
            {
                // When the file is missing, the existing check boxes are left as they are.
                if (System.IO.File.Exists(address))
                {
                    System.Xml.XmlDocument Xdoc = new System.Xml.XmlDocument();
                    Xdoc.Load(address);
                    // A missing documentls root leaves xn null, so the next line throws and the
                    // error is only logged.
                    System.Xml.XmlNode xn = Xdoc.SelectSingleNode("documentls");
                    System.Xml.XmlNodeList xlst = xn.ChildNodes;
                    int i = 0;
                    var myStyle = this.FindResource("sideBarCheckBox") as Style;
                    Application.Current.Dispatcher.Invoke(
                        new Action(
                        () =>
                        {
                            CheckWrap.Children.Clear();
                        }));
                    foreach (System.Xml.XmlNode item in xlst)
                    {
                        i++;
                        Application.Current.Dispatcher.BeginInvoke(
                            new Action(
                            () =>
                            {
                                CheckBox This_Check = new CheckBox();
                                This_Check.Name = "This_Check" + i;
                                // These reads go by position: each entry needs at least three
                                // children, with the second giving the label and the third giving
                                // the tag passed on when the box is clicked.
                                This_Check.Content = item.ChildNodes[1].InnerText;
                                This_Check.Tag = item.ChildNodes[2].InnerText;
                                This_Check.Style =myStyle;
                                This_Check.FontFamily = new System.Windows.Media.FontFamily(this.FindResource("TextFont").ToString());
                                This_Check.Margin = new System.Windows.Thickness(40, 0, 0, 0);
                                This_Check.Click += this.Check_Click;
                                CheckWrap.Children.Add(This_Check);
                            }));
                    }
                }

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        private void Check_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox controlchk = sender as CheckBox;
                foreach (CheckBox item in this.CheckWrap.Children)
                {
                    // Unchecking every other box turns the panel into a single-selection list.
                    if (item != controlchk)
                    {
                        item.IsChecked = false;
                    }
                }
                // The tag is passed on as the string read from the XML, and nothing happens when
                // no handler has been set.
                NumberTeachingType?.Invoke(controlchk.Tag.ToString());
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
    }
}
