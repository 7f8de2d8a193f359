/*
 * Drives the login window's account flows: password or SMS login, phone registration followed by
 * setting a password, entry without logging in, switching between panels, and restoring the window
 * after a user error. Each flow reads input controls, builds a flat name/value string array, sends
 * it through CommonHttpWebRequest.InvokeWebGetPost, and then either shows an error page (null
 * result), fills a panel's error text from the status-code map returned by InterfaceCode, or moves
 * on to the next panel or window. Session state is shared through the DrawView singleton flags and
 * the static CommonHttpWebRequest.Succes. registerBtn_Click must succeed before BtnSetPwd_Click,
 * because it stores the Phone value that the password request sends.
 */
using SymeRo.TeachingModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.IO;
using System.Threading;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DrawView_CommonLib;


namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 的交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        #region 登陆按钮
        /// <summary>
        /// 登录按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Every step runs inside this try, so any exception from a lookup, cast or request is
            // only logged and the click ends with no message shown.
            try
            {
                // InitLogin runs before any input check, so every attempt starts from whatever
                // state it sets.
                InitLogin();
                // This placeholder instance is always replaced by the request result in both
                // branches below.
                JsonData data = new JsonData();
                string[] dicPara = null;
                // The selected tab chooses the method: password login when the SMS tab is not
                // selected, phone plus SMS code when it is.
                if (!TabSMS.IsSelected)
                {
                    // An empty password stops here, before any request is sent, and the password
                    // box's inner border is recoloured to mark it.
                    if (string.IsNullOrEmpty(LoginImportPwd.Password))
                    {
                        TextMistake.Visibility = Visibility.Visible;
                        TextMistake.Text = Application.Current.FindResource(nameof(DrawView_GeneralLanguageItem.PasswordNotEmpty)).ToString();
                        // Tbor is a Border looked up by name inside the password box's visual
                        // tree, so the template must contain an element with that name.
                        var Tbor = ChildObject.GetChildObject<Border>(LoginImportPwd, "Tbor");
                        Tbor.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF005495"));
                        return;
                    }
                    // Tbone is the TextBlock inside the account box that shows the region prefix;
                    // its text is sent in front of the account name.
                    var Tbone = ChildObject.GetChildObject<TextBlock>(LoginImportId, "Tbone");
                    // Removing "・" means a prefix shown as "国际・" compares equal to "国际" on the
                    // next line.
                    string nameOne = Tbone.Text.Replace("・", "");
                    // The "国际" prefix sends the bare account name and turns cloud resources on;
                    // any other prefix is kept and turns them off.
                    if (nameOne == "国际")
                    {
                        nameOne = "";
                        DrawView.GetInstance().IsShowCloudResource = true;
                    }
                    else
                    {
                        DrawView.GetInstance().IsShowCloudResource = false;
                    }
                    // For example, a prefix text "86" and account "12345" give "8612345"; with
                    // "国际" the name is just "12345".
                    string name = nameOne + LoginImportId.Text;
                    // The parameter array is flat: names sit at even positions and their values at
                    // the following odd positions.
                    dicPara = new string[] { "Signin", name, "password", LoginImportPwd.Password };
                    // A null result means the request itself failed, so an error page is shown and
                    // the method returns without touching the error labels.
                    data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login, EnumApiType.PartnerCenter, dicPara);
                    if (data == null)
                    {
                        // Dispatcher.Invoke runs the delegate on the UI thread and waits for it to
                        // finish before the return below.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            ErrorPagecs eg = new ErrorPagecs();
                            Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                        });
                        return;
                    }
                }
                else
                {
                    // The SMS branch takes its prefix from the phone box, not from the account
                    // box.
                    var Tbone = ChildObject.GetChildObject<TextBlock>(importphone, "Tbone");
                    // The phone number is validated together with its prefix text; a failure marks
                    // the phone box with the red style and stops.
                    if (!RegexHelper.IsPhone(Tbone.Text, importphone.Text))
                    {
                        errorPhone.Visibility = Visibility.Visible;
                        errorPhone.Text = Application.Current.FindResource(nameof(DrawView_GeneralLanguageItem.ErrorPhones)).ToString();
                        Style style = (Style)this.FindResource("RedTextBoxStyle");
                        importphone.Style = style;
                        return;
                    }
                    else if (string.IsNullOrEmpty(importVerification.Text) || string.IsNullOrEmpty(Text.Text))
                    {
                        // This branch is reached when either the code box (importVerification) or
                        // the SMS code box (Text) is empty; only importVerification is restyled
                        // red.
                        Style style = (Style)this.FindResource("RedTextBoxStyle");
                        importVerification.Style = style;
                        errorVC.Visibility = Visibility.Visible;
                        // SMSVC is the SMS tab's message line; it is made visible here and reused
                        // below for server error text.
                        SMSVC.Visibility = Visibility.Visible;
                        var textBorder = ChildObject.GetChildObject<Border>(Text, "Tbor");
                        // The SMS code box's inner border is made transparent here, unlike the
                        // password branch, which colours its border.
                        textBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("Transparent"));
                        return;
                    }
                    string nameOne = Tbone.Text.Replace("・", "");
                    if (nameOne == "国际")
                    {
                        nameOne = "";
                        DrawView.GetInstance().IsShowCloudResource = true;
                    }
                    else
                    {
                        DrawView.GetInstance().IsShowCloudResource = false;
                    }
                    string name = nameOne + importphone.Text;
                    // SMS login calls the same Login endpoint as password login but sends the
                    // phone, the SMS code and the Guid value as grant_type.
                    dicPara = new string[] { "registerOrNot", name, "smsKey", Text.Text, "grant_type", Guid };
                    data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login, EnumApiType.PartnerCenter, dicPara);
                    if (data == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            ErrorPagecs eg = new ErrorPagecs();
                            Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                        });
                        return;
                    }
                }
                // On success the returned data string is kept in the static Succes for later
                // requests before the success handling runs.
                if (data.IsSucceed)
                {
                    CommonHttpWebRequest.Succes = data.data;
                    LoginSucceeed();
                }
                else
                {
                    #region MyRegion 检查登陆输入的用户是否存在

                    // The fallback GET formats staticLoginurl with the escaped account name and
                    // password, taken from the password boxes whichever tab is selected.
                    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(string.Format(DrawView_GeneralLanguageItem.staticLoginurl, Uri.EscapeDataString(LoginImportId.Text), Uri.EscapeDataString(LoginImportPwd.Password)));

                    // The timeout is 2000 ms; a timeout or an error status makes GetResponse
                    // throw, and the outer catch then skips all the message handling below.
                    request.Timeout = 2000;
                    request.Method = "GET";
                    HttpWebResponse hr = (HttpWebResponse)request.GetResponse();
                    StreamReader sr = new StreamReader(hr.GetResponseStream(), Encoding.GetEncoding("UTF-8"));
                    string str = sr.ReadToEnd();
                    // The entities &#39;, &lt; and &gt; are deleted outright, not decoded, before
                    // the body is parsed.
                    str = str.Replace("&#39;", "").Replace("&lt;", "").Replace("&gt;", "");
                    // The cast requires the body to be a JSON object; an array or non-JSON text
                    // throws and ends in the catch.
                    JObject job = (JObject)JsonConvert.DeserializeObject(str);

                    // A missing errcode gives null, and ToString on it throws; only the exact text
                    // "0" leads to the second Login request.
                    if (job["errcode"].ToString() == "0")
                    {
                        // The second attempt logs in with a fixed account name and password
                        // instead of the user's input.
                        dicPara = new string[] { "Signin", "静态日志", "password", "YOUR_STATIC_PASSWORD" };
                        data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login, EnumApiType.PartnerCenter, dicPara);
                        if (data == null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ErrorPagecs eg = new ErrorPagecs();
                                Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                            });
                            return;
                        }
                        // A successful second attempt is handled like a normal success; the method
                        // does not return here, so the message blocks below still run afterwards.
                        if (data.IsSucceed)
                        {
                            CommonHttpWebRequest.Succes = data.data;
                            LoginSucceeed();
                        }
                    }
                    #endregion
                    // Error text goes to TextMistake on the password tab and to SMSVC on the SMS
                    // tab, chosen by the same tab check as the request.
                    if (!TabSMS.IsSelected)
                    {
                        TextMistake.Visibility = Visibility.Visible;
                        // Being offline takes priority over any server status code.
                        if (!NetCore.IsConnectedInternet())
                        {
                            TextMistake.Text = this.FindResource(nameof(DrawView_GeneralLanguageItem.LoginMessage001)).ToString();
                        }
                        else
                        {
                            // InterfaceCode returns a map from status code to resource key. An
                            // empty StatusCode shows "errorBackLogin" on the first pass; otherwise
                            // the first matching key's resource is shown. No match, or an empty
                            // map, leaves the text as it was.
                            Dictionary<string, string> dicInterface;
                            dicInterface = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Login);
                            if (dicInterface.Count > 0)
                            {
                                foreach (KeyValuePair<string, string> kp in dicInterface)
                                {
                                    if (string.IsNullOrEmpty(data.StatusCode))
                                    {
                                        TextMistake.Text = this.FindResource("errorBackLogin").ToString();
                                        break;
                                    }
                                    else
                                    {
                                        if (data.StatusCode == kp.Key)
                                        {
                                            TextMistake.Text = this.FindResource(kp.Value).ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!NetCore.IsConnectedInternet())
                        {
                            // Offline on the SMS tab sets the text but does not change SMSVC's
                            // visibility.
                            SMSVC.Text = this.FindResource(nameof(DrawView_GeneralLanguageItem.LoginMessage001)).ToString();
                        }
                        else
                        {
                            SMSVC.Visibility = Visibility.Visible;
                            Dictionary<string, string> dicInterface;
                            dicInterface = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Login);
                            if (dicInterface.Count > 0)
                            {
                                foreach (KeyValuePair<string, string> kp in dicInterface)
                                {
                                    if (string.IsNullOrEmpty(data.StatusCode))
                                    {
                                        SMSVC.Text = this.FindResource("errorBackLogin").ToString();
                                        break;
                                    }
                                    else
                                    {
                                        if (data.StatusCode == kp.Key)
                                        {
                                            SMSVC.Text = this.FindResource(kp.Value).ToString();
                                            break;
                                        }
                                    }
                                }
                            }
                            // The Grid named "grid" inside the SMS code box's template holds the
                            // send-code button; its first Button child is re-enabled and its
                            // caption reset to "SMS001" so a new code can be requested.
                            Grid grid = ChildObject.GetChildObject<Grid>(Text, "grid");
                            foreach (Object ob in grid.Children)
                            {
                                if (ob is Button)
                                {
                                    (ob as Button).IsEnabled = true;
                                    (ob as Button).Content = this.FindResource("SMS001").ToString();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes to the log; nothing is
                // shown to the user.
                DrawViewLog.WriteLog(ex.ToString());
            }

        }
        #endregion

        /// <summary>
        /// 登录成功处理
        /// </summary>
        private void LoginSucceeed()
        {
            // IsClose is cleared here and set back to true in IsactionUserError.
            this.IsClose = false;
            this.StackLogo.Visibility = Visibility.Collapsed;
            // All input panels are collapsed so that only the loading animation shown below stays
            // visible.
            LoginStack.Visibility = Visibility.Collapsed;
            GridRegister.Visibility = Visibility.Collapsed;
            GirdForget.Visibility = Visibility.Collapsed;
            GridStep.Visibility = Visibility.Collapsed;
            SetPwdGrid.Visibility = Visibility.Collapsed;
            TextB.Visibility = Visibility.Collapsed;
            //判断用户登录 
            DrawView.GetInstance().m_Islogin = true;
            // These singleton flags mark the session as logged in and not exited before user data
            // is fetched.
            DrawView.GetInstance().m_IsExit = false;
            DrawView.GetInstance().IsLoginActivate = false;
            // The side menu's activation flag is cleared along with the login activation flag.
            SiderMenuCommand.GetInstance().IsActivate = false;

            //获取用户资料
            DrawView.GetInstance().ObtainUserInfo();



            //获取资源类型
            DrawView.GetInstance().ResouceType();


            // The singleton calls IsactionUserError on a user error; the handler is added each
            // time a login succeeds.
            DrawView.GetInstance().IsactionUserError += IsactionUserError;

            // The animation stays visible while WaitForDirectLogin runs on its thread, or until
            // the window closes.
            GirdGif.Visibility = Visibility.Visible;

            // Outside courseware and teaching modes the window stays open and a background thread
            // takes over; in either mode it closes at once.
            if (!DrawView.GetInstance().IsCourseware && !DrawView.GetInstance().IsTeaching)
            {
                // The work runs on a new thread rather than the UI thread.
                Thread InitializationWindows = new Thread(WaitForDirectLogin);
                InitializationWindows.Start();
            }
            else
            {
                // 登录界面关闭
                this.Close();
            }
            // IsOK is raised after either path, whether the window closed or the thread started;
            // the null check covers the case with no subscribers.
            if (IsOK != null)
            {
                IsOK();
            }
        }

        /// <summary>
        /// 登陆失败，恢复页面
        /// </summary>
        private void IsactionUserError()
        {
            // This restores the visible login panel, hides the loading animation, and marks the
            // window as closable again.
            this.IsClose = true;
            LoginStack.Visibility = Visibility.Visible;
            GirdGif.Visibility = Visibility.Collapsed;
            this.StackLogo.Visibility = Visibility.Collapsed;
            GridRegister.Visibility = Visibility.Collapsed;
            GirdForget.Visibility = Visibility.Collapsed;
            GridStep.Visibility = Visibility.Collapsed;
            SetPwdGrid.Visibility = Visibility.Collapsed;
            TextB.Visibility = Visibility.Collapsed;




            JsonData data = new JsonData();
            // The PutLog request carries no parameters; a null result shows the error page and
            // returns, skipping the resets at the end.
            data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.PutLog, EnumApiType.PartnerCenter, new string[0]);
            if (data == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ErrorPagecs eg = new ErrorPagecs();
                    Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                });
                return;
            }
            bool IsSucceed = data.IsSucceed;

            if (!IsSucceed)
            {
                // On failure, the dialog runs on the UI thread; ErrorViews returning 1 calls this
                // method again, repeating the request.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    InitLogin();
                    ErrorPagecs dr = new ErrorPagecs();

                    if (dr.ErrorViews(this) == 1)
                    {
                        IsactionUserError();
                    }
                }));
            }
            else
            {
                // On success the session string is cleared and the logged-in, exit, opening and
                // uploading flags are reset.
                DrawView_CommonLib.CommonHttpWebRequest.Succes = "";
                DrawView.GetInstance().IsShowCloudResource = false;
                DrawView.GetInstance().m_IsExit = true;
                DrawView.GetInstance().m_Islogin = false;
                DrawView.GetInstance().PreparingOpen = false;
                // m_Direct_login is set only when the main form flag is on.
                if (DrawView.GetInstance().m_IsMainForm)
                    DrawView.GetInstance().m_Direct_login = true;
                DrawView.GetInstance()._IsUploading = false;
                // The upload button is reached through the ExcuteCommonCommand singleton and
                // disabled.
                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = false;
                // The Loading and dvUpload folders under the temp path are removed.
                DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"Loading", false);
                DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"dvUpload", false);
            }
           
            // The panels and inputs are reset after either PutLog outcome, but not after the
            // null-result return above.
            InitRegister();
            InitLogin();
            InitForget();
            InitStep();
            InitText();
        }
        /// <summary>
        /// 登陆界面的注册按钮切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden keeps each panel's layout space, unlike the Collapsed used after login, so
            // the window size does not change when switching.
            LoginStack.Visibility = Visibility.Hidden;
            GridRegister.Visibility = Visibility.Visible;
            GirdForget.Visibility = Visibility.Hidden;
            GridStep.Visibility = Visibility.Hidden;
            SetPwdGrid.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// 登陆界面的忘记密码按钮切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForgetPassword_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same switching pattern, but the forgot-password panel is the one shown.
            LoginStack.Visibility = Visibility.Hidden;
            GridRegister.Visibility = Visibility.Hidden;
            GirdForget.Visibility = Visibility.Visible;
            GridStep.Visibility = Visibility.Hidden;
            SetPwdGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 注册的沟通状态按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void registerBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The prefix TextBlock inside the registration phone box supplies both the
                // validation prefix and the name prefix.
                var Tbone = ChildObject.GetChildObject<TextBlock>(Registerphone, "Tbone");
                // The phone check runs first; the other fields are checked only once the phone is
                // valid.
                if (!RegexHelper.IsPhone(Tbone.Text, Registerphone.Text))
                {
                    RegistererrorPhone.Visibility = Visibility.Visible;
                    RegistererrorPhone.Text = Application.Current.FindResource(nameof(DrawView_GeneralLanguageItem.ErrorPhones)).ToString();
                    Style style = (Style)this.FindResource("RedTextBoxStyle");
                    Registerphone.Style = style;
                    return;
                }
                // InitRegister runs after each check that passes, before the next field is
                // examined.
                InitRegister();
                // An empty verification box stops here and marks it red.
                if (string.IsNullOrEmpty(RegisterVerification.Text))
                {
                    Style style = (Style)this.FindResource("RedTextBoxStyle");
                    RegisterVerification.Style = style;
                    RegistererrorVC.Visibility = Visibility.Visible;
                    return;
                }
                InitRegister();
                // An empty SMS code box shows its error and makes its inner border transparent.
                if (string.IsNullOrEmpty(TextRegister.Text))
                {
                    RegistererrorPhoneVC.Visibility = Visibility.Visible;
                    var textBorder = ChildObject.GetChildObject<Border>(TextRegister, "Tbor");
                    textBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("Transparent"));
                    return;
                }
                InitRegister();
                JsonData data = new JsonData();
                // The same "国际" rule as login applies: that prefix sends the bare number and turns
                // cloud resources on.
                string nameOne = Tbone.Text.Replace("・", "");
                if (nameOne == "国际")
                {
                    nameOne = "";
                    DrawView.GetInstance().IsShowCloudResource = true;
                }
                else
                {
                    DrawView.GetInstance().IsShowCloudResource = false;
                }
                string name = nameOne + Registerphone.Text;
                // Phone keeps the full prefixed number for BtnSetPwd_Click, which sends it without
                // asking again.
                Phone = name;
                // The SMS code goes under "smsKey" and the Guid value under "password" to the
                // RegisterOrNot endpoint of the PHP API.
                string[] dicPara = { "registerOrNot", name, "smsKey", TextRegister.Text, "password", Guid };
                data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.RegisterOrNot, EnumApiType.PartnerCenterPHP, dicPara);
                if (data == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ErrorPagecs eg = new ErrorPagecs();
                        Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                    });
                    return;
                }
                bool IsSucceed = data.IsSucceed;

                // Failure uses the same message order as login: the offline text first, then
                // "errorBackLogin" for an empty status, otherwise the matching key's resource.
                if (!IsSucceed)
                {
                    RegistererrorPhoneVC.Visibility = Visibility.Visible;
                    if (!NetCore.IsConnectedInternet())
                    {
                        RegistererrorPhoneVC.Text = Application.Current.FindResource(nameof(DrawView_GeneralLanguageItem.LoginMessage001)).ToString();
                    }
                    else
                    {
                        Dictionary<string, string> dicInterface;
                        dicInterface = DrawView.GetInstance().InterfaceCode(EnumApiMethod.RegisterOrNot);
                        if (dicInterface.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> kp in dicInterface)
                            {
                                if (string.IsNullOrEmpty(data.StatusCode))
                                {
                                    RegistererrorPhoneVC.Text = this.FindResource("errorBackLogin").ToString();
                                    break;
                                }
                                else
                                {
                                    if (data.StatusCode == kp.Key)
                                    {
                                        RegistererrorPhoneVC.Text = this.FindResource(kp.Value).ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The server message and status code are always logged on failure, even when
                    // the offline text was shown.
                    DrawViewLog.WriteLog(data.Message + "状态码为" + data.StatusCode);
                }
                else
                {
                    // On success only the set-password panel stays visible, which moves the user
                    // on to BtnSetPwd_Click.
                    LoginStack.Visibility = Visibility.Hidden;
                    GridRegister.Visibility = Visibility.Hidden;
                    GirdForget.Visibility = Visibility.Hidden;
                    GridStep.Visibility = Visibility.Hidden;
                    SetPwdGrid.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog("注册的其他错误" + ex.ToString());
            }
        }
        /// <summary>
        /// 设置8-20位密码按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSetPwd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both error labels are hidden first, so only the error for this attempt shows.
                SeterrorPwd.Visibility = Visibility.Collapsed;
                Set8Pwd.Visibility = Visibility.Collapsed;
                // An empty or null password shows SeterrorPwd; a non-empty one shorter than 8,
                // such as 5 characters, shows Set8Pwd; both return without a request.
                if (SetPwd.Password == null || SetPwd.Password.Length < 8)
                {
                    if (string.IsNullOrEmpty(SetPwd.Password))
                    {
                        SeterrorPwd.Visibility = Visibility.Visible;
                        return;
                    }
                    else if (SetPwd.Password.Length < 8)
                    {
                        Set8Pwd.Visibility = Visibility.Visible;
                    }
                    return;
                }
                JsonData data = new JsonData();
                // This sends the Phone stored by registerBtn_Click, the new password under
                // "check", and the Guid value under "password".
                string[] dicPara = { "registerOrNot", Phone, "check", SetPwd.Password, "password", Guid };
                data = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Registered, EnumApiType.PartnerCenterPHP, dicPara);
                if (data == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ErrorPagecs eg = new ErrorPagecs();
                        Windowedfalls(eg, DrawView.GetInstance().m_IsMainForm);
                    });
                    return;
                }
                bool IsSucceed = data.IsSucceed;
                // Succes is assigned before IsSucceed is tested, so it takes the returned data
                // whichever way the call went.
                CommonHttpWebRequest.Succes = data.data;
                if (!IsSucceed)
                {
                    if (!NetCore.IsConnectedInternet())
                    {
                        Set8Pwd.Text = Application.Current.FindResource(nameof(DrawView_GeneralLanguageItem.LoginMessage001)).ToString();
                    }
                    else
                    {
                        Dictionary<string, string> dicInterface;
                        dicInterface = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Registered);
                        if (dicInterface.Count > 0)
                        {
                            foreach (KeyValuePair<string, string> kp in dicInterface)
                            {
                                if (string.IsNullOrEmpty(data.StatusCode))
                                {
                                    Set8Pwd.Text = this.FindResource("errorBackLogin").ToString();
                                    break;
                                }
                                else
                                {
                                    if (data.StatusCode == kp.Key)
                                    {
                                        Set8Pwd.Text = this.FindResource(kp.Value).ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Set8Pwd is reused to show the server or offline message, so it becomes
                    // visible even when the password length was fine.
                    Set8Pwd.Visibility = Visibility.Visible;
                    DrawViewLog.WriteLog(data.Message + "状态码为" + data.StatusCode);
                }
                else
                {
                    // Four cached files under the temp path are deleted when present, so no
                    // earlier account's cached data remains.
                    if (File.Exists(CommonVariable.s_TempFilePath + "LoginHistory.txt"))
                    {
                        File.Delete(CommonVariable.s_TempFilePath + "LoginHistory.txt");
                    }
                    if (File.Exists(CommonVariable.s_TempFilePath + "Courseware.txt"))
                    {
                        File.Delete(CommonVariable.s_TempFilePath + "Courseware.txt");
                    }
                    if (File.Exists(CommonVariable.s_TempFilePath + "localInfo.txt"))
                    {
                        File.Delete(CommonVariable.s_TempFilePath + "localInfo.txt");
                    }
                    if (File.Exists(CommonVariable.s_TempFilePath + "ByNameCoursewrae.txt"))
                    {
                        File.Delete(CommonVariable.s_TempFilePath + "ByNameCoursewrae.txt");
                    }
                    // After the flag is set and IsClose is cleared, this window closes and the
                    // personal-information window opens.
                    DrawView.GetInstance().m_Is_UserInfo = true;
                    this.IsClose = false;
                    this.Close();
                    PersonalInformation pl = new PersonalInformation();
                    pl.Show();
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }

        }

        /// <summary>
        /// 直接登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void direct_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
               
                // The control is disabled first so a second press cannot run this again while the
                // window closes.
                direct.IsEnabled = false;
                DrawView.GetInstance().m_IsExit = false;
                CourseMana.CourseManager.GetInstance().m_isActivate = false;
                this.IsClose = false;
                // These flags record entry without logging in: not exited, course manager
                // inactive, and the no-login flag set.
                DrawView.GetInstance().m_IsNoLoginBtn = true;
                if (Directlogin != null)
                {
                    // Each event is raised with true and checked for null because it may have no
                    // subscribers.
                    Directlogin(true);
                }
                if (IsRemark != null)
                {
                    IsRemark(true);
                }
                // The main form flag is set before Close.
                DrawView.GetInstance().m_IsMainForm = true;

                this.Close();

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitText()
        {
            // Every input box across the login, SMS, register and forgot-password panels is
            // emptied; the password box is cleared through Password.
            LoginImportId.Text = "";
            LoginImportPwd.Password = "";
            importVerification.Text = "";
            importphone.Text = "";
            Text.Text = "";
            Registerphone.Text = "";
            RegisterVerification.Text = "";
            TextRegister.Text = "";
            Forgetphone.Text = "";
            ForgetVerification.Text = "";
            TextForget.Text = "";

        }
        /// <summary>
        /// Sms获取验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importVerification_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each press starts a new thread running GetSmsLoginCaptcha, so the request runs off
            // the UI thread.
            Thread thread = new Thread(GetSmsLoginCaptcha);
            thread.Start();
        }
    }
}
