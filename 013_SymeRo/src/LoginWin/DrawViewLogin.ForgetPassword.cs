/*
 * Runs the forgot-password flow of the login window in three steps: sending a code to the phone
 * (mtd_30003), checking that code (mtd_30010), and setting a new password (mtd_30004). The steps
 * must run in that order because the Guid field carries the server's token from one call to the
 * next. A successful send stores json.data in Guid and sends it with the check. A successful check
 * replaces Guid with a new json.data, and the reset call sends that value. Registertime and
 * RetrievedisTimer share a one-second countdown that keeps the send button disabled after a code
 * goes out.
 */
using DrawView_CommonLib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using System.Management;
using SymeRo.LoginWin;
using System.Security.Cryptography;
using DrawView_UIResource;
using System.Windows.Input;
using System.Windows.Threading;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        /// <summary>
        /// Sends the code request and starts the resend countdown. Every exception is swallowed
        /// here without logging, so a failure before the request leaves the form with no message.
        /// </summary>
        private void BtnCoreForget_Click(object sender, RoutedEventArgs e)
        {
            //先验证手机号
            try
            {
                // InitForget runs before validation so that any earlier error state is cleared
                // before new errors are shown.
                InitForget();
                JsonData json = new JsonData();
                // The country-code TextBlock is located by name inside Forgetphone's visual tree,
                // so renaming "InnercontentH" in the template breaks both the validation and the
                // phone number that is built.
                TextBlock txt = ChildObject.GetChildObject<TextBlock>(Forgetphone, "InnercontentH");

                // The phone is validated together with its country code, and both empty and
                // malformed numbers get the PhoneEmptyEx text here.
                if (!RegexHelper.IsPhone(txt.Text, Forgetphone.Text))
                {
                    ForgeterrorPhone.Text = Application.Current.FindResource("PhoneEmptyEx").ToString();
                    ForgeterrorPhone.Visibility = Visibility.Visible;
                    return;
                }

                // The request also needs the ForgetVerification value, which is sent as
                // verificationCode alongside ResetImgGuid, so an empty box stops before any
                // network call.
                if (string.IsNullOrEmpty(ForgetVerification.Text))
                {
                    Style style = (Style)FindResource("ErrorTextbox");
                    ForgetVerification.Style = style;
                    ForgeterrorVC.Visibility = Visibility.Visible;
                    return;
                }

                // url is only a prefix for AppSettings keys, not an address. It stays empty unless
                // the country is "86CN", in which case the "CoreServiceUrl_zhs"-prefixed keys are
                // read, for example "CoreServiceUrl_zhsPhoneCountry".
                string url = "";
                string code = txt.Text.Replace("+", "");
                // With "+86CN" the "+" is removed, giving "86CN", and the prefix is dropped, so
                // the bare number is sent. Any other country text, minus its "+", is put directly
                // in front of the number.
                if (code == "86CN")
                {
                    code = "";
                    url = "CoreServiceUrl_zhs";
                }

                var phoneNum = code + Forgetphone.Text;

                // The array holds alternating key and value entries that are passed as request
                // parameters, so its length must stay even and its order must stay key, value.
                string[] JTProjects = new string[]
                {
                    "phoneNumber", phoneNum,
                    "PhoneCountry", ConfigurationManager.AppSettings[url+ "PhoneCountry"],
                    "identifier", ConfigurationManager.AppSettings[url+ "identifier"],
                    "verificationCode", ForgetVerification.Text,//验证码
                    "guid", ResetImgGuid
                };

                // A null result means no usable response came back, which is handled separately
                // from a server-reported failure.
                json = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.mtd_30003, EnumApiType.API, JTProjects);

                //加个判断防止返回为null
                if (json == null)
                {
                    Application.Current.Dispatcher.Invoke(() => {                    
                        MyMessageError.Show(Application.Current.FindResource("ConnectWrong").ToString(), MessageBoxButton.OK, MessageAnimateStyle.Show);
                    }
                    );
                    return;
                }

                // On failure the error line is made visible first. Its text changes only if the
                // status code is empty or appears in the mapping, so otherwise the previous text
                // stays.
                if (!json.IsSucceed)
                {
                    ForgeterrorVC.Visibility = Visibility.Visible;
            

                    // InterfaceCode maps server status codes to resource keys for this API method.
                    // An empty map skips all text updates.
                    Dictionary<string, string> keyValues = DrawView.GetInstance().InterfaceCode(EnumApiMethod.mtd_30003);
                    if (keyValues.Count != 0)
                    {
                        foreach (KeyValuePair<string, string> kv in keyValues)
                        {
                            // The check sits inside the loop, so an empty status code sets
                            // SystemErrEx on the first iteration and exits.
                            if (string.IsNullOrEmpty(json.StatusCode))
                            {
                                //防止键值对中没有服务器返回的状态码
                                ForgeterrorVC.Text = FindResource("SystemErrEx").ToString();
                                break;
                            }
                            if (json.StatusCode == kv.Key)
                            {
                                // A resource may hold two language variants separated by a comma.
                                // A single part is shown whole, and the verification box border is
                                // turned red.
                                string[] split = FindResource(kv.Value).ToString().Split(',');
                                if (split.Length == 1)
                                {
                                    ForgeterrorVC.Text = FindResource(kv.Value).ToString();
                                    Border border = ChildObject.GetChildObject<Border>(TextForget, "border");
                                    border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5222D"));
                                    break;
                                }
                                else
                                {
                                    // With two parts, the first is used when the identifier
                                    // setting is "zh" and the second otherwise. For example, "A,B"
                                    // shows "A" under "zh".
                                    if (ConfigurationManager.AppSettings[url + "identifier"] == "zh")
                                    {
                                        ForgeterrorVC.Text = split[0];
                                    }
                                    else
                                    {
                                        ForgeterrorVC.Text = split[1];
                                    }
                                    break;
                                }
                            }
                        }
                    }

                    DrawViewLog.WriteLog(json.Message + ",状态码：" + json.StatusCode);
                    return;
                }


                // The returned token is kept for NextStep_Click, which must send it as "guid".
                Guid = json.data;
                ForgeterrorVC.Visibility = Visibility.Collapsed;
                // sender is the clicked send button, which stays disabled until the countdown
                // re-enables it.
                Button button = sender as Button;
                button.IsEnabled = false;
                // The countdown starts at 120 with one tick per second, so the button is locked
                // for about two minutes.
                this.Registertime = 120;
                //发送完成还需要定时，且此时按钮不可点击
                this.RetrievedisTimer.Interval = new TimeSpan(0, 0, 0, 1);
                // The handler is removed before it is added so that repeated sends never attach it
                // twice. A double subscription would decrement Registertime twice per second.
                this.RetrievedisTimer.Tick -= RetrievedisTimer_Tick;
                this.RetrievedisTimer.Tick += RetrievedisTimer_Tick;

                RetrievedisTimer.Start();

            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Counts down once per tick and writes the remaining seconds onto the send button. The
        /// button is found by name inside the "BtnGrid" of TextForget's template.
        /// </summary>
        private void RetrievedisTimer_Tick(object sender, EventArgs e)
        {
            // The decrement happens before the display, so starting from 120 the first tick shows
            // 119 and the 120th tick reaches 0.
            this.Registertime--;
            var grid = ChildObject.GetChildObject<Grid>(TextForget, "BtnGrid");
            // At zero the timer stops, the button is re-enabled and its label restored, and the
            // method returns before the numeric update below.
            if (this.Registertime == 0)
            {
                this.RetrievedisTimer.Stop();
                foreach (var item in grid.Children)
                {
                    if (item is Button)
                    {
                        Button btn = item as Button;
                        if (btn.Name == "BtnForgetGetVerification")
                        {
                            btn.IsEnabled = true;
                            btn.Content = this.FindResource("SendEmailCode").ToString();
                            return;
                        }
                    }
                }
            }
        
            // On every other tick only the button content changes. The button stays disabled until
            // the count reaches zero.
            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == "BtnForgetGetVerification")
                    {
                        btn.Content = this.Registertime.ToString();
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextStep_Click(object sender, RoutedEventArgs e)
        {
            #region 验证手机号
            try
            {
                // Validates three inputs in order: phone, ForgetVerification, then TextForget.
                // Only the first failing box gets a red border and a visible error, and the method
                // then returns.
                InitForget();
                TextBlock txt = ChildObject.GetChildObject<TextBlock>(Forgetphone, "InnercontentH");

                if (!RegexHelper.IsPhone(txt.Text, Forgetphone.Text))
                {
                    ForgeterrorPhone.Visibility = Visibility.Visible;
                    // An empty phone gets the PhoneEmpty text, while a non-empty but invalid phone
                    // gets PhoneEmptyEx.
                    if (string.IsNullOrEmpty(Forgetphone.Text))
                        ForgeterrorPhone.Text = Application.Current.FindResource("PhoneEmpty").ToString();
                    else
                        ForgeterrorPhone.Text = Application.Current.FindResource("PhoneEmptyEx").ToString();
                    //border
                    Border border = ChildObject.GetChildObject<Border>(Forgetphone, "border");
                    border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5222D"));
                    return;
                }
                if (string.IsNullOrEmpty(ForgetVerification.Text))
                {
                    ForgeterrorVC.Visibility = Visibility.Visible;
                    Border border = ChildObject.GetChildObject<Border>(ForgetVerification, "border");
                    border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5222D"));
                    return;
                }
                if (string.IsNullOrEmpty(TextForget.Text))
                {
                    ForgeterrorPhoneVC.Visibility = Visibility.Visible;
                    Border border = ChildObject.GetChildObject<Border>(TextForget, "border");
                    border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5222D"));
                    return;
                }
                JsonData json = new JsonData();

                string code = txt.Text.Replace("+", "");
                if (code == "86CN")
                {
                    code = "";
                }
                var phoneNum = code + Forgetphone.Text;

                // The code typed into TextForget is checked against the Guid issued by the send
                // step. Calling this before a successful send leaves Guid at its earlier value.
                string[] JTProjects = new string[]
                {
                    "phoneNumber", phoneNum,
                    "verificationCode", TextForget.Text,//验证码
                    "guid", Guid
                };
                json = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.mtd_30010, EnumApiType.API, JTProjects);
                //加个判断防止返回为null
                if (json == null)
                {
                    Application.Current.Dispatcher.Invoke(() => {
                       
                        MyMessageError.Show(Application.Current.FindResource("ConnectWrong").ToString(), MessageBoxButton.OK, MessageAnimateStyle.Show);
                    }
                    );
                    return;
                }

                // Failures are reported in ForgeterrorPhone, not in the code's error line, using
                // the same status-to-resource lookup as the send step but without the comma split.
                if (!json.IsSucceed)
                {
                    ForgeterrorPhone.Visibility = Visibility.Visible;
                    Dictionary<string, string> keyValues = DrawView.GetInstance().InterfaceCode(EnumApiMethod.mtd_30010);
                    if (keyValues.Count != 0)
                    {
                        foreach (KeyValuePair<string, string> kv in keyValues)
                        {
                            if (string.IsNullOrEmpty(json.StatusCode))
                            {
                                //防止键值对中没有服务器返回的状态码
                                ForgeterrorPhone.Text = FindResource("SystemErrEx").ToString();
                                break;
                            }
                            if (json.StatusCode == kv.Key)
                            {
                                ForgeterrorPhone.Text = FindResource(kv.Value).ToString();
                                break;
                                //有相同的则不需要执行
                            }
                        }
                    }

                    DrawViewLog.WriteLog(json.Message + ",状态码：" + json.StatusCode);
                }
                else
                {
                    // The new token replaces the send token and is what ResetPwd_Click submits.
                    Guid = json.data;
                    // Only GridStep stays visible, which moves the user to the new-password panel.
                    LoginStack.Visibility = Visibility.Hidden;
                    GridRegister.Visibility = Visibility.Hidden;
                    GirdForget.Visibility = Visibility.Hidden;
                    GridStep.Visibility = Visibility.Visible;
                    SetPwdGrid.Visibility = Visibility.Hidden;
                    // The inputs are cleared so that returning to this panel starts empty.
                    Forgetphone.Text = "";
                    ForgetVerification.Text = "";
                    TextForget.Text = "";
                    Grid registergrid = ChildObject.GetChildObject<Grid>(TextForget, "BtnGrid");
                    // The timer is stopped here and the send button is reset, but Registertime
                    // keeps its value until the next send sets it back to 120.
                    RetrievedisTimer.Stop();

                    
                    foreach (var item in registergrid.Children)
                    {
                        if (item is Button)
                        {
                            Button btn = item as Button;
                            if (btn.Name == "BtnForgetGetVerification")
                            {
                                btn.IsEnabled = true;
                                btn.Content = this.FindResource("SendEmailCode").ToString();
                                return;
                            }
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
            #endregion
        }


        private void ResetPwd_Click(object sender, RoutedEventArgs e)
        {
            //验证码通过请求下一个接口
            try
            {
                // The match check runs first, so a mismatch shows txterror with whatever text it
                // currently holds and marks both boxes.
                if (StepImportPwd.Password != StepNewImportPwd.Password)
                {
                    txterror.Visibility = Visibility.Visible;
                    Style style = (Style)FindResource("ErrorInput");
                    StepImportPwd.Style = style;
                    StepNewImportPwd.Style = style;
                    return;
                }

                // Because both passwords are equal at this point, the minimum length of 8 applies
                // to both. For example, a 7-character password is rejected here.
                if (StepImportPwd.Password.Length < 8)
                {
                    txterror.Visibility = Visibility.Visible;
                    txterror.Text = Application.Current.FindResource("PassWordFormatErrorEx").ToString();
                    Style style = (Style)FindResource("ErrorInput");
                    StepImportPwd.Style = style;
                    StepNewImportPwd.Style = style;
                    return;
                }

                JsonData json = new JsonData();

                // Both password fields are sent together with the token from the code-check step.
                string[] JTProjects = new string[]
                {
                    "password", StepImportPwd.Password,
                    "confirmpassword", StepNewImportPwd.Password,
                    "guid", Guid
                };
                json = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.mtd_30004, EnumApiType.API, JTProjects);
                if (json == null)
                {
                    Application.Current.Dispatcher.Invoke(() => {
                        
                        MyMessageError.Show(Application.Current.FindResource("ConnectWrong").ToString(), MessageBoxButton.OK, MessageAnimateStyle.Show);
                    }
                    );
                    return;
                }

                // Server errors are mapped to txterror with the same status-code lookup. An
                // unmatched code leaves the text unchanged.
                if (!json.IsSucceed)
                {
                    txterror.Visibility = Visibility.Visible;
                    Dictionary<string, string> keyValues = DrawView.GetInstance().InterfaceCode(EnumApiMethod.mtd_30004);
                    if (keyValues.Count != 0)
                    {
                        foreach (KeyValuePair<string, string> kv in keyValues)
                        {
                            if (string.IsNullOrEmpty(json.StatusCode))
                            {
                                //防止键值对中没有服务器返回的状态码
                                txterror.Text = FindResource("SystemErrEx").ToString();
                                break;
                            }
                            if (json.StatusCode == kv.Key)
                            {
                                txterror.Text = FindResource(kv.Value).ToString();
                                break;
                                //有相同的则不需要执行
                            }
                        }
                    }

                    DrawViewLog.WriteLog(json.Message + ",状态码：" + json.StatusCode);
                }
                else
                {
                    // The success message is looked up before being shown through the dispatcher.
                    string SetpwdSucced = Application.Current.FindResource("SetPwdSucced").ToString();
                    Application.Current.Dispatcher.Invoke(new Action(delegate {

                        MyMessageSuccess.Show(SetpwdSucced, MessageBoxButton.OK, MessageAnimateStyle.Show);
                    }));
                    // Guid takes the value returned by the reset call.
                    Guid = json.data;
                    // Selecting TabId and showing LoginStack returns the user to the login view
                    // with the other panels hidden.
                    TabId.IsSelected = true;
                    LoginStack.Visibility = Visibility.Visible;
                    GridRegister.Visibility = Visibility.Hidden;
                    GirdForget.Visibility = Visibility.Hidden;
                    GridStep.Visibility = Visibility.Hidden;
                    SetPwdGrid.Visibility = Visibility.Hidden;

                    //切换回来时间状态。和textbox内容
                    InitText();
                    InitLogin();
                    this.Registertime = 120;
                }

            }
            catch (Exception ex)
            {
                // Unlike the send step, exceptions here and in NextStep_Click are written to the
                // log.
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
    }
}
