/*
 * Drives the phone login and registration window: it checks the phone number and typed captcha,
 * sends a Login_Role POST request, and runs a per-second countdown on the request button. Window
 * events tie it to the shared DrawView, CourseManager and SiderMenuCommand singletons. Loaded and
 * ContentRendered start drive and CPU ID reads. Closed either ends the process or resets shared
 * flags and saves the region list. Both request handlers write the returned data into the static
 * Guid, so the last successful request wins. Each handler has its own DispatcherTimer and seconds
 * counter.
 */
using SymeRo.CourseMana;
using SymeRo.TeachingModel;
using DrawView_CommonLib;
using DrawView_UIResource;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;
using File = System.IO.File;
using Task = System.Threading.Tasks.Task;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 的交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        #region 全局变量

        private System.Timers.Timer timerLogin = new System.Timers.Timer();
        private static object SoftKeyboard;
        private  string sourcePath = "Resources/Text_ZH.xml";
        private string keys = "http://www.lierda.com/iboard";
        public Action<bool> IsRemark;
        public Action IsOK;
        public Action<bool> Directlogin;
        /// <summary>
        /// Counts down the login request button once per second, driving disTimer_Tick; Interval is
        /// set on each successful request.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer disTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Same countdown role for the registration request button, driving RegisterdisTimer_Tick.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer RegisterdisTimer = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer RetrievedisTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Holds JD.data from the last successful Login_Role request; both the login and register
        /// paths overwrite it, and being static it outlives the window instance.
        /// </summary>
        static string Guid = "";
        /// <summary>
        /// Sent as the "code" field of the login request next to the typed captcha; the register
        /// path sends RegisterImgGuid in the same slot instead.
        /// </summary>
        static string SMSImgGuid = "";
        static string RegisterImgGuid = "";
        static string ResetImgGuid = "";

        ///存放手机号
        static string Phone = "";

        /// <summary>
        /// Seconds left on the login countdown: set to 120 on success and decremented per tick
        /// until it reaches 0.
        /// </summary>
        private int time = 0;
        List<int> CodevaluePairs;

        public ObservableCollection<User> Users { get; set; }
        public List<String> stringList { get; set; }
        public ObservableCollection<Region> Regions { get; set; }
        /// <summary>
        /// Seconds left on the registration countdown, handled the same way as time.
        /// </summary>
        int Registertime = 0;

        /// <summary>
        /// While true, closing this window when the main form is not up ends the whole process.
        /// </summary>
        bool IsClose = true;
        private static string NetworkConnectionFailed;
        public ObservableCollection<Region> souRegion = null;

        #endregion

        #region 构造函数
        public DrawViewLogin()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the named controls already exist; the handlers
            // wired below only fire later, as the window is shown and closed.
            InitText();
            this.Loaded += DrawViewLogin_Loaded;
            this.Closed += DrawViewLogin_Closed;
            this.ContentRendered += DrawViewLogin_ContentRendered;

        }

        /// <summary>
        /// Fires after the window's first render, so the CPU ID read starts with the window already
        /// drawn.
        /// </summary>
        private void DrawViewLogin_ContentRendered(object sender, EventArgs e)
        {
            #region 获取CPUID
            InitGetCPUID();
            #endregion

        }

        /// <summary>
        /// Close handling is ordered: the process may exit outright first, then shared flags are
        /// cleared. Course management may be reopened, and the region list is serialized last; an
        /// early return skips every step after it.
        /// </summary>
        private void DrawViewLogin_Closed(object sender, EventArgs e)
        {
            // With no main form open and IsClose set, closing the login window ends the
            // application.
            if (!DrawView.GetInstance().m_IsMainForm)
            {
                if (IsClose)
                {
                    Environment.Exit(0);
                    DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            // Outside courseware mode with no main form, the process also ends unless the
            // user-info flag is set.
            if (!DrawView.GetInstance().m_Is_Courseware && !DrawView.GetInstance().m_IsMainForm)
            {

                if (DrawView.GetInstance().m_Is_UserInfo)
                {
                    // Returning here skips the activation resets and the region save that follow.
                    return;
                }

                DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                Environment.Exit(0);
            }
            CourseManager.GetInstance().m_isActivate = false;

            // Course management is reopened only when a preparation was pending, no exit is in
            // progress and courseware mode is off.
            if (DrawView.GetInstance().PreparingOpen && !DrawView.GetInstance().m_IsExit && !DrawView.GetInstance().m_Is_Courseware)
            {
                CourseManager.GetInstance().CourseManagment(true);
            }

            DrawView.GetInstance().IsLoginActivate = false;
            SiderMenuCommand.GetInstance().IsActivate = false;
            // The vote tool may not exist yet; when it does, its user button is re-enabled now
            // that the login window is gone.
            if (SiderMenuCommand.GetInstance().m_votetool != null)
                SiderMenuCommand.GetInstance().m_votetool.BtnUser.IsEnabled = true;
            ObjectSerializeToXml_Regions();
        }



        /// <summary>
        /// Each load replaces stringList and starts on the TabId tab. GetDrive is skipped while an
        /// exit is in progress.
        /// </summary>
        private void DrawViewLogin_Loaded(object sender, RoutedEventArgs e)
        {

            stringList = new List<string>();
            TabId.IsSelected = true;

            if (!DrawView.GetInstance().m_IsExit)
            {
                GetDrive();
            }
            direct.IsEnabled = true;
        }

        #endregion

        #region 登录事件
        /// <summary>
        /// Validation stops at the first failure, in this order: empty phone, phone not matching
        /// the country code, empty captcha. Each failure shows its own message and error style and
        /// returns before any network call.
        /// </summary>
        private void BtnCore_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                JsonData JD = new JsonData();
                InitLogin();
                if (String.IsNullOrEmpty(importphone.Text))
                {
                    errorPhone.Visibility = Visibility.Visible;
                    errorPhone.Text = Application.Current.FindResource("LoginText_5").ToString();
                    Style styleTextBox = (Style)this.FindResource("TextBoxErrorPhoneStyle");
                    importphone.Style = styleTextBox;
                    return;
                }

                // The country code comes from the CountryCode TextBlock inside importphone's
                // template. It is used both for the format check and as the number prefix.
                var textCom = ChildObject.GetChildObject<TextBlock>(importphone, "CountryCode");
                if (!RegexHelper.IsPhone(textCom.Text,importphone.Text))
                {
                    errorPhone.Visibility = Visibility.Visible;
                    errorPhone.Text = Application.Current.FindResource("LoginText_5").ToString();
                    Style styleTextBox = (Style)this.FindResource("TextBoxErrorPhoneStyle");
                    importphone.Style = styleTextBox;
                    return;
                }
                if (string.IsNullOrEmpty(importVerification.Text))
                {
                    Style styleTextBox = (Style)this.FindResource("TextBoxErrorVCStyle");
                    errorVC.Text = Application.Current.FindResource("MailRegisterNullTip").ToString();
                    importVerification.Style = styleTextBox;
                    errorVC.Visibility = Visibility.Visible;
                    return;
                }

                // showrid selects the AppSettings key prefix. For "+44" and "12345" the phone sent
                // is "4412345" with keys Guid_Registertype/Guid_Registerpower. For "+86" the bare
                // "12345" is sent with the Guid_Register_Cn keys.
                var showrid = "Guid_Register";
                var MobileNumber = textCom.Text.Replace("+", "");
                if (MobileNumber == "86")
                {
                    MobileNumber = "";
                    showrid = "Guid_Register_Cn";
                }

                string phone = MobileNumber + importphone.Text;

                // The array alternates field name and value: ID, type, power, captcha and code.
                string[] StrData = new string[] { "ID", phone, "type", ConfigurationManager.AppSettings[showrid + "type"], "power", ConfigurationManager.AppSettings[showrid + "power"], "captcha", importVerification.Text, "code", SMSImgGuid };
                JD = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login_Role, EnumApiType.POST, StrData);

                // A null result is treated as a failed connection; the message box is raised
                // through the application dispatcher.
                if (JD == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show(Application.Current.FindResource("OpenWebSiteFailed").ToString());
                    });
                    return;
                }
                // The status code is looked up in the pairs returned by InterfaceCode for
                // Login_Role, each mapping a code to a resource key. A resource with no comma is
                // shown as is and turns the captcha box border red. A comma-separated resource
                // such as "A,B" shows A when the power setting is "2" and B otherwise.
                if (!JD.IsSucceed)
                {
                    errorVC.Visibility = Visibility.Visible;
                    var str = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Login_Role);
                    // With no mapping entries, errorVC becomes visible with whatever text it
                    // already held.
                    if (str.Count > 0)
                    {
                        foreach (var iniKey in str)
                        {
                            if (!string.IsNullOrEmpty(JD.StatusCode))
                            {
                                if (JD.StatusCode == iniKey.Key)
                                {
                                    var ArrayList = this.FindResource(iniKey.Value).ToString().Split(',');
                                    if (ArrayList.Length == 1)
                                    {
                                        errorVC.Text = this.FindResource(iniKey.Value).ToString();
                                        var BorderBox = ChildObject.GetChildObject<Border>(importVerification, "BorderBox");
                                        BorderBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3D3D"));
                                        break;
                                    }
                                    if (ConfigurationManager.AppSettings[showrid + "power"] == "2")
                                        errorVC.Text = ArrayList[0];
                                    else
                                        errorVC.Text = ArrayList[1];
                                    break;
                                }
                            }
                            else
                            {
                                // An empty status code ends the loop on the first entry with the
                                // generic server-failure text.
                                errorVC.Text = this.FindResource("connectServerFailed").ToString();
                                break;
                            }


                        }
                    }

                    // Every failure reaching this point is logged with its message and status code
                    // before returning.
                    DrawView_CommonLib.DrawViewLog.WriteLog(JD.Message + "[Code]:" + JD.StatusCode);

                    return;
                }
                Guid = JD.data;

                errorVC.Visibility = Visibility.Hidden;
                Button button = (sender as Button);
                // The clicked button stays disabled until the tick handler counts down from 120
                // and re-enables ButtonNext.
                button.IsEnabled = false;
                time = 120;
                disTimer.Interval = new TimeSpan(0, 0, 0, 1);
                // Removing before adding keeps exactly one Tick subscription across repeated
                // clicks; removing a handler that is not attached does nothing.
                disTimer.Tick -= new EventHandler(disTimer_Tick);
                disTimer.Tick += new EventHandler(disTimer_Tick);
                disTimer.Start();
            }
            catch (Exception EE)
            {
                // Any exception, including a missing template part or resource, is only logged and
                // leaves the UI as it was.
                DrawView_CommonLib.DrawViewLog.WriteLog(EE.ToString());
            }


        }

        #region 获取验证码事件
        /// <summary>
        /// Each tick decrements time. At 0 the timer stops and ButtonNext is re-enabled with the
        /// "Vertify" label. Otherwise its content shows the remaining seconds, so a countdown from
        /// 120 displays 119 on the first tick.
        /// </summary>
        private void disTimer_Tick(object sender, EventArgs e)
        {
            // The Container grid is looked up in Text's template on every tick rather than cached.
            Grid Containergrid = ChildObject.GetChildObject<Grid>(Text, "Container");

            time--;
            if (time == 0)
            {
                disTimer.Stop();
                foreach (object item in Containergrid.Children)
                {
                    if (item is Button)
                    {
                        Button button = item as Button;
                        if (button.Name == "ButtonNext")
                        {
                            button.IsEnabled = true;
                            button.Content = this.FindResource("Vertify").ToString();
                            // Returning here keeps the loop below from overwriting the restored
                            // label with "0".
                            return;

                        }
                    }
                }
            }
            foreach (object item in Containergrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "ButtonNext")
                    {
                        button.Content = time.ToString();
                        break;
                    }
                }
            }


        }
        #endregion

        #endregion

        #region 定时器验证码
        /// <summary>
        /// Mirrors disTimer_Tick for registration: the counter drops before the grid lookup, and
        /// ButtonRegisterNext inside TextRegister's Container grid gets either the seconds left or,
        /// at 0, the restored label.
        /// </summary>
        private void RegisterdisTimer_Tick(object sender, EventArgs e)
        {
            Registertime--;
            Grid Containergrid = ChildObject.GetChildObject<Grid>(TextRegister, "Container");
            if (Registertime == 0)
            {
                RegisterdisTimer.Stop();
                foreach (object item in Containergrid.Children)
                {
                    if (item is Button)
                    {
                        Button button = item as Button;
                        if (button.Name == "ButtonRegisterNext")
                        {
                            button.IsEnabled = true;
                            button.Content = this.FindResource("Vertify").ToString();
                            return;
                        }
                    }
                }

            }

            foreach (object item in Containergrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "ButtonRegisterNext")
                    {
                        (item as Button).Content = Registertime.ToString();
                        return;
                    }
                }
            }
        }
        #endregion

        #region 注册验证码
        /// <summary>
        /// Follows the login flow but reads the registration fields and sends RegisterImgGuid as
        /// the code. Errors go to RegistererrorPhoneVC with the red border on TextRegister. The
        /// countdown runs on RegisterdisTimer. Unlike login, the phone format is not checked
        /// against the country code.
        /// </summary>
        private void BtnCoreRegister_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                InitRegister();
                #region 验证数据
                // The outer check only admits the empty-field cases; the phone is checked first,
                // so an empty phone hides a missing captcha.
                if (String.IsNullOrEmpty(Registerphone.Text) || String.IsNullOrEmpty(RegisterVerification.Text))
                {
                    if (String.IsNullOrEmpty(Registerphone.Text))
                    {
                        RegistererrorPhone.Visibility = Visibility.Visible; ;
                        RegistererrorPhone.Text = Application.Current.FindResource("LoginText_18").ToString();
                        Style styleTextBox1 = (Style)this.FindResource("TextBoxErrorPhoneStyle");
                        Registerphone.Style = styleTextBox1;
                        return;
                    }
                    if (string.IsNullOrEmpty(RegisterVerification.Text))
                    {
                        RegistererrorVC.Visibility=Visibility.Visible;
                        RegistererrorVC.Text = Application.Current.FindResource("MailRegisterNullTip").ToString();
                        Style TextBoxErrorVC = (Style)this.FindResource("TextBoxErrorVCStyle");
                        RegisterVerification.Style = TextBoxErrorVC;
                        return;
                    }
                }
                #endregion
                JsonData JD = new JsonData();

                var showrid = "Guid_Register";

                var textCom = ChildObject.GetChildObject<TextBlock>(Registerphone, "CountryCode");
                var MobileNumber= textCom.Text.Replace("+", "");
                if (MobileNumber == "86")
                {
                    MobileNumber = "";
                    showrid = "Guid_Register_Cn";
                }

                string phone = MobileNumber + Registerphone.Text;
                string[] StrData = new string[] { "ID", phone, "type", ConfigurationManager.AppSettings[showrid + "type"], "power", ConfigurationManager.AppSettings[showrid + "power"], "captcha", RegisterVerification.Text, "code", RegisterImgGuid };
                JD = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login_Role, EnumApiType.POST, StrData);

                // A null result shows a fixed message text rather than a looked-up resource.
                if (JD == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("成功连接至网站失败");
                    });
                    return;
                }
                if (!JD.IsSucceed)
                {
                    RegistererrorPhoneVC.Visibility = Visibility.Visible;
                    var str = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Login_Role);
                    if (str.Count > 0)
                    {
                        foreach (var iniKey in str)
                        {
                            if (!string.IsNullOrEmpty(JD.StatusCode))
                            {
                                if (JD.StatusCode == iniKey.Key)
                                {
                                    var ArrayList = this.FindResource(iniKey.Value).ToString().Split(',');
                                    if (ArrayList.Length == 1)
                                    {
                                        RegistererrorPhoneVC.Text = this.FindResource(iniKey.Value).ToString();
                                        var BorderBox = ChildObject.GetChildObject<Border>(TextRegister, "BorderBox");
                                        BorderBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3D3D"));
                                        break;
                                    }
                                    // As in login, a "2" power setting picks the first
                                    // comma-separated message and any other value picks the
                                    // second.
                                    if (ConfigurationManager.AppSettings[showrid + "power"] == "2")
                                        RegistererrorPhoneVC.Text = ArrayList[0];
                                    else
                                        RegistererrorPhoneVC.Text = ArrayList[1];
                                    break;
                                }
                            }
                            else
                            {
                                RegistererrorPhoneVC.Text = this.FindResource("connectServerFailed").ToString();
                                break;
                            }


                        }
                    }

                    DrawView_CommonLib.DrawViewLog.WriteLog(JD.Message + "[Code]:" + JD.StatusCode);


                    return;
                }
                // A successful registration request overwrites the same static Guid the login path
                // uses.
                Guid = JD.data;

                Button button = (sender as Button);
                button.IsEnabled = false;
                // Registration has its own 120-second counter, so its countdown runs independently
                // of the login one.
                Registertime = 120;

                RegisterdisTimer.Interval = new TimeSpan(0, 0, 0, 1);
                RegisterdisTimer.Tick -= new EventHandler(RegisterdisTimer_Tick);
                RegisterdisTimer.Tick += new EventHandler(RegisterdisTimer_Tick);
                RegisterdisTimer.Start();
            }
            catch (Exception EE)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(EE.ToString());
            }


        }
        #endregion


        /// <summary>
        /// These match the Win32 WM_DEVICECHANGE message number and the DBT_ event codes that
        /// arrive in its wParam.
        /// </summary>
        public const int WM_DEVICECHANGE = 0x0219; //设备改变 
        public const int DBT_DEVICEARRIVAL = 0x8000; //已连接一个设备 
        public const int DBT_CONFIGCHANGECANCELED = 0x0019; //请求了一个更改以添加或删除某设备，而此请求已被取消 
        public const int DBT_CONFIGCHANGED = 0x0018; //某设备已被删除或添加 
        public const int DBT_CUSTOMEVENT = 0x8006; //发生了自定义事件 
        public const int DBT_DEVICEQUERYREMOVE = 0x8001; //可传递某设备，以请求更改。可正常删除某设备 
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002; //未接收传递的设备 
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004; //设备已被移除 
        public const int DBT_DEVICEREMOVEPENDING = 0x8003; //可传递某设备，以执行移除操作。不可正常删除该设备 
        public const int DBT_DEVICETYPESPECIFIC = 0x8005; //某设备类型所考虑的事件，这是特定于设备的事件 
        public const int DBT_DEVNODES_CHANGED = 0x0007; //设备树形结构已更改 
        public const int DBT_QUERYCHANGECONFIG = 0x0017; //可请求更改某设备或其他设备。可正常删除设备 
        public const int DBT_USERDEFINED = 0xFFFF; //用户已定义的事件 
    }
}
