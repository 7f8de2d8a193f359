/*
 * Handles the login window's input behaviour: picking and deleting remembered login names, adding
 * a new name to the remembered-user XML file, the Enter-key and window-drag shortcuts, a USB-drive
 * login, and showing or hiding the keyboard and clear buttons inside the input boxes. Most
 * handlers find a Grid inside a control's template with ChildObject.GetChildObject and a part
 * name. They then walk that Grid's children and set Visibility on the buttons whose Name matches.
 * The remembered users live in the shared Users collection, which ObjectSerializeToXml writes back
 * after each change. The USB login starts in OnSourceInitialized, which hooks WndProc; a
 * device-arrival message calls GetDrive, and GetDrive hands the first removable drive to copyFile,
 * which fills in the name and password.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Xml;
using Environment = System.Environment;
using MessageBox = System.Windows.MessageBox;

namespace SymeRo.LoginWin
{
    public partial class DrawViewLogin : Window
    {
        /// <summary>
        /// 选择登录名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            // 如果是用户,则选择对应的登录名
            if ((sender as ListBoxItem).DataContext is User)
            {
                // The clicked row's DataContext is the remembered User. Its Name goes into the
                // login box, and its Number and Code go into two TextBlocks found by part name
                // inside that box's template.
                User user = (sender as ListBoxItem).DataContext as User;
                LoginImportId.Text = user.Name;

                // 显示对应的管理员账号
                TextBlock number = ChildObject.GetChildObject<TextBlock>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(82648));
                number.Text = user.Number;
                // 显示用户编码
                TextBlock code = ChildObject.GetChildObject<TextBlock>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84530));
                code.Text = user.Code;
                bool remember = false;
                bool.TryParse(user.RememberPassword, out remember);
                // 右侧按钮状态及显示
                Grid LoginImportIdGrid = ChildObject.GetChildObject<Grid>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
                // Of the ImageButtons in the box's grid, the one matching the first name is shown
                // and the one matching the second is collapsed. This is the same state UpDispose
                // sets while the menu is closed, and the menu is closed just below.
                foreach (var item in LoginImportIdGrid.Children)
                {
                    if (item is ImageButton)
                    {
                        ImageButton btn = item as ImageButton;
                        if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84710))
                        {
                            btn.Visibility = Visibility.Visible;
                        }
                        else if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84728))
                        {
                            btn.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            // This runs for every selection, whether the row is a user or not, so picking any row
            // closes the drop-down.
            menuUserNew.IsOpen = false;

        }
        private void BtnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the drop-down first, so that UpDispose then sets the two arrow buttons from
            // the new IsOpen value.
            menuUserNew.IsOpen = !menuUserNew.IsOpen;
            UpDispose();
        }
        private void BtnKeyboard_Click(object sender, RoutedEventArgs e)
        {
            CommonMethod.OpenKeyboard();
        }

        /// <summary>
        /// This does not change the menu state; it only brings the arrow buttons back in line with
        /// whatever menuUserNew.IsOpen is now.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UpDispose();
        }
        private void Btnup_Click(object sender, RoutedEventArgs e)
        {
            // As with Grid_MouseDown, this only resyncs the arrow buttons with the current menu
            // state.
            UpDispose();
        }
        private void UpDispose()
        {
            // Keeps two ImageButtons in the login box in step with menuUserNew. The first is
            // visible only while the menu is closed and the second only while it is open, so when
            // both exist exactly one of them shows.
            Grid LoginImportIdGrid = ChildObject.GetChildObject<Grid>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportIdGrid.Children)
            {
                if (item is ImageButton)
                {
                    ImageButton btn = item as ImageButton;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84710))
                    {
                        btn.Visibility = BooleanVisibility(!menuUserNew.IsOpen);
                    }
                    else if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84728))
                    {
                        btn.Visibility = BooleanVisibility(menuUserNew.IsOpen);
                    }
                }

            }
        }
        /// <summary>
        /// 布尔转换为Visibility
        /// </summary>
        /// <param name="value">待处理布尔值</param>
        /// <returns>bool--Visibility</returns>
        private Visibility BooleanVisibility(bool value)
        {
            // true gives Visible and false gives Collapsed. Hidden is never returned, so a button
            // that is turned off also gives up its layout space.
            Visibility vility = Visibility.Collapsed;
            switch (value)
            {
                case true:
                    vility = Visibility.Visible;
                    break;
                default:
                    vility = Visibility.Collapsed;
                    break;
            }
            return vility;
        }

        /// <summary>
        /// 删除登录名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveUser_Click(object sender, RoutedEventArgs e)
        {
            // The row's DataContext is the user to delete. It is removed only when some entry has
            // a different Name, so the last remaining name is never deleted. For example, with
            // Users = [a], nothing happens; with [a, b], a is removed and the list of one is saved
            // to the XML file.
            User user = (sender as Button).DataContext as User;
            if (Users.Where(da => da.Name != user.Name).Count() > 0)
            {
                Users.Remove(user);
                ObjectSerializeToXml();
            }
        }
        /// <summary>
        /// 判断登录名是否存在
        /// 不存在增加登录名
        /// </summary>
        private void InsertXml()
        {
            //查找登陆文件
            if (!File.Exists(CommonVariable.s_TempFilePath + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84742)))
            {
                // When the login file is missing, it is first created empty and then overwritten
                // by Save with a declaration, a root element and one child element, and Users
                // starts as an empty collection. Disposing the created stream releases the file
                // handle before Save writes to the same path.
                File.Create(CommonVariable.s_TempFilePath + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84742)).Dispose();
                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration declaration = xmlDoc.CreateXmlDeclaration(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51832), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(4934), null);
                xmlDoc.AppendChild(declaration);
                XmlElement newElem = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84778));
                xmlDoc.AppendChild(newElem);
                XmlElement newRoot = xmlDoc.CreateElement(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84810));
                newElem.AppendChild(newRoot);
                xmlDoc.Save(CommonVariable.s_TempFilePath + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84742));
                Users = new ObservableCollection<User>();

            }
            // The remembered-password path comes from formatting the temp folder into a pattern,
            // so it may not be the file just created. If that path is missing, the method logs and
            // stops without adding the name.
            string s_RemeberPswFilePath = String.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84562), CommonVariable.s_TempFilePath);

            if (!File.Exists(s_RemeberPswFilePath))
            {
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84604));
                return;
            }
            try
            {
                // The file is read fresh to decide whether the typed name is new. A null result or
                // a null user list ends the method without logging.
                UsersOfHistory usersOfHistory = XmlHelper.XmlDeserializeToObject<UsersOfHistory>(s_RemeberPswFilePath);
                if (usersOfHistory == null || usersOfHistory.Users == null) return;
              
                // Names are compared with ==, so case and spaces must match exactly; " Tom" and
                // "tom" both count as new next to "Tom".
                bool flag = false;
                foreach (var user in usersOfHistory.Users)
                {
                    if (user.Name == LoginImportId.Text)
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag == false)
                {
                    // A new name gets the Number and Code currently shown in the login box's
                    // template. An empty name is dropped before anything is stored.
                    User users = new User();
                    users.Name = LoginImportId.Text;
                    TextBlock number = ChildObject.GetChildObject<TextBlock>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(82648));
                    users.Number = number.Text;
                    // 显示用户编码
                    TextBlock code = ChildObject.GetChildObject<TextBlock>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84530));
                    users.Code = code.Text;
                    if (string.IsNullOrEmpty(users.Name))
                    {
                        return;
                    }
                    // The new user goes to the front of the in-memory Users list, so it appears
                    // first in the drop-down. The whole list is then saved.
                    Users.Insert(0, users);
                    ObjectSerializeToXml();
                }


            }
            catch (Exception)
            {
                // Any failure in reading or deserializing the file, or in finding the template
                // parts, is logged and swallowed, so the caller carries on.
                DrawViewLog.WriteLog(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84666));
            }
        }
        /// <summary>
        /// 按回车键登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void win_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // PreviewKeyDown runs before the focused control sees the key, so Enter in any box
            // starts the same path as the login button, with a null sender and null args.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                BtnLogin_Click(null, null);
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove may only be called while the left button is pressed, so mouse-downs with
            // other buttons are ignored here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void VerificationImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the image forwards to the matching input handler with null arguments, so
            // that handler must not read its sender or event args.
            importVerification_PreviewMouseLeftButtonDown(null, null);
        }

        private void RegisterImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same forwarding as VerificationImg_MouseDown, for the register verification input.
            RegisterVerification_PreviewMouseLeftButtonDown(null, null);
        }

        private void RetrieveImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same forwarding, for the forgotten-password verification input.
            ForgetVerification_PreviewMouseLeftButtonDown(null, null);
        }
        /// <summary>
        /// u盘登录
        /// </summary>
        /// <param name="e"></param>

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The hook is added here because the window's HwndSource only exists once its native
            // handle has been created. Without the hook, no device-change messages would reach
            // WndProc and the USB login would never start.
            base.OnSourceInitialized(e);
            HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hwndSource != null)
                hwndSource.AddHook(new HwndSourceHook(WndProc));
        }
        /// <summary>
        /// 获取U盘盘符(接收U盘插入消息的方法)
        /// </summary>
        private void GetDrive()
        {
            // Only the first removable drive in the order GetDrives returns is used, and the loop
            // stops there. Its Name is the root path, for example E:\, and the file name searched
            // for on it is fixed.
            DriveInfo[] driveInfos = DriveInfo.GetDrives();
            foreach (DriveInfo driveInfo in driveInfos)
            {
                if (driveInfo.DriveType == DriveType.Removable)
                {
                    copyFile(driveInfo.Name.ToString(), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(84824));
                    break;
                }
            }
        }
        /// <summary>
        /// 处理U盘插入消息
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="IParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr IParam, ref bool handled)
        {
            try
            {
                // Only WM_DEVICECHANGE is examined, and within it only a device arrival does any
                // work; every other event type falls through. The hook returns zero and leaves
                // handled false, so WPF still processes the message.
                if (msg == DrawViewLogin.WM_DEVICECHANGE)
                {
                    switch (wParam.ToInt32())
                    {
                        case WM_DEVICECHANGE:
                            break;
                        case DBT_DEVICEARRIVAL:   //这里是识别U盘插入,0x8000是U盘插入的消息，0x8004是U盘删除的消息
                            GetDrive();
                            break;
                        case DBT_CONFIGCHANGECANCELED:
                            break;
                        case DBT_CONFIGCHANGED:
                            break;
                        case DBT_CUSTOMEVENT:
                            break;
                        case DBT_DEVICEQUERYREMOVE:
                            break;
                        case DBT_DEVICEQUERYREMOVEFAILED:
                            break;
                        case DBT_DEVICEREMOVECOMPLETE:
                            break;
                            
                        case DBT_DEVICEREMOVEPENDING:
                            break;
                            
                        case DBT_DEVICETYPESPECIFIC:
                            break;
                            
                        case DBT_DEVNODES_CHANGED:
                            break;
                            
                        case DBT_QUERYCHANGECONFIG:
                            break;
                        case DBT_USERDEFINED:
                            break;
                        default:
                            break;
                    }

                }
            }
            catch (Exception Err)
            {
                // Errors from the drive scan are shown in a message box instead of escaping into
                // the window's message loop.
                System.Windows.MessageBox.Show(Err.Message);
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// 从U盘读取登录文件并填写账号密码
        /// </summary>
        /// <param name="drivePath">U盘位置</param>
        /// <param name="types">类型</param>
        private void copyFile(string drivePath, string types)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(drivePath);

                // If the drive root cannot be listed, for example because the drive is not ready,
                // the method returns without logging anything.
                FileSystemInfo[] fileinfo = null;
                try
                {
                    // OrderBy()--对泛型集合进行排序 Name 按名称排序
                    fileinfo = directory.GetFileSystemInfos().OrderBy(a => a.Name).ToArray();
                }
                catch (Exception)
                {
                    return;
                }

                //遍历读取U盘目录下文件/文件夹
                foreach (FileSystemInfo fi in fileinfo)
                {
                    // The file is matched by the name the caller hands in (types); only the root
                    // folder of the drive is searched.
                    if (fi.Name == types)
                    {

                        // The whole file is read into the shared stringList using
                        // Encoding.Default, after the list has been cleared.
                        StreamReader file = new StreamReader(fi.FullName.ToString(), Encoding.Default);//读取U盘里文件 


                        string line; //逐行读取文件 
                        stringList.Clear();
                        while ((line = file.ReadLine()) != null)
                        {
                            stringList.Add(line.ToString());
                        }

                        // Only the first two lines of the file are used: line one is the login
                        // name, with tabs turned into spaces and the ends trimmed, and line two is
                        // the Base64 text of the encrypted password. stringList is cleared before
                        // each read, so stringList[0] and stringList[1] are the lines of this file.
                        // A file with fewer than two lines throws, and the outer catch logs the
                        // error.
                        string str = stringList[0].ToString().Replace('\t', ' ').Trim();//用户名

                        LoginImportId.Text = str;

                        //解密密码
                        byte[] encryptedPassword = Convert.FromBase64String(stringList[1]);
                        // The Base64 bytes are decrypted with AESEncryption and the keys field,
                        // then read as UTF-8.
                        byte[] dePassword = AESEncryption.AESDecrypt(encryptedPassword, keys);
                        string passwd = Encoding.UTF8.GetString(dePassword);
                        // Everything from the first NUL character on is dropped, so trailing zero
                        // padding never reaches the password box. For example, "abc\0\0\0" gives
                        // "abc", and a text with no NUL is used whole.
                        string[] word = passwd.Split('\0');
                        LoginImportPwd.Password = word[0];
                        // The timer ticks every 1000 ms, and OnTimedEventLogin stops it on its
                        // first tick. Each successful USB read therefore produces about one tick,
                        // one second later.
                        timerLogin.Enabled = true;
                        timerLogin.Interval = 1000;
                        timerLogin.Start();
                        // 定时器，USB登录口令
                        timerLogin.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventLogin);

                        file.Close();
                        file.Dispose();

                        // Returns after the first entry whose name matches, so later entries are
                        // never read.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a file with fewer than two lines, bad Base64 or a failed
                // decryption are logged as the full exception text.
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.ToString());
            }



        }
        private void OnTimedEventLogin(object source, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed of a System.Timers.Timer is raised on a pool thread, so any work on the
            // window must be queued through Dispatcher.BeginInvoke, which does not wait. Stopping
            // the timer here makes it fire once per start.
            Dispatcher.BeginInvoke(new Action(() =>
            {
            }));
            timerLogin.Stop();

        }

        /// <summary>
        /// 点击用户名 
        /// 内容获取焦点/显示键键盘按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginImportId_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

            // In the login-name box, the keyboard button is shown and wired to Btn_Click and every
            // Border is shown. The password box's keyboard button is then collapsed, and the name
            // box takes focus. PART_root_PreviewMouseDown does the reverse, so the keyboard button
            // moves between the two boxes.
            Grid LoginImportIdGrid = ChildObject.GetChildObject<Grid>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportIdGrid.Children)
            {
                if (item is ImageButton)
                {
                    ImageButton btn = item as ImageButton;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;

                    }
                }
                if (item is Border)
                {
                    Border border = item as Border;
                    border.Visibility = Visibility.Visible;
                }

            }
            //隐藏密码框键盘按钮
            Grid LoginImportPwdGrid = ChildObject.GetChildObject<Grid>(LoginImportPwd, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // sender must be a TextboxStyle; any other sender makes the cast null and Focus
            // throws.
            TextboxStyle textboxStyle = sender as TextboxStyle;
            textboxStyle.Focus();
        }

        private void LoginImportId_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // This is the touch version of LoginImportId_PreviewMouseDown with identical steps, so
            // any change to one should be made to both.
            Grid LoginImportIdGrid = ChildObject.GetChildObject<Grid>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportIdGrid.Children)
            {
                if (item is ImageButton)
                {
                    ImageButton btn = item as ImageButton;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;

                    }
                }
                if (item is Border)
                {
                    Border border = item as Border;
                    border.Visibility = Visibility.Visible;
                }

            }
            //隐藏密码框键盘按钮
            Grid LoginImportPwdGrid = ChildObject.GetChildObject<Grid>(LoginImportPwd, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportPwdGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            TextboxStyle textboxStyle = sender as TextboxStyle;
            textboxStyle.Focus();
        }

        /// <summary>
        /// 点击软键盘按钮时，打开键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            CommonMethod.OpenKeyboard();
            // Marking the event handled stops the routed Click from bubbling further up to the
            // parents of the keyboard button.
            e.Handled = true;
        }

        /// <summary>
        /// 点击密码框时获取焦点
        /// 显示密码框键盘按钮，隐藏用户名输入框图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_root_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // sender must be the PasswordBox, which takes focus and gets its keyboard button wired
            // to Btn_Click. The name box's keyboard button and its Borders are then collapsed, the
            // opposite of what the name-box handlers do.
            PasswordBox txb = sender as PasswordBox;
            txb.Focus();
            //显示键盘按钮

            Grid RegisteGrid = ChildObject.GetChildObject<Grid>(LoginImportPwd, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in RegisteGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;
                    }
                }
            }

            //用户名输入框图标隐藏

            Grid LoginImportIdGrid = ChildObject.GetChildObject<Grid>(LoginImportId, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in LoginImportIdGrid.Children)
            {
                if (item is ImageButton)
                {
                    ImageButton btn = item as ImageButton;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }

                //隐藏输入框
                if (item is Border)
                {
                    Border border = item as Border;
                    border.Visibility = Visibility.Collapsed;
                }
            }

        }

        private void importphone_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //手机号清除按钮
            Grid importphoneGrid = ChildObject.GetChildObject<Grid>(importphone, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importphoneGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;
                    }
                }
            }
            //关闭注册输入框x按钮
            Grid TextGrid = ChildObject.GetChildObject<Grid>(Text, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in TextGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            //关闭重置输入框x按钮
            Grid importVerificationGrid = ChildObject.GetChildObject<Grid>(importVerification, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importVerificationGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        private void importphone_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            //手机号清除按钮
            Grid importphoneGrid = ChildObject.GetChildObject<Grid>(importphone, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importphoneGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;
                    }
                }
            }
            //关闭注册输入框x按钮
            Grid TextGrid = ChildObject.GetChildObject<Grid>(Text, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in TextGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            //关闭重置输入框x按钮
            Grid importVerificationGrid = ChildObject.GetChildObject<Grid>(importVerification, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importVerificationGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // sender must be a TextboxStyle, or Focus throws on the null cast.
            TextboxStyle txb = sender as TextboxStyle;
            txb.Focus();
            CommonMethod.CloseKeyboard();
            CommonMethod.OpenKeyboard();
        }

        private void importVerification_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //重置邮箱清除按钮

            Grid importVerificationGrid = ChildObject.GetChildObject<Grid>(importVerification, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importVerificationGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;
                    }
                }
            }
            //关闭登录输入框x按钮
            Grid importphoneGrid = ChildObject.GetChildObject<Grid>(importphone, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importphoneGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            //关闭注册输入框x按钮
            Grid TextGrid = ChildObject.GetChildObject<Grid>(Text, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in TextGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            TextboxStyle txb = sender as TextboxStyle;
            txb.Focus();

        }

        private void importVerification_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            //重置邮箱清除按钮

            Grid importVerificationGrid = ChildObject.GetChildObject<Grid>(importVerification, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importVerificationGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Visible;
                        btn.Click += Btn_Click;
                    }
                }
            }
            //关闭登录输入框x按钮
            Grid importphoneGrid = ChildObject.GetChildObject<Grid>(importphone, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in importphoneGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }
            //关闭注册输入框x按钮
            Grid TextGrid = ChildObject.GetChildObject<Grid>(Text, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9048));
            foreach (var item in TextGrid.Children)
            {
                if (item is Button)
                {
                    Button btn = item as Button;
                    if (btn.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9070))
                    {
                        btn.Visibility = Visibility.Collapsed;
                    }
                }
            }

            TextboxStyle txb = sender as TextboxStyle;
            txb.Focus();
        }
    }
}
