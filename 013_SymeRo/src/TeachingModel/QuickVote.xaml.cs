/*
 * Asks the vote service to create a vote from one of three template names, then replaces this
 * picker window with a QRCode window that shows a 200 by 200 code for the new vote's link. Each
 * button passes its template name to createQRCode. That method posts JSON, reads the reply into a
 * Vote and, on success, builds the link, closes this window and opens the QR window. The shared
 * QuickVoteHelper list tracks the open vote windows by slot, and each window shown here clears its
 * own slot when it closes.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// QuickVote.xaml 的交互逻辑
    /// </summary>
    public partial class QuickVote : Window
    {
        static string createVoteUrl = "https://vote.example/api/vote/create";
        public static string aquireResultUrl = "https://vote.example/api/vote/result";
        public static string QRCodeURL = "https://vote.example/vote?id=";
        /// <summary>
        /// These are static so the QR window and its link outlive this picker, which is closed
        /// right after they are set.
        /// </summary>
        public static QRCode tmpQrCode;
        public static string tmpURL;
        public QuickVote()
        {
            InitializeComponent();

        }

        private void createQRCode(string template)
        {
            try
            {
                if (!LoginWin.NetCore.IsConnectedInternet())
                {
                    Close();
                    // Clearing slot 0 drops the registry's reference to the picker that was just
                    // closed.
                    QuickVoteHelper.quickVoteWindows[0] = null;
                    MessageBox.Show(this.FindResource("ServerNotResponding").ToString());
                    return;
                }
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(createVoteUrl);
                req.Method = "POST";
                req.ContentType = "application/json";
                string p = "{\"template\":\"" + template + "\",\"free\":true}";
                
                string result = "";
                using (StreamWriter streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    streamWriter.Write(p);
                    streamWriter.Close();

                }

                var response = (HttpWebResponse)req.GetResponse();
                var encoding = response.ContentEncoding;
                // Falls back to UTF-8 when the response names no content encoding.
                if (encoding == null || encoding.Length < 1)
                    encoding = "UTF-8";
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding));
                result = reader.ReadToEnd();
                Vote Entity = JsonConvert.DeserializeObject<Vote>(result);
                // When IsSucceed is false nothing happens and the picker stays open; any
                // exception, including a failed request, is only logged.
                if (Entity.IsSucceed)
                {
                    string tmpURL1 = QRCodeURL + Entity.Entity;
                    // For any language other than zh-CN the link gets "&lang=en" appended, so an
                    // Entity of "abc" yields QRCodeURL + "abc&lang=en".
                    if (CommonVariable.s_languageId != "zh-CN")
                    {
                        tmpURL1 = QRCodeURL + Entity.Entity + "&lang=en";
                    
                    }
                    tmpURL = tmpURL1;
                    System.Windows.Media.ImageSource imageSource = MenuToolCommand.GetInstance().createQRCode(tmpURL1, 200, 200);
                    Close();
                    QuickVoteHelper.quickVoteWindows[0] = null;
                    //新建窗口显示
                    QRCode qrcode = new QRCode();
                    // Centres the QR window vertically and puts its left edge 601 pixels in from
                    // the right bound; with a bound height of 1080 and a window height of 400, Top
                    // is 340.
                    qrcode.Top = (CommonVariable.s_boundHeight - qrcode.Height) / 2;
                    qrcode.Left = CommonVariable.s_boundWidth - 601;
                    QuickVoteHelper.quickVoteWindows[1] = qrcode;
                    qrcode.imageQRCode.Source = imageSource;
                    tmpQrCode = qrcode;
                    qrcode.Show();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
           
        }
        private void btnSingleChoice_Click(object sender, RoutedEventArgs e)
        {
            createQRCode("lightTemplate");
        }

        private void btnMultiChoice_Click(object sender, RoutedEventArgs e)
        {
            createQRCode("quickTemplate");
        }

        private void btnVote_Click(object sender, RoutedEventArgs e)
        {
            createQRCode("voteTemplate");
        }

        private void imageClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
            QuickVoteHelper.quickVoteWindows[0] = null;
        }
   
    }
    class QuickVoteHelper
    {
        public static List<object> quickVoteWindows =new List<object> { null, null, null, null };
    }
}
