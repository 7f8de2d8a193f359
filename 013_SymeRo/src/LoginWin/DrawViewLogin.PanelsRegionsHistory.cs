/*
 * Code-behind for the login window's panel switching, input filtering, region pickers and saved
 * user history. Clicks on "back to login" links reset the error styling and return to the login
 * panel, and the captcha clicks start background threads. The region list is loaded once from an
 * XML file into `souRegion` and `Regions` and bound to four dropdowns. Picking a region bumps its
 * use count, re-sorts `souRegion` and writes the region's code and number into the matching phone
 * field. The dropdown arrow helpers keep the up and down buttons in step with each popup's
 * `IsOpen` state.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using DrawView_CommonLib;
using DrawView_UIResource;
using System.IO;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// DrawViewLogin.xaml 的交互逻辑
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        /// <summary>
        /// 获取验证码
        /// </summary>
        private void ForgetVerification_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click starts a new thread, so the UI thread is not blocked while the captcha
            // request runs. Repeated clicks start more threads, and nothing here waits for or
            // cancels an earlier one.
            Thread th = new Thread(new ThreadStart(GetResetPasswordCaptcha));
            th.Start();
        }

        /// <summary>
        /// 获取注册的验证码
        /// </summary>
        private void RegisterVerification_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same pattern as the reset-password captcha: one new thread per click runs
            // `getVerification` off the UI thread.
            Thread th = new Thread(new ThreadStart(getVerification));
            th.Start();
        }

        /// <summary>
        /// 手机号只有数字
        /// </summary>
        private void importphone_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed with Shift is swallowed, because Shift with a top-row digit key
            // types a symbol. For example, Shift+D1 never reaches the text box.
            bool shiftDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0; // 判断Shift键是否按下
            if (shiftDown)
            {
                e.Handled = true;
                return;
            }
            // The only keys let through are D0–D9, NumPad0–NumPad9, Delete, Back, Tab and Enter.
            // Every other key is marked handled, including arrow keys and Home or End.
            if ((e.Key < Key.D0 || e.Key > Key.D9) && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9) && (e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Tab && e.Key != Key.Enter))
                e.Handled = true; // 其他键不作处理
        }

        /// <summary>
        /// Selecting the ID tab clears all login error visuals through `InitLogin`. It then
        /// re-enables the first Button found in `ButtonGrid` inside `Text` and resets its caption
        /// from the `Login_NowAction` resource.
        /// </summary>
        private void TabId_Selected(object sender, RoutedEventArgs e)
        {
            InitLogin();
            Grid ButtonGrid = ChildObject.GetChildObject<Grid>(Text, "ButtonGrid");
            if (ButtonGrid == null)
            {
                return;
            }
            foreach (Object childObj in ButtonGrid.Children)
            {
                if (childObj is Button)
                {
                    (childObj as Button).IsEnabled = true;
                    (childObj as Button).Content = this.FindResource("Login_NowAction").ToString();
                    // The method returns after the first Button child, so any later buttons in the
                    // grid keep their current state and content.
                    return;
                }
            }
        }

        /// <summary>
        /// Hides the two set-password warnings. Each "back to login" handler calls this before
        /// showing the login panel.
        /// </summary>
        public void InitStyle()
        {
            SeterrorPwd.Visibility = Visibility.Collapsed;
            Set8Pwd.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This handler, `NowLogin_MouseLeftButtonDown` and `ForgetLoginNow_MouseLeftButtonDown`
        /// run the same steps. They reset warnings, select the ID tab, show `LoginStack`, collapse
        /// the register, forget, step and set-password grids, and then call `InitText`. A change to
        /// the "return to login" behaviour must be made in all three.
        /// </summary>
        private void Run_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitStyle();
            // Selecting the tab raises `TabId_Selected`, so the login error state is also cleared
            // through `InitLogin`.
            TabId.IsSelected = true;
            LoginStack.Visibility = Visibility.Visible;
            GridRegister.Visibility = Visibility.Collapsed;
            GirdForget.Visibility = Visibility.Collapsed;
            GridStep.Visibility = Visibility.Collapsed;
            SetPwdGrid.Visibility = Visibility.Collapsed;
            InitText();
        }

        private void NowLogin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitStyle();
            TabId.IsSelected = true;
            LoginStack.Visibility = Visibility.Visible;
            GridRegister.Visibility = Visibility.Collapsed;
            GirdForget.Visibility = Visibility.Collapsed;
            GridStep.Visibility = Visibility.Collapsed;
            SetPwdGrid.Visibility = Visibility.Collapsed;
            InitText();
        }

        private void ForgetLoginNow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitStyle();
            TabId.IsSelected = true;
            LoginStack.Visibility = Visibility.Visible;
            GridRegister.Visibility = Visibility.Collapsed;
            GirdForget.Visibility = Visibility.Collapsed;
            GridStep.Visibility = Visibility.Collapsed;
            SetPwdGrid.Visibility = Visibility.Collapsed;
            InitText();
        }

        /// <summary>
        /// Resets the register panel to its no-error look. The error labels are collapsed, so they
        /// take no layout space. The phone and code boxes go back to the normal styles, and the
        /// phone container border gets the fixed default colour.
        /// </summary>
        private void InitRegister()
        {
            RegistererrorPhone.Visibility = Visibility.Collapsed;
            RegistererrorVC.Visibility = Visibility.Collapsed;
            RegistererrorPhoneVC.Visibility = Visibility.Collapsed;
            // `FindResource` throws if the key is missing, so these style keys must exist in the
            // window's resources.
            Style style = (Style)this.FindResource("WrongTextboxStyle");
            Registerphone.Style = style;
            Style style1 = (Style)this.FindResource("WrongTextboxStyle_1");
            RegisterVerification.Style = style1;
            Border bdphone = ChildObject.GetChildObject<Border>(TextRegister, "bd");
            if (bdphone != null)
                bdphone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
        }

        /// <summary>
        /// Resets the login panel's error look. The labels are set to Hidden rather than Collapsed,
        /// so they keep their space and the layout does not shift when an error appears.
        /// </summary>
        private void InitLogin()
        {
            TextMistake.Visibility = Visibility.Hidden;
            errorPhone.Visibility = Visibility.Hidden;
            errorVC.Visibility = Visibility.Hidden;
            SMSVC.Visibility = Visibility.Hidden;
            Style style = (Style)this.FindResource("WrongTextboxStyle");
            LoginImportId.Style = style;
            importphone.Style = style;
            Style style1 = (Style)this.FindResource("WrongTextboxStyle_1");
            importVerification.Style = style1;
            Style passStyle = (Style)this.FindResource("WrongPasswordStyle");
            LoginImportPwd.Style = passStyle;

            // The inner border named "bd" is looked up inside each templated control. When the
            // lookup returns null, for example before the template is applied, that border is
            // simply skipped.
            Border bd = ChildObject.GetChildObject<Border>(Text, "bd");
            if (bd != null)
                bd.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
            Border bdId = ChildObject.GetChildObject<Border>(LoginImportId, "bd");
            if (bdId != null)
                bdId.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
            Border bdPass = ChildObject.GetChildObject<Border>(LoginImportPwd, "bd");
            if (bdPass != null)
                bdPass.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));

        }

        /// <summary>
        /// Resets the forgot-password panel the same way as `InitLogin`: hidden labels, default
        /// styles, and the default border colour on the container, phone box and code box.
        /// </summary>
        private void InitForget()
        {
            ForgeterrorPhone.Visibility = Visibility.Hidden;
            ForgeterrorVC.Visibility = Visibility.Hidden;
            ForgeterrorPhoneVC.Visibility = Visibility.Hidden;
            Style style = (Style)this.FindResource("WrongTextboxStyle");
            Forgetphone.Style = style;
            Style style1 = (Style)this.FindResource("WrongTextboxStyle_1");
            ForgetVerification.Style = style1;
            Border bdphone = ChildObject.GetChildObject<Border>(TextForget, "bd");
            if (bdphone != null)
                bdphone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
            Border bd = ChildObject.GetChildObject<Border>(Forgetphone, "bd");
            if (bd != null)
                bd.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
            Border bdve = ChildObject.GetChildObject<Border>(ForgetVerification, "bd");
            if (bdve != null)
                bdve.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1e7ee"));
        }

        /// <summary>
        /// Restores the old-password and new-password boxes in the step panel to their base styles
        /// and hides the error text.
        /// </summary>
        private void InitStep()
        {
            txterror.Visibility = Visibility.Hidden;
            Style oldStyle = (Style)this.FindResource("WrongPasswordStyle");
            Style nowStyle = (Style)this.FindResource("WrongPasswordStyle_1");
            StepImportPwd.Style = oldStyle;
            StepNewImportPwd.Style = nowStyle;
        }

        /// <summary>
        /// 写入国家区域文件
        /// </summary>
        public void ObjectSerializeToXml_Regions()
        {
            // The file is stored under `CommonVariable.s_TempFilePath`. `GetRegions` reads the
            // same path, so the two methods must keep it identical.
            string regionPath = string.Format(@"{0}Temp\\Regions.xml", CommonVariable.s_TempFilePath);

            try
            {
                CountriesRegions countriesRegions = new CountriesRegions();
                // Saves `souRegion`, which `ListRegion` re-sorts by use count. The file therefore
                // keeps the most-used regions first for the next load.
                countriesRegions.Regions = souRegion.ToList();
                XmlHelper.ObjectSerializeToXml<CountriesRegions>(regionPath, countriesRegions);
            }
            catch (Exception)
            {
                // Any serialization failure is only logged, and the previous file contents stay as
                // they were on disk.
                DrawViewLog.WriteLog("写入国家文件错误");
            }
        }

        /// <summary>
        /// Loads the region list and binds it to the four region dropdowns. If the file is missing,
        /// the method returns without binding, and the dropdowns stay empty.
        /// </summary>
        private void GetRegions()
        {
            string regionPath = string.Format(@"{0}Temp\\Regions.xml", CommonVariable.s_TempFilePath);
            if (!File.Exists(regionPath))
            {
                DrawViewLog.WriteLog("国家文件不存在");
                return;
            }

            try
            {

                CountriesRegions countriesRegions = XmlHelper.XmlDeserializeToObject<CountriesRegions>(regionPath);

                // A null result or a null `Regions` list is treated as a bad file. The method
                // waits 500 ms, overwrites the file with the copy under the `资源` folder, and
                // deserializes once more. If the second read is also empty, it gives up without
                // binding.
                if (countriesRegions == null || countriesRegions.Regions == null)
                {
                    Thread.Sleep(500);
                    string source_path = string.Format(@"{0}资源\\国家.xml", CommonVariable.s_TempFilePath);
                    // `File.Copy` with overwrite set to true replaces the bad file. If the source
                    // is missing, the exception is caught below and only logged.
                    File.Copy(source_path, regionPath, true);
                    countriesRegions = XmlHelper.XmlDeserializeToObject<CountriesRegions>(regionPath);
                    if (countriesRegions == null || countriesRegions.Regions == null)
                    {
                        return;
                    }
                }
                // `souRegion` and `Regions` start as the same collection instance. The four
                // `ItemsSource` bindings share that instance, so all four dropdowns show the same
                // items.
                souRegion = Regions = new ObservableCollection<Region>(countriesRegions.Regions);
                ListRegions_ZH.ItemsSource = Regions;
                ListRegions_DL.ItemsSource = Regions;
                ListRegions_ZC.ItemsSource = Regions;
                ListRegions_MM.ItemsSource = Regions;
            }
            catch (Exception)
            {
                DrawViewLog.WriteLog("读取国家文件错误");
            }
        }

        private void ListRegion_ZH_Selected(object sender, RoutedEventArgs e)
        {
            ListRegion(sender, "ListRegions_ZH");
        }

        private void ListRegion_DL_Selected(object sender, RoutedEventArgs e)
        {
            ListRegion(sender, "ListRegions_DL");
        }
        private void ListRegion_ZC_Selected(object sender, RoutedEventArgs e)
        {
            ListRegion(sender, "ListRegions_ZC");
        }

        private void ListRegion_MM_Selected(object sender, RoutedEventArgs e)
        {
            ListRegion(sender, "ListRegions_MM");
        }

        /// <summary>
        /// Handles a pick in any of the four dropdowns. `type` is the dropdown name, and it decides
        /// which phone field's region panel is updated.
        /// </summary>
        public void ListRegion(Object sender, string type)
        {
            if ((sender as ListBoxItem).DataContext is Region)
            {
                Region item = (sender as ListBoxItem).DataContext as Region;
                // Only the first region with a matching `Country` has its `Record` counter
                // incremented. The loop stops there, so duplicate country entries do not all count
                // up.
                foreach (Region region in souRegion)
                {
                    //更新国家使用次数
                    if (region.Country == item.Country)
                    {
                        region.Record++;
                        break;
                    }
                }
                //排序
                souRegion = new ObservableCollection<Region>(souRegion.OrderByDescending(p => p.Record).ToList());
                // The DL panel is the default. A `type` that matches none of the four names
                // therefore updates the login phone field's panel.
                StackPanel stackPanel = ChildObject.GetChildObject<StackPanel>(importphone, "ListRegions_DL");

                if (type.Contains("ListRegions_DL"))
                {
                    stackPanel = ChildObject.GetChildObject<StackPanel>(importphone, "ListRegions_DL");
                }
                else if (type.Contains("ListRegions_ZH"))
                {
                    stackPanel = ChildObject.GetChildObject<StackPanel>(LoginImportId, "ListRegions_ZH");
                }
                else if (type.Contains("ListRegions_ZC"))
                {
                    stackPanel = ChildObject.GetChildObject<StackPanel>(Registerphone, "ListRegions_ZC");
                }
                else if (type.Contains("ListRegions_MM"))
                {
                    stackPanel = ChildObject.GetChildObject<StackPanel>(Forgetphone, "ListRegions_MM");
                }

                // Inside the chosen panel, the up arrow is made visible and the down arrow
                // collapsed. The `RegionRun` text gets the region's `Code`, and the `importphone`
                // text gets its `Number`.
                foreach (Object childObject in stackPanel.Children)
                {
                    if (childObject is DrawView_UIResource.ImageButton)
                    {
                        DrawView_UIResource.ImageButton imageButton = childObject as DrawView_UIResource.ImageButton;
                        if (imageButton.Name == "BtnRegionsUp")
                        {
                            imageButton.Visibility = Visibility.Visible;
                        }
                        else if (imageButton.Name == "BtnRegionsDown")
                        {
                            imageButton.Visibility = Visibility.Collapsed;
                        }
                    }
                    if (childObject is TextBlock)
                    {
                        TextBlock textblock = childObject as TextBlock;
                        if (textblock.Name == "RegionRun")
                        {
                            textblock.Text = item.Code;
                        }
                        if (textblock.Name == "importphone")
                        {
                            textblock.Text = item.Number;
                        }
                    }
                }

            }
            // All four popups are closed after every call, even when the sender's DataContext was
            // not a Region.
            menuRegions_ZH.IsOpen = false;
            menuRegions_DL.IsOpen = false;
            menuRegions_ZC.IsOpen = false;
            menuRegions_MM.IsOpen = false;
        }

        private void BtnRegionsDown_Click(object sender, RoutedEventArgs e)
        {
            // The dropdown is identified by the name of the button's parent panel. `Contains` is
            // used, so any name that includes one of the four keys matches.
            string type = ((sender as FrameworkElement).Parent as FrameworkElement).Name;
            if (type.Contains("ListRegions_DL"))
            {
                // This flips the popup's `IsOpen`. `RegionsDispose` must run after it so the
                // arrows reflect the new state.
                menuRegions_DL.IsOpen = menuRegions_DL.IsOpen ? false : true;
            }
            else if (type.Contains("ListRegions_ZH"))
            {
                menuRegions_ZH.IsOpen = menuRegions_ZH.IsOpen ? false : true;
            }
            else if (type.Contains("ListRegions_ZC"))
            {
                menuRegions_ZC.IsOpen = menuRegions_ZC.IsOpen ? false : true;
            }
            else if (type.Contains("ListRegions_MM"))
            {
                menuRegions_MM.IsOpen = menuRegions_MM.IsOpen ? false : true;
            }
            RegionsDispose(type);
        }


        /// <summary>
        /// Clicking the region panel itself only refreshes the arrow buttons from the current popup
        /// state. It does not open or close anything.
        /// </summary>
        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string type = (sender as FrameworkElement).Name;
            RegionsDispose(type);
        }

        private void BtnRegionsUp_Click(object sender, RoutedEventArgs e)
        {
            string type = ((sender as FrameworkElement).Parent as FrameworkElement).Name;
            RegionsDispose(type);
        }

        /// <summary>
        /// Finds the region panel for `type`, falling back to the DL panel. The up arrow gets
        /// `BooleanVisibility` of the negated `IsOpen`, and the down arrow gets `IsOpen` itself, so
        /// the two buttons always receive opposite inputs. If `type` matches none of the four
        /// names, the panel is found but neither button is changed.
        /// </summary>
        private void RegionsDispose(string type)
        {
            StackPanel stackPanel = ChildObject.GetChildObject<StackPanel>(importphone, "ListRegions_DL");
            if (type.Contains("ListRegions_DL"))
            {
                stackPanel = ChildObject.GetChildObject<StackPanel>(importphone, "ListRegions_DL");
            }
            else if (type.Contains("ListRegions_ZH"))
            {
                stackPanel = ChildObject.GetChildObject<StackPanel>(LoginImportId, "ListRegions_ZH");
            }
            else if (type.Contains("ListRegions_ZC"))
            {
                stackPanel = ChildObject.GetChildObject<StackPanel>(Registerphone, "ListRegions_ZC");
            }
            else if (type.Contains("ListRegions_MM"))
            {
                stackPanel = ChildObject.GetChildObject<StackPanel>(Forgetphone, "ListRegions_MM");
            }
            foreach (Object childObject in stackPanel.Children)
            {
                if (childObject is DrawView_UIResource.ImageButton)
                {
                    DrawView_UIResource.ImageButton imageButton = childObject as DrawView_UIResource.ImageButton;
                    if (imageButton.Name == "BtnRegionsUp")
                    {
                        if (type.Contains("ListRegions_DL"))
                        {
                            imageButton.Visibility = BooleanVisibility(!menuRegions_DL.IsOpen);
                        }
                        else if (type.Contains("ListRegions_ZH"))
                        {
                            imageButton.Visibility = BooleanVisibility(!menuRegions_ZH.IsOpen);
                        }
                        else if (type.Contains("ListRegions_ZC"))
                        {
                            imageButton.Visibility = BooleanVisibility(!menuRegions_ZC.IsOpen);
                        }
                        else if (type.Contains("ListRegions_MM"))
                        {
                            imageButton.Visibility = BooleanVisibility(!menuRegions_MM.IsOpen);
                        }

                    }
                    else if (imageButton.Name == "BtnRegionsDown")
                    {
                        if (type.Contains("ListRegions_DL"))
                        {
                            imageButton.Visibility = BooleanVisibility(menuRegions_DL.IsOpen);
                        }
                        else if (type.Contains("ListRegions_ZH"))
                        {
                            imageButton.Visibility = BooleanVisibility(menuRegions_ZH.IsOpen);
                        }
                        else if (type.Contains("ListRegions_ZC"))
                        {
                            imageButton.Visibility = BooleanVisibility(menuRegions_ZC.IsOpen);
                        }
                        else if (type.Contains("ListRegions_MM"))
                        {
                            imageButton.Visibility = BooleanVisibility(menuRegions_MM.IsOpen);
                        }

                    }
                }
            }
        }

        /// <summary>
        ///读取用户名
        /// </summary>
        private void GetUsersOfHistory()
        {
            // Loads the saved login history into `ListUser`. If the file does not exist, the list
            // is left unbound.
            string fullPath = string.Format(@"{0}Temp\\Users.xml", CommonVariable.s_TempFilePath);
            if (!File.Exists(fullPath))
            {
                DrawViewLog.WriteLog("用户历史名称文件不存在");
                return;
            }

            try
            {
                UsersOfHistory users_History = XmlHelper.XmlDeserializeToObject<UsersOfHistory>(fullPath);
                // A null result or a null `Users` list leaves `Users` and the list binding
                // untouched.
                if (users_History == null || users_History.Users == null)
                {
                    return;
                }
                Users = new ObservableCollection<User>(users_History.Users);
                foreach (User childUser in Users)
                {
                    // Entries saved without a region code get a fixed default `Code` and `Number`,
                    // so every listed user has values to show in the region fields.
                    if (string.IsNullOrEmpty(childUser.Code))
                    {
                        childUser.Code = "+86";
                        childUser.Number = "86";
                    }
                }
                ListUser.ItemsSource = Users;
            }
            catch (Exception)
            {
                DrawViewLog.WriteLog("读取用户名错误");
            }
        }

        /// <summary>
        /// Writes `Users` back to the history file, but only when the file already exists. Unlike
        /// the region save, this method never creates the file.
        /// </summary>
        public void ObjectSerializeToXml()
        {
            string fullPath = string.Format(@"{0}Temp\\Users.xml", CommonVariable.s_TempFilePath);
            if (!File.Exists(fullPath))
            {
                DrawViewLog.WriteLog("用户历史名称文件不存在");
                return;
            }
            try
            {
                UsersOfHistory user = new UsersOfHistory();
                // If `Users` was never loaded, `ToList` throws on null. The exception is caught
                // below and only logged, so nothing is written.
                user.Users = Users.ToList();
                XmlHelper.ObjectSerializeToXml<UsersOfHistory>(fullPath, user);
            }
            catch (Exception)
            {
                DrawViewLog.WriteLog("写入国家文件错误");
            }
        }
    }
}
