using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;

namespace SymeRo.LoginWin
{
    // Members of the sign-in window that its files call and none of them holds: the closure
    // classes of the captcha threads (DrawViewLogin.CaptchaAndDirectLogin), the error page and its display, and the
    // names of the language keys and messages the login files use.
    public partial class DrawViewLogin
    {
        /// <summary>
        /// 服务器无响应时的提示（验证码线程）
        /// </summary>
        private sealed class NoResponseNotice
        {
            public static readonly NoResponseNotice Instance = new NoResponseNotice();

            internal void ShowForSmsLoginCaptcha()
            {
                MessageBoxEx.TimeShow(NetworkConnectionFailed);
            }

            internal void ShowForResetPasswordCaptcha()
            {
                MessageBoxEx.TimeShow(NetworkConnectionFailed);
            }
        }

        /// <summary>
        /// 短信登录图形验证码：shows the captcha image in importVerification
        /// </summary>
        private sealed class SmsLoginCaptcha
        {
            public DrawViewLogin login;
            public string Code;

            internal void Show()
            {
                ShowCaptcha(login.importVerification, Code);
            }
        }

        /// <summary>
        /// 找回密码图形验证码：shows the captcha image in ForgetVerification
        /// </summary>
        private sealed class ResetPasswordCaptcha
        {
            public DrawViewLogin login;
            public string Code;

            internal void Show()
            {
                ShowCaptcha(login.ForgetVerification, Code);
            }
        }

        /// <summary>
        /// 在输入框模板的 "Grid" 中显示 base64 验证码图片（as getVerification does for registration）
        /// </summary>
        private static void ShowCaptcha(Control box, string code)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(box, "Grid");
            if (grid == null)
                return;
            foreach (var obj in grid.Children)
            {
                if (obj is Image img && img.Name == "claimImgRegisterCodeImageId")
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream(Convert.FromBase64String(code)))
                    using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms))
                        img.Source = CommonMethod.ChangeBitmapToImageSource(bitmap);
                }
            }
        }

        /// <summary>
        /// 显示错误页：the error page opens over the sign-in window; from the main form it stays
        /// on top of it.
        /// </summary>
        private void Windowedfalls(ErrorPagecs page, bool isMainForm)
        {
            page.Topmost = isMainForm;
            page.ErrorViews(this);
        }
    }

    /// <summary>
    /// 连接错误页：tells that the server can't be reached; ErrorViews returns 1 when the user asks
    /// to try again, else 0.
    /// </summary>
    public class ErrorPagecs : Window
    {
        private int result;

        public ErrorPagecs()
        {
            WindowStyle = WindowStyle.ToolWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
            StackPanel panel = new StackPanel { Margin = new Thickness(24) };
            TextBlock text = new TextBlock { Margin = new Thickness(0, 0, 0, 16) };
            text.SetResourceReference(TextBlock.TextProperty, "connectServerFailed");
            Button again = new Button { MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right };
            again.SetResourceReference(ContentControl.ContentProperty, "ConnectWrong");
            again.Click += (s, e) => { result = 1; Close(); };
            panel.Children.Add(text);
            panel.Children.Add(again);
            Content = panel;
        }

        public int ErrorViews(Window owner)
        {
            if (owner != null && owner.IsVisible)
                Owner = owner;
            ShowDialog();
            return result;
        }
    }

    /// <summary>
    /// 登录界面用到的语言键名（each name is the key of its text in the language dictionary) and
    /// the address of the account check, read from the setting "staticLoginurl" (App.config), as
    /// no fixed address is kept in the program.
    /// </summary>
    public static class DrawView_GeneralLanguageItem
    {
        public const string PasswordNotEmpty = nameof(PasswordNotEmpty);
        public const string ErrorPhones = nameof(ErrorPhones);
        public const string LoginMessage001 = nameof(LoginMessage001);

        public static string staticLoginurl
        {
            get { return ConfigurationManager.AppSettings["staticLoginurl"]; }
        }
    }
}
