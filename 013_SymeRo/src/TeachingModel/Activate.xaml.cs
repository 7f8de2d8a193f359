/*
 * Runs the product-activation dialog. It reads a code from tbCode, strips its dashes and posts it
 * as JSON, together with CommonVariable.s_MacID, to a server. It then branches on the integer
 * result the server returns. On result 1 it writes the machine ID and key to an XML file, sets
 * CommonVariable.s_IsActivate, hides itself and opens ActiveFinished modally. Other handled
 * results show a message in lblFailed and re-enable the controls that were locked when the request
 * started. activeNavigate is the window this dialog returns to on Previous and closes along with
 * itself on Close.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.LoginWin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Activate.xaml 的交互逻辑
    /// </summary>
    public partial class Activate : Window
    {
        /// <summary>
        /// Set by the caller. While it is null, Previous does nothing, and Close and the close
        /// image shut only this window.
        /// </summary>
        public ActiveNavigate activeNavigate = null;
        public bool shouldBoostDrawView = false;

        public Activate()
        {
            InitializeComponent();
            lblProduct.Content = FindResource("DrawView3.0Product") + ":";
        }

        #region ----------clear----------
        /// <summary>
        /// 清除所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            tbCode.Text = "";
            // If focus was elsewhere, moving it to tbCode also hides lblFailed through
            // tbCode_IsKeyboardFocusedChanged.
            tbCode.Focus();
            e.Handled = true;
        }
        #endregion

        #region ----------last page's button----------
        /// <summary>
        /// 返回到激活页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.activeNavigate != null)
            {
                // This dialog closes before activeNavigate is shown, and ShowDialog blocks here
                // until that window closes.
                this.Close();
                e.Handled = true;
                this.activeNavigate.ShowDialog();
            }
        }
        #endregion

        #region ----------close button----------
        /// <summary>
        /// 关闭到激活页面(通过触发聚合窗口的关闭事件)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.activeNavigate != null)
            {
                // The navigation window is closed first so that both windows go away together.
                activeNavigate.Close();
            }
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region ----------next button----------
        /// <summary>
        /// 下一步按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Input made only of whitespace counts as empty, so the warning shows and no request
            // is sent.
            if (string.IsNullOrEmpty(tbCode.Text.Trim()))
            {
                e.Handled = true;
                lblFailed.Text = FindResource("ActivateInputAlert").ToString();
                lblFailed.Visibility = Visibility.Visible;
                return;
            }
            else if (!(NetCore.IsConnectedInternet()))
            {
                lblFailed.Text = FindResource("NoConnect").ToString();
                lblFailed.Visibility = Visibility.Visible;
                return;
            }

            // These controls stay locked while the blocking request runs. Only the -1, 2, -2 and
            // -3 branches below unlock them again.
            this.btnPrevious.IsEnabled = false;
            this.btnNext.IsEnabled = false;
            this.btnClose.IsEnabled = false;
            this.imgClose.IsEnabled = false;

            // For example, "1234-5678" becomes "12345678".
            string productNumber = tbCode.Text.Trim().Replace("-", "");
            string hardId        = CommonVariable.s_MacID;
            string result        = "";
            string url           = @"http://soft.example/Iboard/ding/ibTestSoft_LD.asp";

            //提交参数到服务器端验证
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            // productNumber is placed without quotes, so "12345678" gives
            // {"productNumber":12345678,"macID":"…","type":102}.
            string json = "{\"productNumber\":" + productNumber + ",\"macID\":\"" + hardId + "\",\"type\":102}";
            try
            {
                // The body must be written and the request stream closed before GetResponse sends
                // the request.
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Close();
                }

                //获取返回结果
                HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                var encoding = httpResponse.ContentEncoding;
                // An empty or missing ContentEncoding falls back to UTF-8 for decoding the reply.
                if (encoding == null || encoding.Length < 1)
                {
                    encoding = "UTF-8";
                }
                StreamReader reader     = new StreamReader(httpResponse.GetResponseStream(), Encoding.GetEncoding(encoding));
                string retString        = reader.ReadToEnd();
                JObject o               = (JObject)JsonConvert.DeserializeObject(retString);
                // The reply must carry a boolean "status". A "result" is read only when status is
                // true, and false turns into "0".
                bool isSuccess          = bool.Parse(o["status"].ToString());
                if (isSuccess)
                    result = o["result"].ToString();
                else
                    result = "0";
            }
            catch (Exception)
            {
                // Any failure in sending, reading or parsing also gives "0", which none of the
                // branches below handles.
                result = "0";
            }
            // Result 1 activates. Results -1, 2 and -2 show ProductNumberInvalided, and -3 shows
            // ChangeProductNumber.
            int ret = int.Parse(result);
            if (ret == 1)//匹配成功
            {
                try
                {
                    //应用文件生成
                    XDocument document = new XDocument(
                        new XElement("ProductConfig",
                            new XElement("MachineID", hardId),
                            new XElement("ProductKey", productNumber)
                        )
                    );
                    // The file lands in the user's Documents folder, at
                    // DrawView\DrawViewData\SerialNumber.xml.
                    string strPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).Trim() + @"\DrawView\DrawViewData\";
                    if (!Directory.Exists(strPath))
                    {
                        Directory.CreateDirectory(strPath);
                    }
                    // Save replaces any SerialNumber.xml already at that path.
                    document.Save(strPath + "SerialNumber.xml");
                    e.Handled = true;

                    ActiveFinished af     = new ActiveFinished();
                    // ActiveFinished gets this window so it can refer back to it. Hide keeps the
                    // window alive rather than closing it.
                    af.activate           = this;
                    // The flag is set only after the file is saved. If saving throws, the catch
                    // skips this step and the dialog stays open.
                    CommonVariable.s_IsActivate = true;
                    this.Hide();
                    af.ShowDialog();
                }
                catch
                {
                }
            }
            else if (ret == -1)//序号不存在
            {
                lblFailed.Text = FindResource("ProductNumberInvalided").ToString();
                lblFailed.Visibility = Visibility.Visible;
                this.btnPrevious.IsEnabled = true;
                this.btnNext.IsEnabled = true;
                this.btnClose.IsEnabled = true;
                this.imgClose.IsEnabled = true;
                e.Handled = true;
            }
            else if (ret == 2)//序号已经应用
            {
                lblFailed.Text = FindResource("ProductNumberInvalided").ToString();
                lblFailed.Visibility = Visibility.Visible;
                this.btnPrevious.IsEnabled = true;
                this.btnNext.IsEnabled = true;
                this.btnClose.IsEnabled = true;
                this.imgClose.IsEnabled = true;
                e.Handled = true;
            }
            else if(ret == -2)
            {
                lblFailed.Text = FindResource("ProductNumberInvalided").ToString();
                lblFailed.Visibility = Visibility.Visible;
                this.btnPrevious.IsEnabled = true;
                this.btnNext.IsEnabled = true;
                this.btnClose.IsEnabled = true;
                this.imgClose.IsEnabled = true;
                e.Handled = true;
            }
            else if (ret == -3)//由hardID换取认证码
            {
                lblFailed.Text = FindResource("ChangeProductNumber").ToString();
                lblFailed.Visibility = Visibility.Visible;
                this.btnPrevious.IsEnabled = true;
                this.btnNext.IsEnabled = true;
                this.btnClose.IsEnabled = true;
                this.imgClose.IsEnabled = true;
                e.Handled = true;
            }
        }
        #endregion

        #region ----------拖动、关闭按钮----------
        /// <summary>
        /// Dragging with the left button anywhere that raises this event moves the window.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();
                e.Handled = true;
            }
        }

        private void tbCode_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Fires when tbCode gains or loses keyboard focus, so either change clears a shown
            // error.
            if (lblFailed.Visibility == Visibility.Visible)
            {
                lblFailed.Visibility = Visibility.Hidden;
            }
        }

        private void imgClose_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Behaves the same as btnClose_Click.
            if (this.activeNavigate != null)
            {
                activeNavigate.Close();
            }
            this.Close();
        }
        #endregion

    }
}
