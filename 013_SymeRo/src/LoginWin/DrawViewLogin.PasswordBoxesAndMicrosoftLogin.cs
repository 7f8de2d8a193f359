/*
 * Manages the login window's input boxes and its Microsoft 365 sign-in. Pressing or touching a
 * text or password box shows the btn_Close button on that box, hooks it to Btn_Click, hides
 * btn_Close on the sibling boxes of the same form, and focuses the sender; the touch variants also
 * close and reopen the on-screen keyboard through CommonMethod. A search box rebuilds the shared
 * Regions collection from souRegion and binds it to the region list named by the box. Sign-in
 * fetches a login URL from the server and opens it in a WebWinowLogin; that window calls
 * GetMicrosoftLoginInfo with code and state, which looks up a user id, logs in on the platform
 * and, on success, stores the reply and calls LoginSucceeed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json.Linq;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 的交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        #region 事件

        /// <summary>
        /// On the forgot-password form, a touch on TextForget makes its btn_Close the only one
        /// shown; Forgetphone and ForgetVerification lose theirs.
        /// </summary>
        private void TextForget_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Each box is reached through the Grid that ChildObject.GetChildObject returns for the
            // name grdMain, and only Button children named btn_Close are changed.
            Grid phoneGrid = ChildObject.GetChildObject<Grid>(this.Forgetphone, "grdMain");//账号
            foreach (var item in phoneGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            Grid verificationGrid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grdMain");//引用验证码

            foreach (var item in verificationGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            Grid textGrid = ChildObject.GetChildObject<Grid>(this.TextForget, "grdMain");

            foreach (var item in textGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        // The close button is wired each time it is shown, so it is ready to act
                        // on the box that now has focus.
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            // The sender is cast to TextboxStyle; focus is set only after the close buttons are
            // rearranged.
            var tb = sender as TextboxStyle;
            tb.Focus();
        }

        /// <summary>
        /// StepImportPwd and StepNewImportPwd are a pair: pressing one shows its own close button
        /// and hides the other's, so only the active box offers one.
        /// </summary>
        private void StepImportPwd_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid stepPwdGrid = ChildObject.GetChildObject<Grid>(this.StepImportPwd, "grdMain");

            foreach (var item in stepPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            // The second box of the pair is read from its own grdMain; its close button is hidden,
            // not removed.
            Grid grdMain = ChildObject.GetChildObject<Grid>(this.StepNewImportPwd, "grdMain");

            foreach (var item in grdMain.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            // Focus moves to the pressed PasswordBox after the buttons are set.
            var tb = sender as PasswordBox;
            tb.Focus();
        }

        /// <summary>
        /// The same as the mouse handler for StepImportPwd, plus the on-screen keyboard step at the
        /// end.
        /// </summary>
        private void StepImportPwd_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            Grid stepPwdGrid = ChildObject.GetChildObject<Grid>(this.StepImportPwd, "grdMain");

            foreach (var item in stepPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }
            Grid grdMain = ChildObject.GetChildObject<Grid>(this.StepNewImportPwd, "grdMain");

            foreach (var item in grdMain.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            var tb = sender as PasswordBox;
            tb.Focus();
            // CloseKeyboard runs before OpenKeyboard, and both run after Focus, so the keyboard is
            // reopened once the box already has focus.
            CommonMethod.CloseKeyboard();
            CommonMethod.OpenKeyboard();
        }

        /// <summary>
        /// The mirror of the StepImportPwd handler: here StepImportPwd's close button is hidden and
        /// StepNewImportPwd's is shown.
        /// </summary>
        private void StepNewImportPwd_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid stepPwdGrid = ChildObject.GetChildObject<Grid>(this.StepImportPwd, "grdMain");

            foreach (var item in stepPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            Grid grdMain = ChildObject.GetChildObject<Grid>(this.StepNewImportPwd, "grdMain");

            foreach (var item in grdMain.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            var tb = sender as PasswordBox;
            tb.Focus();
        }

        /// <summary>
        /// The touch form of the handler above, ending with the keyboard close-and-open step.
        /// </summary>
        private void StepNewImportPwd_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            Grid stepPwdGrid = ChildObject.GetChildObject<Grid>(this.StepImportPwd, "grdMain");

            foreach (var item in stepPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid grdMain = ChildObject.GetChildObject<Grid>(this.StepNewImportPwd, "grdMain");

            foreach (var item in grdMain.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            var tb = sender as PasswordBox;
            tb.Focus();
            CommonMethod.CloseKeyboard();
            CommonMethod.OpenKeyboard();
        }

        /// <summary>
        /// SetPwd is handled alone: its close button is shown and no other box is touched.
        /// </summary>
        private void SetPwd_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Unlike the other boxes, SetPwd's buttons sit in the child named gridText, not
            // grdMain.
            Grid setPwdGrid = ChildObject.GetChildObject<Grid>(this.SetPwd, "gridText");//新密码

            foreach (var item in setPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            var tb = sender as PasswordBox;
            tb.Focus();
        }

        /// <summary>
        /// The touch form of SetPwd_PreviewMouseDown, with the keyboard step added after focus.
        /// </summary>
        private void SetPwd_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            Grid setPwdGrid = ChildObject.GetChildObject<Grid>(this.SetPwd, "gridText");

            foreach (var item in setPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            var tb = sender as PasswordBox;
            tb.Focus();
            CommonMethod.CloseKeyboard();
            CommonMethod.OpenKeyboard();
        }

        /// <summary>
        /// On the register form, pressing the empty-text part shows Registerphone's close button
        /// and hides those of RegisterVerification and TextRegister.
        /// </summary>
        private void PART_EmptyText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Grid phoneGrid = ChildObject.GetChildObject<Grid>(this.Registerphone, "grdMain");//账号

            foreach (var item in phoneGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += new RoutedEventHandler(Btn_Click);
                    }
                }
            }

            Grid verificationGrid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grdMain");//引用验证码

            foreach (var item in verificationGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            Grid textGrid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grdMain");

            foreach (var item in textGrid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn_Close")
                    {
                        button.Visibility = Visibility.Hidden;

                    }
                }
            }

            // Here the sender is cast to TextBlock before focusing.
            var tb = sender as TextBlock;
            tb.Focus();
        }

        #endregion

        /// <summary>
        /// The dispatched action is empty, so the call only waits until the UI thread has run it.
        /// </summary>
        public void InitGetCPUID()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
            });
        }

        /// <summary>
        /// Touching the empty-text part only restarts the on-screen keyboard; no close buttons
        /// change.
        /// </summary>
        private void PART_EmptyText_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            CommonMethod.CloseKeyboard();
            CommonMethod.OpenKeyboard();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters are case-insensitive substring matches on the Chinese name, the country name
            // or the dialling code. An empty box matches every region, so the full list comes back.
            string soure = (e.OriginalSource as TextBox).Text.ToLower();
            // With no source list loaded, the handler leaves Regions and every region list as they
            // were.
            if (souRegion == null) return;
            // Regions is replaced with a new collection on each keystroke, which is why the
            // matching list's ItemsSource is assigned again below. Example: typing "Ch" gives
            // "ch", which matches a region whose Country is "China" or "Chile".
            Regions = new ObservableCollection<Region>
                (souRegion.Where(x =>
                x.Country_CN.ToLower().Contains(soure) ||
                x.Country.ToLower().Contains(soure) ||
                x.Code.ToLower().Contains(soure)).ToList());

            // The target list is picked by the search box's name (search_DL filters ListRegions_DL,
            // and so on).
            if ((e.OriginalSource as TextBox).Name.Contains("_DL"))
            {
                // The suffixes are tested in order and the first match wins; a box whose name has
                // none of them still updates Regions but rebinds no list.
                ListRegions_DL.ItemsSource = Regions;
            }
            else if ((e.OriginalSource as TextBox).Name.Contains("_ZH"))
            {
                ListRegions_ZH.ItemsSource = Regions;
            }
            else if ((e.OriginalSource as TextBox).Name.Contains("_ZC"))
            {
                ListRegions_ZC.ItemsSource = Regions;
            }
            else if ((e.OriginalSource as TextBox).Name.Contains("_MM"))
            {
                ListRegions_MM.ItemsSource = Regions;
            }



        }
        private void direct_Click(object sender, RoutedEventArgs e)
        {
            // Both arguments are passed as null, so direct_MouseLeftButtonDown runs here without a
            // sender or event data.
            direct_MouseLeftButtonDown(null, null);
        }
        /// <summary>
        /// Starts the Microsoft 365 sign-in: ask the server for its settings, read the login URL
        /// from the reply, then open the browser window on it.
        /// </summary>
        public void btnLogin_Micrsoft365_Click(object sender, RoutedEventArgs e)
        {
            //鍙戞櫙寰蒋宸︿晶璁よ瘉鍒颁綘鍜岀櫧鏉垮叧绯婚槻姹?
            JsonData jsonData_m = new JsonData();
            // A null reply or one with empty data is treated as a failed connection and only shows
            // a warning.
            jsonData_m = CommonHttpWebRequest.InvokWetPost(EnumApiMethod.GetWrokSurface, EnumApiType.Server);
            if (null == jsonData_m || string.IsNullOrEmpty(jsonData_m.data))
            {
                // The message box is shown through the application dispatcher, so it runs on the
                // UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxTs.SHowMessage("鏈嶅姟鍣ㄨ繛鎺ヨ秴鏃讹紝璇峰紓甯告湭鑳借繛鎺ヤ笂鏈嶅姟鍣?", CMessageBoxIcon.warning);
                });
            }
            else
            {
                string _login_url = string.Empty;
                try
                {
                    // The reply data is one JSON object; wrapping it in brackets makes a
                    // one-element array whose First is that object. Example: {"k":"v"} becomes
                    // [{"k":"v"}], and First["k"] gives "v". A missing key yields null and
                    // ToString throws.
                    _login_url = JArray.Parse("[" + jsonData_m.data.ToString() + "]").First[DrawView_CommonLib.Properties.Resources.S_51].ToString() ;
                }
                catch
                {

                }
                if (string.IsNullOrEmpty(_login_url))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxTs.SHowMessage("杩炴帴娌℃湁寮曞ぇ鍒版甯告湭鑳借幏鍙栫櫥闄嗕俊鎭紝璇疯仈绯昏璇曞摢閲岀殑閲嶈杩炴帴娌℃湁寮曞叆鎺ラ毦瑙ｉ櫎鎻愰槻鏋?", CMessageBoxIcon.warning);
                    });
                    return;
                }
                string Url = string.Format(_login_url);//鍙戞櫙寰蒋鐧婚檰椤?

                // RetUrlQuer is subscribed before Navigate and Show, so the handler is in place
                // before the page can return a code.
                WebWinowLogin windowLogin = new WebWinowLogin();
                windowLogin.RetUrlQuer += GetMicrosoftLoginInfo;
                windowLogin.wb.Navigate(Url);
                windowLogin.Show();
            }
        }

        /// <summary>
        /// Called back by the browser window with the code and state from the login page; it turns
        /// them into a platform login in two server calls.
        /// </summary>
        public void GetMicrosoftLoginInfo(string _code, string _state)
        {
            // The parameters go as a flat array of name and value pairs: "code" then its value,
            // "state" then its value.
            string[] Value_m = {
                "code",
                _code,
                "state",
                _state
            };
            JsonData jsonData_m = new JsonData();
            // The first call, to the Server API type, exchanges the code and state for a reply
            // holding the user id; an empty reply ends sign-in with no message.
            jsonData_m = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Api_Micrsoft365_login_callback, EnumApiType.Server, Value_m);
            if (null == jsonData_m || string.IsNullOrEmpty(jsonData_m.data))
            {
                return;
            }
            // This uses the same one-object-to-array parse as the URL step. Here a missing key or
            // bad JSON ends sign-in quietly.
            string UserId;
            try
            {
                UserId = JArray.Parse("[" + jsonData_m.data.ToString() + "]").First[DrawView_CommonLib.Properties.Resources.S_47].ToString();
            }
            catch
            {
                return;
            }

            // The user id from the first reply is the only parameter of the second call.
            string[] Value_p = {
                "userid",
                UserId
            };
            jsonData_m = new JsonData();
            // This login goes to the Platform API type, not the Server type used above; a null or
            // empty reply ends sign-in with no message.
            jsonData_m = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Login, EnumApiType.Platform, Value_p);
            if (null == jsonData_m || string.IsNullOrEmpty(jsonData_m.data))
            {
                return;
            }
            //登陆成功
            if (jsonData_m.IsSucceed)
            {
                // The reply data is stored in the shared CommonHttpWebRequest.Succes before
                // LoginSucceeed runs; if IsSucceed is false nothing is stored and no message is
                // shown.
                CommonHttpWebRequest.Succes = jsonData_m.data;
                LoginSucceeed();
            }
        }
    }
}
