/*
 * Lists the removable drives as image radio buttons and lets the user write or delete a hidden
 * credential file on the root of a chosen drive. Loaddisk builds the buttons and fills `source`,
 * which maps each drive root to the number kept in its button's Tag. Btn_Checked and Btn_Click use
 * that Tag to find the drive again. ClaerBtnSet shows a drive's delete button when the file is
 * already there. WndProc listens for device-change messages: it reruns Loaddisk on arrival and
 * removes the buttons of vanished drives on removal.
 */
using DrawView_UIResource;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// SetULik.xaml 的交互逻辑
    /// </summary>
    public partial class SetULik : Window
    {
        /// <summary>
        /// Drive root name (e.g. "E:\") to the integer also stored as text in that drive's button
        /// Tag; every lookup from a button back to its drive goes through this map.
        /// </summary>
        private Dictionary<string, int> source;
        private bool BtnVisibility;
        private string sourcePath;

        public SetULik()
        {
            
            // Relative file name appended to a drive root; both writing and detecting the file
            // rely on this suffix, so it must be set before Loaddisk runs.
            sourcePath = @"\iBoard.Sec";
            InitializeComponent();
            Ulist = new List<string>();
            UlistD = new List<string>();
            source = new Dictionary<string, int>();
            // Needs InitializeComponent and the three collections above already in place, because
            // it touches the named panels and fills Ulist and source.
            this.Loaddisk();
            // ClaerBtnSet is run again after load because it looks inside each button's applied
            // template for the delete button.
            this.Loaded += SetULik_Loaded;
            this.MouseMove += VoteWindow_MouseMove;

        }
        #region USB监测
        //监测是否有USB插入
        public const int WM_DEVICECHANGE = 0x219; // 参见 http://msdn.microsoft.com/en-us/library/windows/desktop/aa363480(v=vs.85).aspx，winuser.h 
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_CONFIGCHANGECANCELED = 0x0019;
        public const int DBT_CONFIGCHANGED = 0x0018;
        public const int DBT_CUSTOMEVENT = 0x8006;
        public const int DBT_DEVICEQUERYREMOVE = 0x8001;
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVICEREMOVEPENDING = 0x8003;
        public const int DBT_DEVICETYPESPECIFIC = 0x8005;
        public const int DBT_DEVNODES_CHANGED = 0x0007;
        public const int DBT_QUERYCHANGECONFIG = 0x0017;
        public const int DBT_USERDEFINED = 0xFFFF;

        /// <summary>
        /// 监听USB
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource exists only once the window handle is created, which is why the hook
            // is added here rather than in the constructor.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        /// <summary>
        /// USB监听事件
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr IParam, ref bool handled)
        {
            try
            {
                if (msg == WM_DEVICECHANGE)
                {
                    // For WM_DEVICECHANGE the event type arrives in wParam; only arrival and
                    // remove-complete do any work.
                    switch (wParam.ToInt32())
                    {
                        case WM_DEVICECHANGE:

                            break;
                        case DBT_DEVICEARRIVAL:
                            {

                                // Loaddisk only adds buttons for drives not already shown, so
                                // rerunning it on every arrival leaves existing buttons as they
                                // are.
                                Loaddisk();
                            }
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

                            // A drive counts as gone when a name in Ulist no longer matches the
                            // Name of any current drive; such names are gathered in UlistD.
                            System.IO.DriveInfo[] driveIfo = System.IO.DriveInfo.GetDrives();
                            UlistD.Clear();
                            foreach (var item in Ulist)
                            {
                                var T = false;
                                foreach (var disk in driveIfo)
                                {
                                    if (item.ToString() == disk.Name)
                                    {
                                        T = true;
                                        break;
                                    }
                                }
                                if (T == false)
                                {
                                    UlistD.Add(item);
                                }
                            }
                            // Each vanished drive loses its button and its `source` entry; the
                            // inner break stops after the first match because the index shifts
                            // after Remove.
                            foreach (var item in UlistD)
                            {
                                for (int i = 0; i < WrapName.Children.Count; i++)
                                {
                                    if (item.ToString() == ((ImageRadioButton)WrapName.Children[i]).Content.ToString())
                                    {
                                        WrapName.Children.Remove(WrapName.Children[i]);
                                        source.Remove(item);
                                        break;
                                    }
                                }
                            }
                            if (UlistD.Count == 0)
                            {
                                UBackground.Visibility = Visibility.Visible;
                            }
                            LabelName.Content = Application.Current.FindResource(StaticString.SelectDisk).ToString();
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
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            // Returns zero and leaves handled false, so the window's normal message processing
            // still runs.
            return IntPtr.Zero;
        }
        #endregion

        private void VoteWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging anywhere on the window while the left button is held moves it.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
       
        private void SetULik_Loaded(object sender, RoutedEventArgs e)
        {

            ClaerBtnSet();

        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            string Sourcestr = null;
            // Finds the drive whose number equals this button's Tag; if none matches, Sourcestr
            // stays null and File.Exists returns false, so nothing is deleted.
            foreach (var item in source)
            {
                if (Convert.ToInt32(button.Tag) == item.Value)
                {
                    Sourcestr = item.Key + sourcePath;
                }
            }
            if (System.IO.File.Exists(Sourcestr))
            {
                System.IO.File.Delete(Sourcestr);
            }
            button.Visibility = Visibility.Collapsed;
            // Marked handled so the Click does not bubble further to the elements that contain
            // this button.
            e.Handled = true;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Drive roots that have been given a button; the removal handler compares it against the
        /// current drives.
        /// </summary>
        private List<string> Ulist;
        /// <summary>
        /// Scratch list refilled on each removal message with the drives that have disappeared.
        /// </summary>
        private List<string> UlistD;
        /// <summary>
        /// 加载U盘
        /// </summary>
        private void Loaddisk()
        {
            // Resets the view to the drive list and hides any earlier success or failure panel.
            WrapName.Visibility = Visibility.Visible;
            girdFailure.Visibility = Visibility.Collapsed;
            girdSucceed.Visibility = Visibility.Collapsed;
            ImageRadioButton rBtn1;
            System.IO.DriveInfo[] driveIfo = System.IO.DriveInfo.GetDrives();
            foreach (var disk in driveIfo)
            {
                if (disk.DriveType == System.IO.DriveType.Removable)
                {
                    // The first removable drive put into an empty panel gets number 0 and Tag "0";
                    // later drives are numbered from the current maximum.
                    if (WrapName.Children.Count == 0)
                    {
                        rBtn1 = new ImageRadioButton();
                        rBtn1.Width = 120; rBtn1.Height = 144;
                        rBtn1.normalSource = this.FindResource("usbImage") as BitmapImage;
                        rBtn1.Content = disk.Name;
                        rBtn1.Tag = "0";
                        rBtn1.Checked += Btn_Checked;
                        Ulist.Add(disk.Name);
                        rBtn1.Template = this.FindResource("U.ImageRadioButton") as ControlTemplate;
                        UBackground.Visibility = Visibility.Collapsed;
                        WrapName.Children.Add(rBtn1);
                        LabelName.Content = Application.Current.FindResource(StaticString.ChooseUDistributs).ToString();
                        source.Add(disk.Name, 0);
                    }
                    // Highest number in use, or -1 when `source` is empty. Example: with E:\
                    // stored as 0, inserting F:\ gives j = 0, then j++ gives F:\ the number 1 and
                    // Tag "1".
                    var j = source.Values.DefaultIfEmpty(-1).Max();
                    for (int i = 0; i < WrapName.Children.Count; i++)
                    {
                        // The body runs at most once, because of the break below; a button is
                        // added only if no existing button already shows this drive's name.
                        if (!WrapName.Children.OfType<ImageRadioButton>().Any(b => b.Content.ToString() == disk.Name))
                        {
                            rBtn1 = new ImageRadioButton();
                            rBtn1.Width = 120; rBtn1.Height = 144;
                            rBtn1.normalSource = this.FindResource("usbImage") as BitmapImage;
                            rBtn1.Content = disk.Name;
                            rBtn1.Checked += Btn_Checked;
                            j++;
                            if (!source.ContainsKey(disk.Name))
                            {
                                source.Add(disk.Name, j);
                            }
                            Ulist.Add(disk.Name);
                            rBtn1.Template = this.FindResource("U.ImageRadioButton") as ControlTemplate;
                            UBackground.Visibility = Visibility.Collapsed;
                            WrapName.Children.Add(rBtn1);
                            LabelName.Content = Application.Current.FindResource(StaticString.ChooseUDistributs).ToString();
                            rBtn1.Tag = j.ToString();
                        }
                        break;
                    }
                }
            }
            // Lets pending UI work run so the new buttons exist before ClaerBtnSet searches inside
            // them.
            App.DoEvents();
            ClaerBtnSet();
        }
        /// <summary>
        /// 判断U盘是否有分配的文件
        /// </summary>
        private void ClaerBtnSet()
        {
            foreach (var item in WrapName.Children)
            {
                // Looks up the Grid named "girdBtn" inside the button; while it is not found the
                // drive is skipped.
                Grid grid = ChildObject.GetChildObject<Grid>(item as UIElement, "girdBtn");
                if (grid != null)
                    foreach (var item1 in grid.Children)
                    {
                        if (item1 is Button)
                        {
                            Button btn = item1 as Button;
                            btn.Tag = (item as ImageRadioButton).Tag;
                            btn.Click += Btn_Click;
                            // The button's Content is the drive root, so the top-level entries of
                            // the drive are listed.
                            DirectoryInfo root = new DirectoryInfo((item as ImageRadioButton).Content.ToString());
                            FileSystemInfo[] files = null;
                            try
                            {
                                files = root.GetFileSystemInfos().OrderBy(x => x.Extension).ToArray();
                            }
                            catch (Exception)
                            {
                                // A drive that cannot be read ends the whole pass, so later drives
                                // in the panel are not checked in this call.
                                return;
                            }
                            foreach (FileSystemInfo fsi in files)
                            {
                                // Shows the delete button if any entry's full path contains the
                                // file name; the button is never hidden here.
                                if (fsi.FullName.Contains(sourcePath))
                                {
                                    btn.Visibility = Visibility.Visible;
                                }
                            }
                            // Only the first Button in the grid is wired up with the Tag and the
                            // handler.
                            break;
                        }
                    }
            }
        }

        /// <summary>
        /// 按钮选中分配U盘
        /// </summary>
        private void Btn_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is written unless the user is logged in; the message is shown instead.
                if (!DrawView.GetInstance().m_Islogin)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(ConnectionFailed);
                    }));
                    return;
                }
                string Sourcestr = null;
                // Maps the checked button's Tag back to its drive root, e.g. Tag "1" with F:\
                // stored as 1 gives "F:\" plus the file suffix.
                foreach (var item in source)
                {

                    ImageRadioButton radioButton = sender as ImageRadioButton;
                    if (Convert.ToInt32(radioButton.Tag) == item.Value)
                    {
                        Sourcestr = item.Key + sourcePath;
                    }
                }
                UBackground.Visibility = Visibility.Collapsed;
                string filepath = @"\iBoard_Param.dat";
                // The password is encrypted with this second string passed alongside it; the
                // ciphertext is stored as Base64 so it fits on one text line.
                byte[] enCodeKey = AESEncryption.AESEncrypt(DrawView.GetInstance().m_pwd, filepath);
                // The file holds exactly two lines: the user id, then the encrypted password.
                string[] list = { DrawView.GetInstance().m_Id, Convert.ToBase64String(enCodeKey) };
                // Deleting first matters because the file is left hidden, and opening an existing
                // hidden file with FileMode.Create is refused.
                if (File.Exists(Sourcestr))
                {
                    File.Delete(Sourcestr);
                }
                FileStream fs1 = new FileStream(Sourcestr, System.IO.FileMode.Create);
                StreamWriter writer = new StreamWriter(fs1); //创建写入文件 
                foreach (string item in list)
                {
                    writer.WriteLine(item); //开始写入值
                }
                writer.Flush();
                writer.Close();
                fs1.Close();
                // SetAttributes replaces all attributes, so the file ends up with only Hidden set.
                File.SetAttributes(Sourcestr, FileAttributes.Hidden);
                Sourcestr = "";
                girdSucceed.Visibility = Visibility.Visible;
                WrapName.Visibility = Visibility.Collapsed;
                LabelName.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is CryptographicException)
            {
                // Only I/O and cryptography errors lead to the failure panel; the drive list is
                // hidden and the label shown again.
                WrapName.Visibility = Visibility.Collapsed;
                girdFailure.Visibility = Visibility.Visible;
                LabelName.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Read once from the application resources when the type is first used, so a later change
        /// of resources does not update this text.
        /// </summary>
        private static string ConnectionFailed = Application.Current.FindResource(StaticString.ConnectioFailed).ToString();
    }
}
