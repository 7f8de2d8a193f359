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
        /// Connect
        /// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode, MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    {
                        ((DrawViewLogin)target).MouseDown += new MouseButtonEventHandler(Window_MouseDown);
                        ((DrawViewLogin)target).PreviewKeyDown += new KeyEventHandler(win_PreviewKeyDown);
                        return;
                    }
                case 2:
                    {
                        GirdMain = (Grid)target;
                        GirdMain.MouseDown += new MouseButtonEventHandler(Grid_MouseDown);
                        return;
                    }
                case 3:
                    {
                        BtnClose = (ImageButton)target;
                        ((ButtonBase)BtnClose).Click += new RoutedEventHandler(BtnClose_Click);
                        return;
                    }
                case 4:
                    {
                        StackLogo = (StackPanel)target;
                        return;
                    }
                case 5:
                    {
                        LoginStack = (StackPanel)target;
                        return;
                    }
                case 6:
                    {
                        TabId = (TabItemStyle)target;
                        ((UIElement)TabId).AddHandler(Selector.SelectedEvent, new RoutedEventHandler(TabId_Selected));
                        return;
                    }
                case 7:
                    {
                        LoginImportId = (TextboxStyle)target;
                        ((UIElement)LoginImportId).PreviewMouseDown += new MouseButtonEventHandler(LoginImportId_PreviewMouseDown);
                        ((UIElement)LoginImportId).PreviewTouchDown += new EventHandler<TouchEventArgs>(LoginImportId_PreviewTouchDown);
                        return;
                    }
                case 14:
                    {
                        menuUserNew = (PopupEx)target;
                        return;
                    }
                case 15:
                    {
                        this.ListUser = (ListBox)target;
                        return;
                    }
                case 18:
                    {
                        menuRegions_ZH = (PopupEx)target;
                        return;
                    }
                case 19:
                    {
                        search_ZH = (TextboxStyle)target;
                        ((TextBoxBase)search_ZH).TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                        return;
                    }
                case 20:
                    {
                        this.ListRegions_ZH = (ListBox)target;
                        return;
                    }
                case 22:
                    {
                        TextMistake = (TextBlock)target;
                        return;
                    }
                case 23:
                    {
                        LoginImportPwd = (PasswordBox)target;
                        LoginImportPwd.PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        this.LoginImportPwd.PreviewMouseDown += new MouseButtonEventHandler(this.PART_root_PreviewMouseDown);
                        return;
                    }
                case 24:
                    {
                        ForgetPassword = (TextBlock)target;
                        ForgetPassword.MouseLeftButtonDown += new MouseButtonEventHandler(ForgetPassword_MouseLeftButtonDown);
                        return;
                    }
                case 25:
                    {
                        Button button = (Button)target;
                        button.Click += new RoutedEventHandler(this.BtnLogin_Click);
                        return;
                    }
                case 26:
                    {
                        direct = (Button)target;
                        direct.Click += new RoutedEventHandler(direct_Click);
                        return;
                    }
                case 27:
                    {
                        this.direct1 = (TextBlock)target;
                        direct1.MouseLeftButtonDown += new MouseButtonEventHandler(this.direct_MouseLeftButtonDown);
                        return;
                    }
                case 28:
                    {
                        this.Immediately = (TextBlock)target;
                        Immediately.MouseLeftButtonDown += new MouseButtonEventHandler(TextBlock_MouseLeftButtonDown);
                        return;
                    }
                case 29:
                    {
                        btnLogin_Micrsoft365 = (ImageButton)target;
                        ((ButtonBase)btnLogin_Micrsoft365).Click += new RoutedEventHandler(btnLogin_Micrsoft365_Click);
                        return;
                    }
                case 30:
                    {
                        TabSMS = (TabItemStyle)target;
                        return;
                    }
                case 31:
                    {
                        importphone = (TextboxStyle)target;
                        ((UIElement)importphone).PreviewTouchDown += new EventHandler<TouchEventArgs>(importphone_PreviewTouchDown);
                        ((UIElement)importphone).PreviewMouseDown += new MouseButtonEventHandler(importphone_MouseDown);
                        ((UIElement)importphone).PreviewKeyDown += new KeyEventHandler(importphone_PreviewKeyDown);
                        return;
                    }
                case 36:
                    {
                        this.menuRegions_DL = (PopupEx)target;
                        return;
                    }
                case 37:
                    {
                        this.search_DL = (TextboxStyle)target;
                        ((TextBoxBase)this.search_DL).TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
                        return;
                    }
                case 38:
                    {
                        this.ListRegions_DL = (ListBox)target;
                        return;
                    }
                case 40:
                    {
                        errorPhone = (TextBox)target;
                        return;
                    }
                case 41:
                    {
                        importVerification = (TextboxStyle)target;
                        ((UIElement)importVerification).PreviewMouseDown += new MouseButtonEventHandler(importVerification_PreviewMouseDown);
                        ((UIElement)importVerification).PreviewTouchDown += new EventHandler<TouchEventArgs>(importVerification_PreviewTouchDown);
                        return;
                    }
                case 44:
                    {
                        this.errorVC = (TextBox)target;
                        return;
                    }
                case 45:
                    {
                        Text = (TextboxStyle)target;
                        ((UIElement)Text).PreviewMouseDown += new MouseButtonEventHandler(Text_PreviewMouseDown);
                        ((UIElement)Text).PreviewTouchDown += new EventHandler<TouchEventArgs>(Text_PreviewTouchDown);
                        return;
                    }
                case 48:
                    {
                        SMSVC = (TextBox)target;
                        return;
                    }
                case 49:
                    {
                        BtnLogin = (Button)target;
                        BtnLogin.Click += new RoutedEventHandler(BtnLogin_Click);
                        return;
                    }
                case 50:
                    {
                        NodeText = (TextBlock)target;
                        NodeText.MouseLeftButtonDown += new MouseButtonEventHandler(TextBlock_MouseLeftButtonDown);
                        return;
                    }
                case 51:
                    {
                        GridRegister = (Grid)target;
                        return;
                    }
                case 52:
                    {
                        TexterrorPhone = (TextBlock)target;
                        return;
                    }
                case 53:
                    {
                        ((Run)target).MouseLeftButtonDown += new MouseButtonEventHandler(Run_MouseLeftButtonDown);
                        return;
                    }
                case 54:
                    {
                        Registerphone = (TextboxStyle)target;
                        ((UIElement)Registerphone).PreviewMouseDown += new MouseButtonEventHandler(Registerphone_PreviewMouseDown);
                        ((UIElement)Registerphone).PreviewTouchDown += new EventHandler<TouchEventArgs>(Registerphone_PreviewTouchDown);
                        ((UIElement)Registerphone).PreviewKeyDown += new KeyEventHandler(importphone_PreviewKeyDown);
                        return;
                    }
                case 59:
                    {
                        menuRegions_ZC = (PopupEx)target;
                        return;
                    }
                case 60:
                    {
                        search_ZC = (TextboxStyle)target;
                        ((TextBoxBase)search_ZC).TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                        return;
                    }
                case 61:
                    {
                        ListRegions_ZC = (ListBox)target;
                        return;
                    }
                case 63:
                    {
                        RegistererrorPhone = (TextBox)target;
                        return;
                    }
                case 64:
                    {
                        RegisterVerification = (TextboxStyle)target;
                        ((UIElement)RegisterVerification).PreviewTouchDown += new EventHandler<TouchEventArgs>(RegisterVerification_PreviewTouchDown);
                        ((UIElement)RegisterVerification).PreviewMouseDown += new MouseButtonEventHandler(RegisterVerification_PreviewMouseDown);
                        return;
                    }
                case 67:
                    {
                        RegistererrorVC = (TextBox)target;
                        return;
                    }
                case 68:
                    {
                        RegistererrorPhoneVC = (TextBox)target;
                        return;
                    }
                case 69:
                    {
                        TextRegister = (TextboxStyle)target;
                        ((UIElement)TextRegister).PreviewMouseDown += new MouseButtonEventHandler(TextRegister_PreviewMouseDown);
                        ((UIElement)TextRegister).PreviewTouchDown += new EventHandler<TouchEventArgs>(TextRegister_PreviewTouchDown);
                        return;
                    }
                case 72:
                    {
                        registerBtn = (Button)target;
                        registerBtn.Click += new RoutedEventHandler(registerBtn_Click);
                        return;
                    }
                case 73:
                    {
                        NowLogin = (TextBlock)target;
                        NowLogin.MouseLeftButtonDown += new MouseButtonEventHandler(NowLogin_MouseLeftButtonDown);
                        return;
                    }
                case 74:
                    {
                        GirdForget = (Grid)target;
                        return;
                    }
                case 75:
                    {
                        Forgetphone = (TextboxStyle)target;
                        ((UIElement)Forgetphone).PreviewMouseDown += new MouseButtonEventHandler(Forgetphone_PreviewMouseDown);
                        ((UIElement)Forgetphone).PreviewTouchDown += new EventHandler<TouchEventArgs>(Forgetphone_PreviewTouchDown);
                        ((UIElement)Forgetphone).PreviewKeyDown += new KeyEventHandler(importphone_PreviewKeyDown);
                        return;
                    }
                case 80:
                    {
                        menuRegions_MM = (PopupEx)target;
                        return;
                    }
                case 81:
                    {
                        search_MM = (TextboxStyle)target;
                        ((TextBoxBase)search_MM).TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                        return;
                    }
                case 82:
                    {
                        ListRegions_MM = (ListBox)target;
                        return;
                    }
                case 84:
                    {
                        ForgeterrorPhone = (TextBox)target;
                        return;
                    }
                case 85:
                    {
                        ForgetVerification = (TextboxStyle)target;
                        ((UIElement)ForgetVerification).PreviewMouseDown += new MouseButtonEventHandler(ForgetVerification_PreviewMouseDown);
                        ((UIElement)ForgetVerification).PreviewTouchDown += new EventHandler<TouchEventArgs>(ForgetVerification_PreviewTouchDown);
                        return;
                    }
                case 88:
                    {
                        ForgeterrorVC = (TextBox)target;
                        return;
                    }
                case 89:
                    {
                        TextForget = (TextboxStyle)target;
                        ((UIElement)TextForget).PreviewMouseDown += new MouseButtonEventHandler(TextForget_PreviewMouseDown);
                        ((UIElement)TextForget).PreviewTouchDown += new EventHandler<TouchEventArgs>(TextForget_PreviewTouchDown);
                        return;
                    }
                case 92:
                    {
                        ForgeterrorPhoneVC = (TextBox)target;
                        return;
                    }
                case 93:
                    {
                        NextStep = (Button)target;
                        NextStep.Click += new RoutedEventHandler(NextStep_Click);
                        return;
                    }
                case 94:
                    {
                        ForgetLoginNow = (TextBlock)target;
                        ForgetLoginNow.MouseLeftButtonDown += new MouseButtonEventHandler(ForgetLoginNow_MouseLeftButtonDown);
                        return;
                    }
                case 95:
                    {
                        GridStep = (Grid)target;
                        return;
                    }
                case 96:
                    {
                        StepImportPwd = (PasswordBox)target;
                        StepImportPwd.PreviewMouseDown += new MouseButtonEventHandler(StepImportPwd_PreviewMouseDown);
                        StepImportPwd.PreviewTouchDown += new EventHandler<TouchEventArgs>(StepImportPwd_PreviewTouchDown);
                        return;
                    }
                case 97:
                    {
                        this.StepNewImportPwd = (PasswordBox)target;
                        StepNewImportPwd.PreviewTouchDown += new EventHandler<TouchEventArgs>(StepNewImportPwd_PreviewTouchDown);
                        StepNewImportPwd.PreviewMouseDown += new MouseButtonEventHandler(StepNewImportPwd_PreviewMouseDown);
                        return;
                    }
                case 98:
                    {
                        this.txterror = (TextBlock)target;
                        return;
                    }
                case 99:
                    {
                        this.ResetPwd = (Button)target;
                        ResetPwd.Click += new RoutedEventHandler(ResetPwd_Click);
                        return;
                    }
                case 100:
                    {
                        SetPwdGrid = (Grid)target;
                        return;
                    }
                case 101:
                    {
                        this.SeterrorPwd = (TextBox)target;
                        return;
                    }
                case 102:
                    {
                        this.Set8Pwd = (TextBox)target;
                        return;
                    }
                case 103:
                    {
                        this.SetPwd = (PasswordBox)target;
                        SetPwd.PreviewMouseDown += new MouseButtonEventHandler(SetPwd_PreviewMouseDown);
                        SetPwd.PreviewTouchDown += new EventHandler<TouchEventArgs>(SetPwd_PreviewTouchDown);
                        return;
                    }
                case 104:
                    {
                        BtnSetPwd = (Button)target;
                        BtnSetPwd.Click += new RoutedEventHandler(BtnSetPwd_Click);
                        return;
                    }
                case 105:
                    {
                        ((TextBlock)target).MouseLeftButtonDown += new MouseButtonEventHandler(this.NowLogin_MouseLeftButtonDown);
                        return;
                    }
                case 106:
                    {
                        this.TextB = (TextBlock)target;
                        return;
                    }
                case 107:
                    {
                        ((TextBlock)target).MouseLeftButtonDown += new MouseButtonEventHandler(this.direct_MouseLeftButtonDown);
                        return;
                    }
                case 108:
                    {
                        this.GirdGif = (Grid)target;
                        return;
                    }
            }
            this._contentLoaded = true;
        }
        /// <summary>
        /// Connect
        /// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode, MethodImpl(MethodImplOptions.NoInlining), EditorBrowsable(EditorBrowsableState.Never)]
        void IStyleConnector.Connect(int connectionId, object target)
        {
            EventSetter eventSetter;
            switch (connectionId)
            {
                case 8:
                    {
                        ((StackPanel)target).MouseDown += new MouseButtonEventHandler(StackPanel_MouseDown);
                        return;
                    }
                case 9:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsDown_Click);
                        return;
                    }
                case 10:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsUp_Click);
                        return;
                    }
                case 11:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 12:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnReturn_Click);
                        return;
                    }
                case 13:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(Btnup_Click);
                        return;
                    }
                case 16:
                    {
                        eventSetter = new EventSetter();
                        eventSetter.Event = ListBoxItem.SelectedEvent;
                        eventSetter.Handler = new RoutedEventHandler(ListBoxItem_Selected);
                        ((Style)target).Setters.Add(eventSetter);
                        return;
                    }
                case 17:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(btnRemoveUser_Click);
                        return;
                    }
                case 21:
                    {
                        eventSetter = new EventSetter();
                        eventSetter.Event = ListBoxItem.SelectedEvent;
                        eventSetter.Handler = new RoutedEventHandler(ListRegion_ZH_Selected);
                        ((Style)target).Setters.Add(eventSetter);
                        return;
                    }
                case 32:
                    {
                        ((StackPanel)target).MouseDown += new MouseButtonEventHandler(this.StackPanel_MouseDown);
                        return;
                    }
                case 33:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(this.BtnRegionsDown_Click);
                        return;
                    }
                case 34:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(this.BtnRegionsUp_Click);
                        return;
                    }
                case 35:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(this.PART_EmptyText_TouchDown);
                        return;
                    }
                case 39:
                    {
                        eventSetter = new EventSetter();
                        eventSetter.Event = ListBoxItem.SelectedEvent;
                        eventSetter.Handler = new RoutedEventHandler(this.ListRegion_DL_Selected);
                        ((Style)target).Setters.Add(eventSetter);
                        return;
                    }
                case 42:
                    {
                        ((Image)target).MouseDown += new MouseButtonEventHandler(VerificationImg_MouseDown);
                        return;
                    }
                case 43:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 46:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 47:
                    {
                        ((Button)target).Click += new RoutedEventHandler(this.BtnCore_Click);
                        return;
                    }
                case 55:
                    {
                        ((StackPanel)target).MouseDown += new MouseButtonEventHandler(StackPanel_MouseDown);
                        return;
                    }
                case 56:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsDown_Click);
                        return;
                    }
                case 57:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsUp_Click);
                        return;
                    }
                case 58:
                    {
                        ((TextBlock)target).MouseDown += new MouseButtonEventHandler(PART_EmptyText_MouseDown);
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 62:
                    {
                        eventSetter = new EventSetter();
                        eventSetter.Event = ListBoxItem.SelectedEvent;
                        eventSetter.Handler = new RoutedEventHandler(ListRegion_ZC_Selected);
                        ((Style)target).Setters.Add(eventSetter);
                        return;
                    }
                case 65:
                    {
                        ((Image)target).MouseDown += new MouseButtonEventHandler(RegisterImg_MouseDown);
                        return;
                    }
                case 66:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 70:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 71:
                    {
                        ((Button)target).Click += new RoutedEventHandler(BtnCoreRegister_Click);
                        return;
                    }
                case 76:
                    {
                        ((StackPanel)target).MouseDown += new MouseButtonEventHandler(StackPanel_MouseDown);
                        return;
                    }
                case 77:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsDown_Click);
                        return;
                    }
                case 78:
                    {
                        ((ButtonBase)((ImageButton)target)).Click += new RoutedEventHandler(BtnRegionsUp_Click);
                        return;
                    }
                case 79:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 83:
                    {
                        eventSetter = new EventSetter();
                        eventSetter.Event = ListBoxItem.SelectedEvent;
                        eventSetter.Handler = new RoutedEventHandler(ListRegion_MM_Selected);
                        ((Style)target).Setters.Add(eventSetter);
                        return;
                    }
                case 86:
                    {
                        ((Image)target).MouseDown += new MouseButtonEventHandler(RetrieveImg_MouseDown);
                        return;
                    }
                case 87:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 90:
                    {
                        ((TextBlock)target).PreviewTouchDown += new EventHandler<TouchEventArgs>(PART_EmptyText_TouchDown);
                        return;
                    }
                case 91:
                    {
                        ((Button)target).Click += new RoutedEventHandler(BtnCoreForget_Click);
                        break;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// 静态函数，类的构造执行之前
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DrawViewLogin()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.Nd3DbXezCcH5Q();
            SoftKeyboard = AppDomain.CurrentDomain.BaseDirectory + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85066);
            NetworkConnectionFailed = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
        }

        /// <summary>
        /// 显示验证码错误提示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void apn()
        {
            Style style = (Style)this.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(82676));
            this.errorVC.Text = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85086)).ToString();
            this.importVerification.Style = style;
            this.errorVC.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 直接登录线程
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void apo()
        {
            bool flag = true;
            while (flag)
            {
                while (DrawView.GetInstance().IsUserLogin && DrawView.GetInstance().IsUserType)
                {
                    Application.Current.Dispatcher.Invoke(new Action(this.app));
                    flag = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 登录成功后打开课件管理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void app()
        {
            DrawView.GetInstance().m_pwd = this.LoginImportPwd.Password;
            DrawView.GetInstance().m_Id = this.LoginImportId.Text;
            CourseManager.GetInstance().m_isActivate = false;
            if (DrawView.GetInstance().m_Direct_login)
            {
                DrawView.GetInstance().m_IsMainForm = true;
            }
            DrawView.GetInstance().m_Direct_login = false;
            DrawView.GetInstance().m_Is_Courseware = true;
            DrawView.GetInstance().PreparingOpen = false;
            CourseManager.GetInstance().CourseManagment(false);
            this.InsertXml();
            base.Close();
        }

        /// <summary>
        /// 获取短信登录图形验证码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void apq()
        {
            try
            {
                JsonData jsonData = new JsonData();
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GET, EnumApiType.GenerateImgCode, null);
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(DrawViewLogin.fu.apw.aqy));
                }
                else
                {
                    bool isSucceed = jsonData.IsSucceed;
                    if (isSucceed)
                    {
                        DrawViewLogin.fx fx = new DrawViewLogin.fx();
                        fx.ari = this;
                        string data = jsonData.data;
                        JObject jobject = (JObject)JsonConvert.DeserializeObject(data);
                        this.SMSImgGuid = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85140)].ToString();
                        fx.Code = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85152)].ToString();
                        fx.Code = fx.Code.Substring(fx.Code.IndexOf(',') + 1, fx.Code.Length - (fx.Code.IndexOf(',') + 1));
                        if (this.importVerification == null)
                        {
                            return;
                        }
                        Application.Current.Dispatcher.Invoke(new Action(fx.arj));
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85164) + ex);
            }
        }


        /// <summary>
        /// 修改密码显示图形验证码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void apr()
        {
            try
            {
                DrawViewLogin.fy fy = new DrawViewLogin.fy();
                fy.ark = this;
                JsonData jsonData = new JsonData();
                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GET, EnumApiType.GenerateImgCode, null);
                if (jsonData == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(DrawViewLogin.fu.apw.aqz));
                }
                else
                {
                    string data = jsonData.data;
                    JObject jobject = (JObject)JsonConvert.DeserializeObject(data);
                    this.ResetImgGuid = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85140)].ToString();
                    fy.Code = jobject[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85152)].ToString();
                    fy.Code = fy.Code.Substring(fy.Code.IndexOf(',') + 1, fy.Code.Length - (fy.Code.IndexOf(',') + 1));
                    Application.Current.Dispatcher.Invoke(new Action(fy.arl));
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(85284) + ex);
            }
        }
    }
}
