/*
 * Hosts the notebook window. It sizes the window and a WinForms picture box against a fixed
 * 1920x1080 area, loads a blank page image as the background, and creates the pen event sink plus
 * three Pentiming renderers that all draw onto that picture box. PenEvents calls back into
 * Drawing, AddLog and DisConnect and sets the download flags here, and Drawing picks a renderer
 * from the static DrawingBox.DrawType. The page buttons step PagId between 0 and 60 and ask the
 * live renderer's drawing box to show that page, and Save writes the picture box background to a
 * BMP file.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Drawing;
using TQLComm;

namespace WpfNoteBook
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public static bool Exit = false;
        public static bool SetColor = false;
        public static string scriptType = "";
        //声明回调函数（用于委托调用）
        private delegate void AddLogSafeSet(string str);

        /// <summary>
        /// Three renderers share one picture box: timing draws live dots (DrawType 1, and also 2),
        /// timoff draws offline dots (DrawType 3), and timed receives the PenData that every
        /// renderer's DrawImaging appends.
        /// </summary>
        public Pentiming timing = null;
        public Pentiming timed = null;
        public Pentiming timoff = null;
        PenEvents Events = null;
        //Pictureboox的宽高
        private int PB_WIDTH = 0;
        private int PB_HEIGHT = 0;

        /// <summary>
        /// StartDownload gates offline data. While it is false, PenEvents discards incoming offline
        /// dots and stops the transfer, and it is cleared when a download ends or is removed.
        /// </summary>
        public bool StartDownload = false;
        public bool ContinueDownload = true;
        public int DrawOffType = -1;
        System.Drawing.Graphics g = null;
        System.Drawing.Font font = null;
        private PointF pt;
        public int PagId = 0;

        public System.Attribute PenAttribute = null;
        public MainWindow()
        {
            InitializeComponent();
            try
            {
                // Layout comes from a fixed 1920x1080 rectangle, not the real screen. The window
                // becomes (1920/3)*2 = 1280 wide and 1080 tall, and the picture box 1280-80-180 =
                // 1020 by 1080-80 = 1000 pixels.
                System.Drawing.Rectangle SystemRec = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(1920, 1080));
                this.Width = (SystemRec.Width / 3) * 2;
                this.Height = SystemRec.Height;
                Top = 0;
                this.pictureBox1.Width = (int)this.Width - 80 - 180;
                this.pictureBox1.Height = SystemRec.Height - 80;
                PB_WIDTH = this.pictureBox1.Width;
                PB_HEIGHT = this.pictureBox1.Height;

                // The blank page is rescaled to exactly the picture box size, which lets SaveImage
                // copy the background 1:1.
                string ImageName = AppDomain.CurrentDomain.BaseDirectory + "BlankImage/page0.png";
                System.Drawing.Image image = new Bitmap(ImageName);
                this.pictureBox1.BackgroundImage = new Bitmap(image, new System.Drawing.Size(this.pictureBox1.Width, this.pictureBox1.Height));

                this.Events = new PenEvents(this);
                this.timing = new Pentiming(this.pictureBox1,this);
                this.timed = new Pentiming(this.pictureBox1, this);
                this.timoff = new Pentiming(this.pictureBox1, this);
               
            }
            catch (Exception ex)
            {
                // Any failure above, for example a missing page0.png, is only shown to the user,
                // and fields assigned after the failing step stay null.
                System.Windows.MessageBox.Show(ex.Message);
            }

            
            

        }

        //添加日志
        public void AddLog(String str)
        {
            // BeginInvoke queues the append on the UI dispatcher and returns immediately, so pen
            // callbacks and timer threads can log without touching the text box from their own
            // thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                this.tbMultiLine.Text += str + "\r\n";
            }));
        }
        public void Drawing(Dot dot)
        {
            // The DrawType set by PenEvents chooses the renderer: 1 or 2 go to timing, 3 goes to
            // timoff, and any other value draws nothing.
            if (DrawingBox.DrawType == 1 || DrawingBox.DrawType == 2)
                timing.DrawImaging(dot);
            else if (DrawingBox.DrawType == 3 || DrawingBox.DrawType == 2)
                timoff.DrawImaging(dot);

        }
        public void Clear()
        {
            timing.clear();
        }
        public void DisConnect()
        {
            // Returns the download flags to their idle values when PenEvents reports that the pen
            // has disconnected.
            ContinueDownload = true;
            StartDownload = false;
        }
        //上一页
        private void Previous_Click(object sender, RoutedEventArgs e)
        {
            // At PagId 0 the guard returns before decrementing, so PagId never goes below 0.
            if (PagId - 1 < 0)
            {
                MessageBox.Show("已经是第一页了");
                return;
            }
               
            PagId--;
            timing.Drawing.UpdaPageImage(PagId);
        }
        //下一页
        private void Net_Click(object sender, RoutedEventArgs e)
        {
            // Pages run from 0 to 60. For example, at PagId 60 the next press shows the last-page
            // message and PagId stays at 60.
            if (PagId + 1 > 60)
            {
                MessageBox.Show("已经是最后一页了");
                return;
            }
               
            PagId++;
            timing.Drawing.UpdaPageImage(PagId);
        }
        //保存为图片
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveImage();
        }
        private string ShowSaveFileDialog()
        {
            string file = "";
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "bmp图片（*.bmp）|*.bmp";//设置文件类型 
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;//保存对话框是否记忆上次打开的目录 
            // The method returns an empty string when the dialog is cancelled, and SaveImage
            // treats that as nothing to save.
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                file = sfd.FileName.ToString(); //获得文件路径 
                string localFilePath = file.Substring(file.LastIndexOf("\\") + 1);//获取文件名，不带路径

            }
            return file;
        }
        private void SaveImage()
        {
            string file = ShowSaveFileDialog();
            if (file.Length <= 0) return;
            // Only the background image is rendered, into a new bitmap the size of the picture
            // box. The source and destination rectangles are equal, so nothing is scaled.
            System.Drawing.Bitmap banckImg = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            using (System.Drawing.Graphics drawGraph = System.Drawing.Graphics.FromImage(banckImg))
            {

                drawGraph.DrawImage(pictureBox1.BackgroundImage, new System.Drawing.Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height),
                    new System.Drawing.Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height), GraphicsUnit.Pixel);
                DateTime dt1 = System.DateTime.Now;
                banckImg.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);

                banckImg.Dispose();
            }
        }
    }
}
