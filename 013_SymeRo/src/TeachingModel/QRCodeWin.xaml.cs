/*
 * Renders every teaching page to a numbered JPEG in a new timestamped folder on the desktop, then
 * uploads those images on a worker thread and shows a QR code for the share address the server
 * returns. The constructor defers work to Loaded, which calls BuildQRCode. BuildQRCode writes the
 * images and sets the path field before starting Share, so Share can read them back from disk.
 * Share runs off the UI thread and sends every control change through Dispatcher.BeginInvoke,
 * ending on either the success view or one of three failure views. The open-folder handler also
 * reads path.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using DrawView_CommonLib;
using SymeRo.LoginWin;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using Microsoft.Win32;
using DrawView_UIResource;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// QRCodeWin.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodeWin : Window
    {
        /// <summary>
        /// 当前地址
        /// </summary>
        string path;

        /// <summary>
        /// 是否正在分享
        /// </summary>
        bool IsShare;

        /// <summary>
        /// 初始化
        /// </summary>
        public QRCodeWin()
        {
            // Empty until BuildQRCode sets it; both the upload thread and the open-folder handler
            // depend on that value.
            path = string.Empty;
            IsShare = false;
            InitializeComponent();
                       
            this.Width = CommonVariable.s_boundWidth;
            this.Height = CommonVariable.s_boundHeight;

            // Building waits for Loaded so that lblpath, imgshare and the other named controls
            // exist when they are touched.
            this.Loaded += new RoutedEventHandler(QRCodeWin_Loaded);
        }

        /// <summary>
        /// 加载时运行
        /// </summary>
        /// <param name="sender">无</param>
        /// <param name="e">无</param>
        void QRCodeWin_Loaded(object sender, RoutedEventArgs e)
        {
            //创建二维码
            BuildQRCode();
        }

        /// <summary>
        /// 创建二维码
        /// </summary>
        public void BuildQRCode()
        {
            // The folder name is the current time in filecreateTimeFormat, so each run normally
            // gets its own subfolder under the QRCodeDirName folder.
            string t_filepath = System.DateTime.Now.ToString(
                Properties_Resources.filecreateTimeFormat);

            path = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Trim()
                + @"\" + Application.Current.FindResource("QRCodeDirName").ToString() + @"\" + t_filepath;

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            else
            {
                DrawView.GetInstance().DeleteDir(path, true);
            }
            // Iterates over a copy of TeachingPages, so changes to the shared list during
            // rendering do not affect this loop.
            var v_tempList = new ObservableCollection<PageNode>(TeachingCommand.TeachingPages);
            // File numbers start at 1 and advance even when a page fails, so if page 2 of 3 fails
            // the folder holds 1.jpg and 3.jpg.
            int j = 1;
            int jm_pagecount = 0;
            foreach (PageNode t_model in v_tempList)
            {
                byte[] t_content;
                try
                {
                    t_content = BitmapHelp.InkConvertToBy(t_model);
                    BitmapHelp.SaveToFile(path + @"\" + j + ".jpg", t_content);
                    
                }catch(Exception e)
                {
                    DrawViewLog.WriteLog("生成图片失败：" + e.Message);
                    jm_pagecount++;
                }
                j++;
            }
            // The label shows the download prefix plus the top folder name, not the timestamped
            // subfolder.
            this.lblpath.Content = Properties_Resources.DownloadPath + Application.Current.FindResource("QRCodeDirName").ToString();

            //分享
            Shareaction();
        }


        /// <summary>
        /// 分享线程启动
        /// </summary>
        private void Shareaction()
        {
            // Uploading runs on its own thread so network waits do not freeze the window.
            Thread t_share = new Thread(Share);
            t_share.Start();
        }


        /// <summary>
        /// 二进制获取
        /// </summary>
        /// <param name="imagePath">文件路径</param>
        /// <returns>二进制流</returns>
        public static byte[] getImageByte(string imagePath)
        {
            // Reads the whole file into a buffer sized to its length with one Read call.
            System.IO.FileStream files = new System.IO.FileStream(imagePath, System.IO.FileMode.Open);
            byte[] imgByte = new byte[files.Length];
            files.Read(imgByte, 0, imgByte.Length);
            files.Close();
            return imgByte;
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender">无</param>
        /// <param name="e">无</param>
        private void lblopen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens this run's timestamped folder through the shell.
            System.Diagnostics.Process.Start(path);
            // Marking the event handled stops this MouseUp from bubbling on to ancestor handlers.
            e.Handled = true;
        }

        /// <summary>
        /// 关闭本窗口
        /// </summary>
        /// <param name="sender">无</param>
        /// <param name="e">无</param>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Any mouse-up that reaches this grid closes the window.
            this.Close();
        }

        /// <summary>
        /// 分享
        /// </summary>
        private void Share()
        {
            try
            {
                // Without a connection, the error image is shown and nothing is uploaded.
                if (!NetCore.IsConnectedInternet())
                {
                    App.Current.Dispatcher.BeginInvoke(new Action(ShareNotConnectedInternet));
                    return;
                }
                App.Current.Dispatcher.BeginInvoke(new Action(ShareConnectedInternet));

                IsShare = true;
                DirectoryInfo files = new DirectoryInfo(path);
                FileSystemInfo[] activityfiles = files.GetFileSystemInfos();
                // Sorting by creation time keeps the upload order the same as the write order
                // (1.jpg, 2.jpg, …), where name order would put 10.jpg before 2.jpg.
                activityfiles = activityfiles.OrderBy(f => f.CreationTime).ToArray();

                string[] paths = new string[activityfiles.Length];
                for (int k = 0; k < activityfiles.Length; k++)
                {
                    paths[k] = activityfiles[k].FullName;
                }
                // One slot per file, at the same index; a slot stays null when the server reply
                // has no true isOk.
                string[] uploadPaths = new string[paths.Length];//要上传的所有文件路径

                for (int i = 0; i < paths.Length; i++)
                {
                    // Each file's bytes go to invoke with EnumUpload.Upload and the reply is
                    // parsed as a JSON object; a null parse stops the whole share and shows the
                    // failure view.
                    JObject json = (JObject)JsonConvert.DeserializeObject(MenuToolCommand.GetInstance().invoke(getImageByte(paths[i]), EnumUpload.Upload));
                    if (json == null)
                    {
                        App.Current.Dispatcher.BeginInvoke(new Action(ShareFailConnectedInternet));                       
                        return;
                    }

                    if ((bool)json["isOk"])
                    {
                        // The returned fileUrl is stored at the file's index, so the final list
                        // keeps page order.
                        string path = json["fileUrl"].ToString();//最后再分享处进行处理
                        uploadPaths[i] = path;
                    }                    
                }
                          
                    // URLs are joined with ';' and the trailing separator is removed, so "a" and
                    // "b" become "a;b".
                    string last_path = string.Empty;
                    for (int i = 0; i < uploadPaths.Length; i++)
                    {
                        last_path += uploadPaths[i] + ";";
                    }
                    last_path = last_path.Substring(0, last_path.Length - 1);


                    if (last_path.Length > 0)
                    {
                        //请求接口拼接路径返回一个请求地址
                        string rootPath = MenuToolCommand.JointPathInterface;

                        // The request is built from these parts in order: interface root, CPU id,
                        // separator, user name, separator, joined URLs, separator, and an empty
                        // final part.
                        string[] strArray1 = new string[]
                        {
                        rootPath, CommonVariable.s_CpuID, CommonVariable.gs_InterUrlSplit, CommonVariable.gs_userName,
                        CommonVariable.gs_InterUrlSplit, last_path, CommonVariable.gs_InterUrlSplit, ""
                        };

                        string content = MenuToolCommand.GetInstance().InvokeWebGetPost(strArray1);
                        // An empty reply means no share address, so the address-failure view is
                        // shown.
                        if (string.IsNullOrEmpty(content))
                        {
                            App.Current.Dispatcher.BeginInvoke(new Action(ShareFailGetAddress));
                            return;
                        }
                        // The reply is prefixed with the interface root to make the full address
                        // encoded in the QR code.
                        content = rootPath + content;
                        // Back on the UI thread: show the success label, draw a 500×500 QR code,
                        // hide the loading icon and clear IsShare.
                        App.Current.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            lblsucceed.Visibility = Visibility.Visible;
                            lblerror.Visibility = Visibility.Collapsed;
                            this.imgshare.Source = MenuToolCommand.GetInstance().createQRCode(content, 500, 500);
                            loading_icon.Visibility = Visibility.Collapsed;
                            imgshare.Visibility = Visibility.Visible;
                            IsShare = false;
                        }));
                    }
                
            }
            catch (Exception e)
            {
                // Any exception during upload or the request is logged and shown with the same
                // failure view as a null upload reply.
                DrawViewLog.WriteLog("分享失败：" + e.Message);
                App.Current.Dispatcher.BeginInvoke(new Action(ShareFailConnectedInternet));
            }
        }

        /// <summary>
        /// 没有网络情况下分享
        /// </summary>
        private void ShareNotConnectedInternet()
        {
            // The no-network, upload-failure and address-failure views set identical UI state:
            // error label, ErrorconnectQRCodePath image, loading icon hidden.
            lblsucceed.Visibility = Visibility.Collapsed;
            lblerror.Visibility = Visibility.Visible;
            this.imgshare.Source = (BitmapImage)this.FindResource("ErrorconnectQRCodePath");
            loading_icon.Visibility = Visibility.Collapsed;
            imgshare.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 连接网络情况下开始分享
        /// </summary>
        private void ShareConnectedInternet()
        {
            // Runs through the dispatcher after the connectivity check passes; Share also sets
            // IsShare directly on the worker thread.
            IsShare = true;
        }

        /// <summary>
        /// 有网络情况下分享失败
        /// </summary>
        private void ShareFailConnectedInternet()
        {
            // Used both for a null upload reply and for any exception thrown in Share.
            lblsucceed.Visibility = Visibility.Collapsed;
            lblerror.Visibility = Visibility.Visible;
            this.imgshare.Source = (BitmapImage)this.FindResource("ErrorconnectQRCodePath");
            loading_icon.Visibility = Visibility.Collapsed;
            imgshare.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 获取分享地址失败
        /// </summary>
        private void ShareFailGetAddress()
        {
            // Shown when the share-address request returns null or an empty string.
            lblsucceed.Visibility = Visibility.Collapsed;
            lblerror.Visibility = Visibility.Visible;
            this.imgshare.Source = (BitmapImage)this.FindResource("ErrorconnectQRCodePath");
            loading_icon.Visibility = Visibility.Collapsed;
            imgshare.Visibility = Visibility.Visible;
        }
    }
}
