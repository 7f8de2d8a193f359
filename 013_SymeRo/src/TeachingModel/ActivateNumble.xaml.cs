/*
 * Runs a WPF window that sends a typed activation code to an activation endpoint and shows one of
 * several result panels. While the user types, the code is regrouped into five dash-separated
 * blocks of four characters. A mouse or touch press on the text box shows the "Btn_cancel" button
 * in its template, which opens the on-screen keyboard, and leaving the box closes the keyboard. A
 * result of 1 writes the machine ID and code into Config.xml. Results 2 and -1 show the exists or
 * failed panel, and any other number shows a timed error message.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace SymeRo.TeachingModel
{
	public partial class ActivateNumble : Window
    {
        public ActivateNumble()
        {
            this.InitializeComponent();
        }

        private void txtNumber_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid Btns = LoginWin.ChildObject.GetChildObject<Grid>(this.txtNumber, "Gd_TxtBtns");
            foreach (object O in Btns.Children)
            {
                if (O is Button)
                {
                    Button Btn = O as Button;
                    if (Btn.Name == "Btn_cancel")
                    {
                        Btn.Visibility = Visibility.Visible;
                        Btn.Click += new RoutedEventHandler(this.Btn_Click);
                    }
                }
            }
        }

        private void txtNumber_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid Btns = LoginWin.ChildObject.GetChildObject<Grid>(this.txtNumber, "Gd_TxtBtns");
            foreach (object O in Btns.Children)
            {
                if (O is Button)
                {
                    Button Btn = O as Button;
                    if (Btn.Name == "Btn_cancel")
                    {
                        Btn.Visibility = Visibility.Visible;
                        Btn.Click += new RoutedEventHandler(this.Btn_Click);
                    }
                }
            }
        }

        private void txtNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            CommonMethod.CloseKeyboard();
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            CommonMethod.OpenKeyboard();
            e.Handled = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                base.DragMove();
            }
        }

        private void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace-only input returns before any panel changes or any request is
            // sent.
            if (string.IsNullOrEmpty(this.txtNumber.Text.Trim()))
            {
                return;
            }
            // The button stays disabled for the request and is re-enabled in every branch except
            // success, so an accepted code cannot be sent twice.
            this.btnActivate.IsEnabled = false;
            this.Activate_Succeed.Visibility = Visibility.Collapsed;
            this.Activate_Exist.Visibility = Visibility.Collapsed;
            this.Activate_Failed.Visibility = Visibility.Collapsed;
            // Dashes added by txtNumber_TextChanged are removed, so "ABCD-1234-EFGH-5678-IJKL" is
            // sent as "ABCD1234EFGH5678IJKL".
            string Key = this.txtNumber.Text.Trim().Replace("-", "");
            string MacID = CommonVariable.s_MacID;
            string Result = string.Empty;
            string url = "http://activation.example/jssl/api/activationCodeValidate";
            HttpWebRequest httprequest = WebRequest.Create(url) as HttpWebRequest;
            httprequest.Method = "POST";
            httprequest.ContentType = "application/x-www-form-urlencoded";
            // The form body carries the code, the machine ID and a fixed machineType of 2.
            string param = "actCode=" + Key + "&MacID=" + MacID + "&machineType=2";
            try
            {
                using (StreamWriter stream = new StreamWriter(httprequest.GetRequestStream()))
                {
                    stream.Write(param);
                    stream.Close();
                }
                HttpWebResponse response = httprequest.GetResponse() as HttpWebResponse;
                // The response's Content-Encoding header is used as the text encoding name, and
                // UTF-8 is used when the header is missing or empty.
                string contentType = response.ContentEncoding;
                if (contentType == null || contentType.Length < 1)
                {
                    contentType = "UTF-8";
                }
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(contentType));
                string retstring = sr.ReadToEnd();
                JObject obj = JsonConvert.DeserializeObject(retstring) as JObject;
                // An isSuccess of false gives the same -1 as a network or parsing failure.
                bool ret = bool.Parse(((object)obj["isSuccess"]).ToString());
                if (ret)
                {
                    Result = ((object)obj["result"]).ToString();
                }
                else
                {
                    Result = "-1";
                }
            }
            catch (Exception)
            {
                // Any exception from the request, the response or the JSON parsing ends up here as
                // -1, which shows the failed panel.
                Result = "-1";
            }
            // Codes handled: 1 activated, 2 already exists, -1 failed, and any other number goes
            // to the generic error message.
            int activateCode = int.Parse(Result);
            if (activateCode == 1)
            {
                // The root element's first child receives the machine ID and its next sibling
                // receives the bare code, so Config.xml must keep that element order.
                XmlDocument xd = new XmlDocument();
                xd.Load(CommonVariable.S_MyDocumentFilePath + "\\Config.xml");
                XmlNode xmlNode = xd.DocumentElement;
                xmlNode = xmlNode.FirstChild;
                xmlNode.InnerText = MacID;
                xmlNode = xmlNode.NextSibling;
                xmlNode.InnerText = Key;
                xd.Save(CommonVariable.S_MyDocumentFilePath + "\\Config.xml");
                this.Activate_Succeed.Visibility = Visibility.Visible;
            }
            else if (activateCode == 2)
            {
                this.Activate_Exist.Visibility = Visibility.Visible;
                this.btnActivate.IsEnabled = true;
            }
            else if (activateCode == -1)
            {
                this.Activate_Failed.Visibility = Visibility.Visible;
                this.btnActivate.IsEnabled = true;
            }
            else
            {
                // BeginInvoke queues the message, so it appears after this handler has returned.
                Application.Current.Dispatcher.BeginInvoke(new Action(this.ShowActivateErrorMessage), new object[0]);
                this.btnActivate.IsEnabled = true;
            }
        }

        private void txtNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The regex only matches once 20 word characters are present, so
            // "ABCD1234EFGH5678IJKL" becomes "ABCD-1234-EFGH-5678-IJKL", while a partial entry
            // like "ABCD-12" collapses to "ABCD12". Assigning Text runs this handler again, and
            // that pass gives back the same string.
            string ctm = this.txtNumber.Text.Trim().Replace("-", "");
            ctm = new Regex("(\\w{4})(\\w{4})(\\w{4})(\\w{4})(\\w{4})").Replace(ctm, "$1-$2-$3-$4-$5").Trim(new char[]
            {
                '-'
            });
            this.txtNumber.Text = ctm;
            // Replacing Text moves the caret, so it is put back at the end to let typing continue.
            this.txtNumber.SelectionStart = this.txtNumber.Text.Length;
        }

        private void ShowActivateErrorMessage()
        {
            MessageBoxEx.TimeShow(base.FindResource("Actiavte_0x0004").ToString());
        }
    }
}
