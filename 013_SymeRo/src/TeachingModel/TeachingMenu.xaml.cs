/*
 * A WPF menu control for the teaching view that toggles its help, QR-code, save and print popups,
 * opens the about and licence dialogs, and exports or prints the teaching pages. Each export first
 * has MenuToolCommand render the pages as images into a temp folder. It then turns that folder
 * into an IWB, PPT, PDF or image file, or prints it. Printing goes through one shared
 * PrintDocument whose page handler prints the next image from the Temp1 folder on each call,
 * tracked by printPageIndex. Sharing uploads the rendered images on a background thread, posts the
 * returned addresses, and shows the result as a QR code.
 */
namespace SymeRo.TeachingModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Shapes;
    using System.Windows.Markup;
    using System.Threading;
    using System.Printing;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents.Serialization;
    using System.Windows.Input.Manipulations;
    using System.Windows.Ink;
    using SymeRo.SaveOpen;
    using Microsoft.Office.Core;
    using Microsoft.Win32;
    using Microsoft.Office.Interop.PowerPoint;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Diagnostics.Eventing.Reader;
    using System.Linq;
    using System.Runtime.InteropServices;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using SymeRo.DrawViewPage;
    using DrawView_UIResource;
    using DrawView_CommonLib;

    /// <summary>
    /// TeachingMenu.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingMenu : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set while a share is running, so that btnShare_Click only toggles the popup instead of
        /// starting a second upload; cleared on every outcome of Shareaction.
        /// </summary>
        private bool IsShare;
        /// <summary>
        /// A single PrintDocument is reused by both print buttons, so its handlers and paper size
        /// are set once in the constructor.
        /// </summary>
        private PrintDocument printDocument;
        /// <summary>
        /// Index into the creation-ordered Temp1 files of the next image to print; reset to 0 by
        /// BeginPrint and advanced by one per PrintPage call.
        /// </summary>
        private int printPageIndex;

        public TeachingMenu()
        {
            // Starts with no share in progress, so the first share click starts an upload.
            this.IsShare = false;
            printDocument = new PrintDocument();
            InitializeComponent();
            // The PaperSize sizes are in hundredths of an inch, so this page is A4, 8.27 by 11.69
            // inches. It is set after the document is created and before any Print call.
            printDocument.DefaultPageSettings.PaperSize = new PaperSize("第十三格", 827, 1169);
            // Print calls this handler once per page until it leaves HasMorePages false.
            printDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
            // Reset at the start of every print job, so a second job starts again with the first
            // image and does not continue from where the last one stopped.
            printDocument.BeginPrint += (s, ev) => printPageIndex = 0;

        }
        #region material popup
        /// <summary>
        /// File click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            // The popups are kept mutually exclusive: the other four are closed and only the file
            // menu is toggled, so a second click closes it.
            popuphelp.IsOpen = false;
            popupQRCode.IsOpen = false;
            popupMenuSave.IsOpen = false;
            popupMenuPrint.IsOpen = false;
            popupfileMenu.IsOpen = !popupfileMenu.IsOpen;

            // Marks the click handled so it does not route on to parent elements.
            e.Handled = true;
        }

        /// <summary>
        /// Help click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuHelp_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the file menu: the other popups are closed and the help popup is
            // toggled.
            popupfileMenu.IsOpen = false;
            popupQRCode.IsOpen = false;
            popupMenuSave.IsOpen = false;
            popupMenuPrint.IsOpen = false;
            popuphelp.IsOpen = !popuphelp.IsOpen;
            e.Handled = true;
        }

        /// <summary>
        /// instructional Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInstructions_Click(object sender, RoutedEventArgs e)
        {
            // Closes help, save and print and toggles the QR-code popup; the file menu's state is
            // left as it was.
            popuphelp.IsOpen = false;
            popupMenuSave.IsOpen = false;
            popupMenuPrint.IsOpen = false;
            popupQRCode.IsOpen = !popupQRCode.IsOpen;
            e.Handled = true;
        }

        /// <summary>
        /// about us Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWithRegardTo_Click(object sender, RoutedEventArgs e)
        {
            // Desktop popups are closed before the modal about window opens, so none stays open
            // behind it.
            MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
            WinAboutUs win = new WinAboutUs();
            win.ShowDialog();
            e.Handled = true;
        }

        /// <summary>
        /// cooperation Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShare_Click(object sender, RoutedEventArgs e)
        {
            // The share popup's new state is taken from popupQRCode rather than from its own
            // state.
            popupShareQRCode.IsOpen = !popupQRCode.IsOpen;
            e.Handled = true;
            // While an upload is in progress, a repeated click only toggles the popup and does not
            // start another share.
            if (IsShare == true)
            {
                return;
            }
            else
            {
                // The loading icon replaces the QR image until Shareaction finishes and swaps them
                // back.
                this.loading_icon.Visibility = System.Windows.Visibility.Visible;
                this.imgshare.Visibility = System.Windows.Visibility.Hidden;
                // The handler is removed before it is added, so repeated shares keep a single
                // subscription. BuildQRCode is expected to raise ShareAction once the pages
                // are written to the Share folder.
                MenuToolCommand.GetInstance().ShareAction -= Shareaction;
                MenuToolCommand.GetInstance().ShareAction += Shareaction;
                MenuToolCommand.GetInstance().BuildQRCode();
            }

        }

        /// <summary>
        /// 图片上传
        /// </summary>
        private void Shareaction()
        {
            // The uploads and the post are network calls, so they run on a new thread. Every UI
            // change and every failure message goes through the application Dispatcher.
            new System.Threading.Thread(() =>
            {//多线程异步
                try
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        this.IsShare = true;
                    }));
                    // IsShare is set directly on this thread and again via the Dispatcher. The
                    // success path, the failure paths and the catch below clear it.
                    this.IsShare = true;
                    //拿到要上传的文件路径
                    DirectoryInfo Folder = new DirectoryInfo(CommonVariable.s_TempFilePath + "Share\\");
                    // Files are sorted by creation time, so pages are uploaded in the order they
                    // were rendered to the folder.
                    FileSystemInfo[] fileInfo = Folder.GetFileSystemInfos();
                    fileInfo = fileInfo.OrderBy(f => f.CreationTime).ToArray();
                    string[] fils = new string[fileInfo.Length];
                    for (int i = 0; i < fileInfo.Length; i++)
                    {
                        fils[i] = fileInfo[i].FullName;
                    }

                    //获取的数组为URL命名
                    string[] urls = new string[fils.Length];

                    //完成第一个步骤上传到服务器并返回文件路径，
                    for (int i = 0; i < fils.Length; i++)
                    {
                        // Each file is read whole and sent to the upload service. The JSON reply
                        // gives Success and, on success, the stored address in Value.
                        JObject json = (JObject)JsonConvert.DeserializeObject(MenuToolCommand.GetInstance().invoke(getImageByte(fils[i]), EnumUpload.ClickUpload));

                        // A null reply is treated as a network failure. The whole share stops at
                        // this file, and the files after it are not uploaded.
                        if (json == null)
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                string NetworkConnectionFailed = System.Windows.Application.Current.FindResource("AdminNetworkConnectionFailed").ToString();
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                                this.IsShare = false;
                            }));
                            return;
                        }

                        // When Success is false, urls[i] stays null and adds an empty segment. For
                        // example, replies a, failed, c give "a;;c;", which the trim below turns
                        // into "a;;c".
                        if ((bool)json["Success"])
                        {
                            string url = json["Value"].ToString();
                            urls[i] = url;
                        }
                    }

                    //第一个完成之后拿到路径之后进行第二步保存
                    string savepath = string.Empty;
                    for (int i = 0; i < urls.Length; i++)
                    {
                        // Addresses are joined with a trailing ';' after each one, which the next
                        // step removes.
                        savepath += urls[i] + ';';
                    }
                    // With no files in the folder, savepath is empty and Substring(0, -1) throws.
                    // The catch below then shows the failure message, hides the loading icon and
                    // clears IsShare.
                    savepath = savepath.Substring(0, savepath.Length - 1);

                    //拿到路径之后进行第二次相对服务器请求保存，保存的是地址是文件的路径，
                    if (savepath.Length > 0)
                    {
                        // The array holds query fragments and values in order: the machine ID
                        // follows MachineID=, the joined addresses follow &Content=, and UserName
                        // is left empty.
                        string[] posts = {
                            "MachineID=",CommonVariable.s_MacID,"PLACEHOLDER_PARAM","PLACEHOLDER_VALUE","&Content=", savepath, "&UserName=",
                            string.Empty
                        };
                        string content = MenuToolCommand.GetInstance().InvokeWebGetPost(posts);
                        // An empty or null reply from the save request counts as a network
                        // failure; the message is shown on the UI thread.
                        if (string.IsNullOrEmpty(content))
                        {
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                string NetworkConnectionFailed = System.Windows.Application.Current.FindResource("AdminNetworkConnectionFailed").ToString();
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                                this.IsShare = false;
                            }));
                            return;
                        }
                        // The returned key is appended to a fixed address, and that full string is
                        // what the QR code encodes.
                        content = "https://app.lierda.com/?k=" + content;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            // The 128 by 128 QR image replaces the loading icon, and IsShare is
                            // cleared so the next click can share again.
                            this.imgshare.Source = MenuToolCommand.GetInstance().createQRCode(content, 128, 128);
                            this.loading_icon.Visibility = System.Windows.Visibility.Hidden;
                            this.imgshare.Visibility = System.Windows.Visibility.Visible;
                            this.IsShare = false;
                        }));

                    }
                }
                catch (Exception ce)
                {
                    // Any exception in reading, uploading or posting ends up here. The message is
                    // shown, the loading icon is hidden and IsShare is cleared on the UI thread.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        string NetworkConnectionFailed = System.Windows.Application.Current.FindResource("AdminNetworkConnectionFailed").ToString();
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        this.loading_icon.Visibility = System.Windows.Visibility.Hidden;
                        this.IsShare = false;
                    }));
                }
            }).Start();
        }

        /// <summary>
        /// Reads the file at imagePath into one byte array sized to its length. Shareaction uses it
        /// to get each upload's body.
        /// </summary>
        public static byte[] getImageByte(string imagePath)
        {
            FileStream files = new FileStream(imagePath, FileMode.Open);
            byte[] imgByte = new byte[files.Length];
            files.Read(imgByte, 0, imgByte.Length);
            files.Close();
            return imgByte;
        }


        /// <summary>
        /// Active Licence Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLicenceActive_Click(object sender, RoutedEventArgs e)
        {
            // An activated copy shows its registration keys; otherwise the activation window opens
            // with this machine's code.
            if (CommonMethod.IsActivate())
            {
                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                ActiveSuccessed activeSuc = new ActiveSuccessed();
                // The register info is re-read before display, so the shared
                // CommonVariable.registerInfo is refreshed as a side effect.
                CommonVariable.registerInfo = CommonMethod.GetRegisterInfo();
                activeSuc.lblCode.Text = this.FindResource("Code").ToString() + ":" + CommonVariable.registerInfo.Keys;
                activeSuc.ShowDialog();
            }
            else
            {
                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                Activate activeWindow = new Activate();
                activeWindow.ShowInTaskbar = false;
                // The activation window is labelled with the machine ID. Its previous button is
                // collapsed, since it is opened here on its own and not as a step of a sequence.
                activeWindow.lblAddr.Content = this.FindResource("MachineCode").ToString() + ":" + CommonVariable.s_MacID;
                (activeWindow.btnPrevious as UIElement).Visibility = System.Windows.Visibility.Collapsed;
                activeWindow.ShowDialog();
            }
            e.Handled = true;
        }
        #endregion material popup

        /// <summary>
        /// 保存PPT文件
        /// </summary>
        /// <param name="imgfilename"></param>
        /// <param name="pptfilename"></param>
        public void SavePPT(string imgfilename, string pptfilename)
        {
            // Builds a PowerPoint file with one blank slide per image in the imgfilename folder,
            // each picture placed at the slide's top left at 800 by 600.
            string filename = pptfilename;
            // A COM instance is created from the class ID and cast to the PowerPoint Application
            // interface. Quit at the end closes it again.
            Microsoft.Office.Interop.PowerPoint.Application appl = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("{91493441-5A91-11CF-8700-00AA0060263B}")));
            // Any existing file at the target is deleted first, so SaveAs writes a new file.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            // msoFalse creates the presentation without a window.
            Presentation persen = appl.Presentations.Add(MsoTriState.msoFalse);
            
            List<string> tempPicList = new List<string>();//读取图片绝对路径集合
            DirectoryInfo Folder = new DirectoryInfo(imgfilename);
            FileSystemInfo[] fileInfo = Folder.GetFileSystemInfos();
            fileInfo = fileInfo.OrderBy(f => f.CreationTime).ToArray();
            string[] fils = new string[fileInfo.Length];

            for (int i = 0; i < fileInfo.Length; i++)
            {
                tempPicList.Add(fileInfo[i].FullName);
                // Each slide is inserted at position 1. Since all slides are blank, the count
                // matches the number of images, and the loop below fills them in slide order.
                persen.Slides.Add(1, PpSlideLayout.ppLayoutBlank);
            }
            int j = 0;
            foreach (Slide sld in persen.Slides)
            {
                string s = tempPicList[j].ToString();
                // Arguments are: not linked to the file, saved with the document, left 0, top 0,
                // width 800, height 600.
                sld.Shapes.AddPicture(s, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 0, 800, 600);
                j++;
            }

            PpSaveAsFileType oSaveAsType;
            oSaveAsType = Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault;
            // Saves in the default format of the running PowerPoint, then closes the presentation
            // and quits the application.
            persen.SaveAs(filename, oSaveAsType, MsoTriState.msoFalse);
            persen.Close();
            appl.Quit();
        }

        #region material save
        /// <summary>
        /// CaptureScreen
        /// </summary>
        private void CaptureScreen()
        {
        }
        /// <summary>
        ///打印 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            List<string> tempPicList = new List<string>();//读取图片绝对路径集合
            // Each file in Temp1 is printed on its own page, in creation order, and HasMorePages
            // is set while files remain.
            DirectoryInfo Folder = new DirectoryInfo(CommonVariable.s_TempFilePath + "Temp1\\");
            // The folder is listed again on every PrintPage call. Its contents must not change
            // during a print job, or printPageIndex would point to a different file.
            FileSystemInfo[] fileInfo = Folder.GetFileSystemInfos();
            fileInfo = fileInfo.OrderBy(f => f.CreationTime).ToArray();
            string[] fils = new string[fileInfo.Length];
            float startY = 0;
            float startX = 0;

            // The loop starts at printPageIndex and breaks after one image, so each call prints
            // exactly one page.
            for (int i = printPageIndex; i < fileInfo.Length; i++)
            {
                System.Drawing.Image image = System.Drawing.Image.FromFile(fileInfo[i].FullName);
                //计算图像的大小
                int width = image.Width;
                int height = image.Height;
                // Fits the image to the printable area by its limiting side. For example, a 1600
                // by 1200 image in an 800 by 1100 area gives ratios 2.0 and about 1.09. Width
                // becomes 800 and height 1200 × 800 / 1600 = 600.
                if (width / e.PageSettings.PrintableArea.Width > height / e.PageSettings.PrintableArea.Height)
                {
                    width = (int)e.PageSettings.PrintableArea.Width;
                    height = (int)(image.Height * e.PageSettings.PrintableArea.Width / image.Width);
                }
                else
                {
                    height = (int)e.PageSettings.PrintableArea.Height;
                    width = (int)(image.Width * e.PageSettings.PrintableArea.Height / image.Height);
                }
                //根据图片大小生成矩形
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle((int)startX, (int)startY, width, height);
                // image.Height / 820 is integer division, so any image under 820 pixels high is
                // drawn once, with j = 0 and the source at (0,0).
                for (var j = 0 ; j < Convert.ToInt32(Math.Floor((double)(image.Height / 820))) + 1; j++)
                {
                    //把矩形里絵上图片
                    e.Graphics.DrawImage(image, rectangle, 0 + (j * 820), 0 + (j * 1170), image.Width, image.Height, GraphicsUnit.Pixel);
                }
                // The image is disposed after drawing, which releases the file in Temp1.
                image.Dispose();
                printPageIndex = i + 1;
                // More pages are requested only while unprinted files remain; the last image
                // leaves HasMorePages false and ends the job.
                e.HasMorePages = printPageIndex < fileInfo.Length;
                break;
            }
        }
        /// <summary>
        /// 打印当前页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintCur_Click(object sender, RoutedEventArgs e)
        {
            // Only the current page is rendered into Temp1. Print then prints whatever files that
            // folder holds.
            String imgPath = CommonVariable.s_TempFilePath + "Temp1\\";
            //保存生成图片
            MenuToolCommand.GetInstance().SaveImgCur(imgPath, "picTemp");
            // The pages are rendered to Temp1 before Print, because PrintDocument_PrintPage reads
            // that folder when the page is printed.
            printDocument.Print();
        }

        /// <summary>
        /// 打印所有页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintAll_Click(object sender, RoutedEventArgs e)
        {
            // All pages are rendered into Temp1 and then printed one image per page, in creation
            // order.
            String imgPath = CommonVariable.s_TempFilePath + "Temp1\\";
            //保存生成图片
            MenuToolCommand.GetInstance().SaveImg(imgPath, "picTemp");
            printDocument.Print();
        }
        /// <summary>
        /// 保存到iwb文件格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSavetowIWB_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "IWB files(*.iwb)|*.iwb";
            dialog.FilterIndex = 1;
            dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Nothing is written or marked saved if the dialog is cancelled.
            if (dialog.ShowDialog() == true)
            {
                String imgPath = dialog.FileName;
                int loc = imgPath.LastIndexOf("\\");
                String dirName = imgPath.Substring(0, loc);
                String fname = imgPath.Substring(loc, imgPath.Length - loc);

                SaveIwbFile saveIwbFile = new SaveIwbFile();
                // Writes the whole TeachingCommand.TeachingPages collection to the chosen path.
                // The pages are saved directly, without rendering them to images first.
                saveIwbFile.SaveFile<SymeRo.DrawViewPage.PageNode>(TeachingCommand.TeachingPages, imgPath, true);

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                string str = System.Windows.Application.Current.FindResource("Save").ToString();
                MessageBoxEx.TimeShow(str);
                // Marks the teaching content as saved, after the popups close and the save message
                // is shown.
                TeachingCommand.isSave = true;
            }
        }

        /// <summary>
        /// 保存到PPT文件格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSavetoPPT_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "PPT files(*.ppt)|*.ppt";
            dialog.FilterIndex = 1;
            dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (dialog.ShowDialog() == true)
            {
                String imgPath = dialog.FileName;
                // Pages are rendered into the Temp folder, and MenuToolCommand.SavePPT then builds
                // the chosen file from that folder.
                String pngPath = CommonVariable.s_TempFilePath + "Temp\\";
                //根据选择的路径名保存，png image
                MenuToolCommand.GetInstance().SaveImg(pngPath, "picTemp");
                MenuToolCommand.GetInstance().SavePPT(pngPath, imgPath);

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                string str = System.Windows.Application.Current.FindResource("Save").ToString();
                MessageBoxEx.TimeShow(str);
                TeachingCommand.isSave = true;
            }
        }

        /// <summary>
        /// 保存到ＰＤＦ格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSavetoPDF_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "PDF files(*.pdf)|*.pdf";
            dialog.FilterIndex = 1;
            dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (dialog.ShowDialog() == true)
            {
                String imgPath = dialog.FileName;
                // PDF export renders into Temp1, the same folder the print buttons use, and
                // SavePDF builds the PDF from it.
                String pngPath = CommonVariable.s_TempFilePath + "Temp1\\";
                //根据选择的路径名保存，png image
                MenuToolCommand.GetInstance().SaveImg(pngPath, "picTemp");
                MenuToolCommand.GetInstance().SavePDF(pngPath, imgPath);

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                string str = System.Windows.Application.Current.FindResource("Save").ToString();
                MessageBoxEx.TimeShow(str);
                TeachingCommand.isSave = true;
            }
        }


        /// <summary>
        /// 保存到ＰＮＧ格式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSavetoPNG_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "PNG files(*.png)|*.png|JPG files(*.jpg)|*.jpg|BMP files(*.bmp)|*.bmp";
            dialog.FilterIndex = 1;
            dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (dialog.ShowDialog() == true)
            {
                String imgPath = dialog.FileName;
                // The pages are rendered into a work folder of their own, then page 1 is copied to
                // the chosen file and further pages beside it, numbered (b.png, b1.png, b2.png ...).
                String pngPath = CommonVariable.s_TempFilePath + "TempPng\\";
                // The chosen extension is passed to SaveImg in place of a file prefix. The copy
                // loop then looks for files named by page index plus that extension, such as
                // 0.jpg.
                String ext = System.IO.Path.GetExtension(imgPath);
                //根据选择的路径名保存，png image
                MenuToolCommand.GetInstance().SaveImg(pngPath, ext);
                // For three pages saved as C:\x\b.png, 0.png goes to b.png, 1.png to C:\x\b1.png
                // and 2.png to C:\x\b2.png. Missing files are skipped, and existing targets are
                // overwritten.
                for (int i = 0; i < TeachingCommand.TeachingPages.Count; i++)
                    if (File.Exists(pngPath + i + ext))
                        File.Copy(pngPath + i + ext, i == 0 ? imgPath : System.IO.Path.ChangeExtension(imgPath, null) + i + ext, true);

                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                string str = System.Windows.Application.Current.FindResource("Save").ToString();
                MessageBoxEx.TimeShow(str);
                TeachingCommand.isSave = true;
            }
        }
        #endregion material save

        #region material print

        /// <summary>
        /// Save event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuSave_Click(object sender, RoutedEventArgs e)
        {
            // Save and print popups follow the same exclusive toggle as the file and help menus.
            popupfileMenu.IsOpen = false;
            popuphelp.IsOpen = false;
            popupQRCode.IsOpen = false;
            popupMenuPrint.IsOpen = false;
            popupMenuSave.IsOpen = !popupMenuSave.IsOpen;
            e.Handled = true;
        }

        /// <summary>
        /// Print event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuPrint_Click(object sender, RoutedEventArgs e)
        {
            // Closes every other popup and toggles the print popup, which holds the current-page
            // and all-pages print buttons.
            popupfileMenu.IsOpen = false;
            popuphelp.IsOpen = false;
            popupQRCode.IsOpen = false;
            popupMenuSave.IsOpen = false;
            popupMenuPrint.IsOpen = !popupMenuPrint.IsOpen;
            e.Handled = true;
        }
        #endregion material print
    }
}
