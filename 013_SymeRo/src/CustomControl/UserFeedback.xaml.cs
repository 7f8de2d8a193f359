/*
 * Collects a feedback description and user-chosen image files, builds them into a Word document
 * named Feedback.docx under the application base directory, and posts that file through
 * CommonHttpWebRequest. Picking and deleting images both change Imglist and then rebind it to
 * DelList, and submission reads the images back from DelList.ItemsSource. A successful upload
 * shows a timed success message, deletes the file, closes the window and clears the main menu's
 * IsBackActivate flag. Closing through the close button clears the same flag.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// UserFeedback.xaml 的交互逻辑
    /// </summary>
    public partial class UserFeedback : Window
    {
        /// <summary>
        /// 生成word文档地址
        /// </summary>
        private static string path = AppDomain.CurrentDomain.BaseDirectory + "Feedback.docx";
        /// <summary>
        /// Images picked so far, in selection order, shared by the add, delete and submit handlers.
        /// </summary>
        private List<ImageList> Imglist;
        /// <summary>
        /// Target stream for the generated document, opened anew on each submission.
        /// </summary>
        private FileStream fs = null;
        /// <summary>
        /// 反馈成功提示
        /// </summary>
        private static string Feedback_succeed = Application.Current.FindResource("Feedback_succeed").ToString();

        public UserFeedback()
        {
            fs = null;
            InitializeComponent();
            Imglist = new List<ImageList>();
            // Dragging the head element with the left button moves the whole window.
            head.MouseMove += VoteWindow_MouseMove;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Clears the main menu flag the same way a successful submission does.
            ExcuteMenuCommand.GetInstance().mainMenu.IsBackActivate = false;
        }
        /// <summary>
        /// 选择图片按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnuploadPictures_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "图像文件|*.jpg;*.png;*.bmp;*.JPG;*.PNG;*.BMP";
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (var item in openFileDialog.FileNames)
                {
                    //判断图片大小是否超过5MB
                    var size = GetFileSize(item);
                    // Files strictly larger than 5240000 bytes are rejected, and the method
                    // returns at the first such file. Files earlier in the same selection stay in
                    // Imglist, but DelList is not rebound. A missing file measures 0 and passes.
                    if (size > 5240000)
                    {
                        System.Windows.MessageBox.Show("上传图像不能大于5MB");
                        return;
                    }
                    // The display name is the text after the last backslash, e.g. pics\a.png gives
                    // a.png.
                    string[] array= item.Split('\\');
                    ImageList imageList = new ImageList();
                    imageList.ImageName = array[array.Length-1];
                    imageList.ImageAddress = item;
                    Imglist.Add(imageList);
                }
                // Setting null first makes the control re-read the same List instance, which
                // raises no change notifications of its own.
                DelList.ItemsSource = null;
                DelList.ItemsSource = Imglist;
            }
        }
        /// <summary>
        /// 读取图片大小
        /// </summary>
        /// <param name="sFullName"></param>
        /// <returns></returns>
        private static long GetFileSize(string sFullName)
        {
            long lSize = 0;
            // Returns 0 when the file does not exist.
            if (System.IO.File.Exists(sFullName))
                lSize = new System.IO.FileInfo(sFullName).Length;
            return lSize;
        }
        /// <summary>
        /// 转换大小到界面
        /// </summary>
        /// <param name="Size"></param>
        /// <returns></returns>
        private static String CountSize(Int64 Size)
        {
            string m_strSize = "";
            Int64 FactSize = 0;
            FactSize = Size;
            // Picks the largest unit the value reaches, dividing by 1024 per step; e.g. 1536 gives
            // 1.50 K and 3145728 gives 3.00 M.
            if (FactSize < 1024.00)
                m_strSize = FactSize.ToString("F2") + " B";
            else if (FactSize >= 1024.00 && FactSize < 1048576)
                m_strSize = (FactSize / 1024.00).ToString("F2") + " K";
            else if (FactSize >= 1048576 && FactSize < 1073741824)
                m_strSize = (FactSize / 1024.00 / 1024.00).ToString("F2") + " M";
            else if (FactSize >= 1073741824)
                m_strSize = (FactSize / 1024.00 / 1024.00 / 1024.00).ToString("F2") + " G";
            return m_strSize;
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelBtn_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is that row's ImageList. The loop stops right after
            // the removal, so enumeration never continues over a changed list.
            if ((sender as System.Windows.Controls.Button).DataContext is ImageList imageList)
            {
                foreach (var item in Imglist)
                {
                    if (imageList.ImageName == item.ImageName)
                    {
                        Imglist.Remove(imageList);
                        break;
                    }
                }
            }
            // Rebound even when nothing was removed.
            DelList.ItemsSource = null;
            DelList.ItemsSource = Imglist;
        }
        /// <summary>
        /// 生成word文件，上传数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPutIn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is generated when both the description and the image list are empty.
                if (string.IsNullOrEmpty(text.reportText.Text) && DelList.Items.Count == 0)
                {
                    return;
                }

                // FileMode.Create overwrites any Feedback.docx left from an earlier attempt.
                fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                XWPFDocument doc = new XWPFDocument();
                XWPFParagraph title = doc.CreateParagraph();
                //标题
                title.Alignment = ParagraphAlignment.CENTER;
                XWPFRun runTitle = title.CreateRun();
                runTitle.FontFamily = "微软雅黑";
                runTitle.FontSize = 18;
                runTitle.IsBold = true;
                // Heading text is followed by the current local time.
                runTitle.SetText($"反馈报告{DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss")}");
                //表格
                int width = 500;//默认列宽500
                // 9525 EMU equal one pixel at 96 DPI, so picture sizes are pixel counts times this
                // factor.
                int dxaEmu = 9525;
                // Row 0 cell 0 collects every picture and row 1 cell 0 holds the description text.
                XWPFTable table = doc.CreateTable(2, 2);
                table.SetColumnWidth(0, Convert.ToUInt64(width));
                table.SetColumnWidth(1, Convert.ToUInt64(width));
                XWPFRun runWord = table.GetRow(1).GetCell(0).AddParagraph().CreateRun();
                runWord.FontFamily = "隶书";
                runWord.FontSize = 12;
                runWord.IsBold = true;
                runWord.SetText($"【问题描述】{text.reportText.Text}");
                if (DelList.ItemsSource != null)
                {
                    foreach (var item in DelList.ItemsSource)
                    {
                        ImageList image = item as ImageList;
                        XWPFRun runImage = table.GetRow(0).GetCell(0).AddParagraph().CreateRun();
                        // Width 500 gives 500 × 9525 = 4762500 EMU. The height expression reduces
                        // to the same value, so each picture is drawn square.
                        int widthEmu = width * dxaEmu;
                        int heightEmu = (width * 500 / 500) * dxaEmu;
                        using (FileStream imageStream = new FileStream(image.ImageAddress, FileMode.Open, FileAccess.Read))
                        {
                            // Each image stream is closed as soon as its bytes are added to the
                            // document.
                            runImage.AddPicture(imageStream, (int)PictureType.JPEG, Path.GetFileName(image.ImageAddress), widthEmu, heightEmu);
                        }
                    }
                }
                // Writes the whole document into fs before the upload reads the file by its path.
                doc.Write(fs);
                //上传
                var jsonData = new JsonData();
                // On failure the method returns with the window open and the file left on disk.
                jsonData = CommonHttpWebRequest.InvokePicturePost(path);
                if (!jsonData.IsSucceed)
                {
                    return;
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(Feedback_succeed);
                });

                //删除文件
                File.Delete(path);
                // The window closes and the flag clears only after a successful upload.
                this.Close();

                ExcuteMenuCommand.GetInstance().mainMenu.IsBackActivate = false;
            }
            catch (Exception ex)
            {
                // Exceptions from file access, document building or the upload are logged, and the
                // window stays open.
                DrawViewLog.WriteLog("反馈报告发生错误：" + ex.ToString());
            }
        }

        private void VoteWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove needs the left button held down, which the check ensures.
                this.DragMove();
            }
        }
    }
    /// <summary>
    /// Row item for the picture list, holding the display name and the full path that is reopened
    /// when the report is built.
    /// </summary>
    public class ImageList
    {
        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImageName { set; get; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageAddress { set; get; }
    }
}
