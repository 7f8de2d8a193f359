using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.CourseMana;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 的交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// 静态函数，类的构造执行之前
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DrawViewLogin()
        {
            // This runs once, before the first instance is created. FindResource throws when a key
            // is missing, so a missing resource here fails type initialization and no login window
            // can be made.
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.Nd3DbXezCcH5Q();
            // SoftKeyboard is built from the application's base directory, not the current working
            // directory, so it does not depend on where the process was started.
            SoftKeyboard = AppDomain.CurrentDomain.BaseDirectory + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85066);
            NetworkConnectionFailed = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
        }

        /// <summary>
        /// 显示验证码错误提示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowVerificationCodeError()
        {
            // The error style, the message text and the visibility are set together, so the box
            // and the message always appear at the same time.
            Style style = (Style)this.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(82676));
            this.errorVC.Text = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85086)).ToString();
            this.importVerification.Style = style;
            this.errorVC.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 直接登录线程
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WaitForDirectLogin()
        {
            // Runs until both IsUserLogin and IsUserType are true. It then opens course management
            // once and exits; the inner while can run its body at most once because of the break.
            bool flag = true;
            while (flag)
            {
                while (DrawView.GetInstance().IsUserLogin && DrawView.GetInstance().IsUserType)
                {
                    // Dispatcher.Invoke waits for OpenCourseManagement to finish on the UI thread,
                    // so flag is cleared only after the window has closed.
                    Application.Current.Dispatcher.Invoke(new Action(this.OpenCourseManagement));
                    flag = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 登录成功后打开课件管理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenCourseManagement()
        {
            // The name and password are copied out of this window's controls before base.Close,
            // while the controls still hold the values.
            DrawView.GetInstance().m_pwd = this.LoginImportPwd.Password;
            DrawView.GetInstance().m_Id = this.LoginImportId.Text;
            CourseManager.GetInstance().m_isActivate = false;
            // m_IsMainForm is set only when this was a direct login. m_Direct_login is then
            // cleared so that a later login takes the normal path.
            if (DrawView.GetInstance().m_Direct_login)
            {
                DrawView.GetInstance().m_IsMainForm = true;
            }
            DrawView.GetInstance().m_Direct_login = false;
            DrawView.GetInstance().m_Is_Courseware = true;
            DrawView.GetInstance().PreparingOpen = false;
            CourseManager.GetInstance().CourseManagment(false);
            // InsertXml reads LoginImportId, so it has to run before the window closes.
            this.InsertXml();
            base.Close();
        }

        /// <summary>
        /// 获取短信登录图形验证码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetSmsLoginCaptcha()
        {
            try
            {
                JsonData jsonData = new JsonData();
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GET, EnumApiType.GenerateImgCode, null);
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(DrawViewLogin.NoResponseNotice.Instance.ShowForSmsLoginCaptcha));
                }
                else
                {
                    if (jsonData.IsSucceed)
                    {
                        DrawViewLogin.SmsLoginCaptcha captcha = new DrawViewLogin.SmsLoginCaptcha();
                        captcha.login = this;
                        JObject jobject = (JObject)JsonConvert.DeserializeObject(jsonData.data);
                        SMSImgGuid = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85140)].ToString();
                        captcha.Code = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85152)].ToString();
                        // Keeps only the text after the first comma. For example, "ab,XYZ" gives
                        // "XYZ". With no comma IndexOf gives -1, the start becomes 0 and the whole
                        // string is kept.
                        captcha.Code = captcha.Code.Substring(captcha.Code.IndexOf(',') + 1, captcha.Code.Length - (captcha.Code.IndexOf(',') + 1));
                        // SMSImgGuid is already stored at this point, even when no captcha window
                        // is shown.
                        if (this.importVerification == null)
                        {
                            return;
                        }
                        // Show is marshalled to the UI thread through the dispatcher.
                        Application.Current.Dispatcher.Invoke(new Action(captcha.Show));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a key missing from the reply, is logged and no captcha
                // is shown.
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85164) + ex);
            }
        }


        /// <summary>
        /// 修改密码显示图形验证码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetResetPasswordCaptcha()
        {
            try
            {
                DrawViewLogin.ResetPasswordCaptcha captcha = new DrawViewLogin.ResetPasswordCaptcha();
                captcha.login = this;
                JsonData jsonData = new JsonData();
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GET, EnumApiType.GenerateImgCode, null);
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(DrawViewLogin.NoResponseNotice.Instance.ShowForResetPasswordCaptcha));
                }
                else
                {
                    // ResetImgGuid is sent as "guid" by BtnCoreForget_Click, so the code typed
                    // there has to match the image from this call. Unlike the SMS path, IsSucceed
                    // is not checked here.
                    JObject jobject = (JObject)JsonConvert.DeserializeObject(jsonData.data);
                    ResetImgGuid = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85140)].ToString();
                    captcha.Code = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85152)].ToString();
                    captcha.Code = captcha.Code.Substring(captcha.Code.IndexOf(',') + 1, captcha.Code.Length - (captcha.Code.IndexOf(',') + 1));
                    // captcha.login lets the captcha window reach back to this login window.
                    Application.Current.Dispatcher.Invoke(new Action(captcha.Show));
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85284) + ex);
            }
        }
    }
}
