/*
 * Builds a selectable thumbnail button for a file or folder on disk, choosing its image from the
 * entry's type and extension. The main constructor loads bitmap resources, fills an ImageBrush,
 * stores the FileSystemInfo in fileinfo and hands the brush's image to contentSource. The flag
 * argument switches between a wide bordered row layout and a small tile layout, each with its own
 * template resource. The parameterless constructor sets none of this, leaving fileinfo null.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SymeRo.DrawViewMedia
{
    public class FileButton : DrawView_UIResource.ThumbSeletButton
    {
        ImageBrush m_imageBrush;
        
        /// <summary>
        /// 文件对象
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FileSystemInfo _fileinfo;
        BitmapImage bimgFile;
        BitmapImage bimgOther;

        BitmapImage bimgRmvb;

        BitmapImage bimgMp3;
        public FileButton()
        {
        }

        public FileButton(FileSystemInfo info, bool flag = false)
        {
            // The bitmaps are looked up by resource key, and FindResource throws if a key is
            // missing. bimgOther reuses the folder image, so unknown file types show the same
            // picture as directories.
            bimgFile = (BitmapImage)FindResource("_文件夹");
            bimgOther = bimgFile;
            bimgRmvb = (BitmapImage)FindResource("_RMVB格式");
            bimgMp3 = (BitmapImage)FindResource("_MP3格式");
            this.BorderThickness = new Thickness(0);
            m_imageBrush = new ImageBrush();
            // An info that is neither a DirectoryInfo nor a FileInfo leaves ImageSource null.
            if (info is DirectoryInfo)
            {
                m_imageBrush.ImageSource = bimgFile;
            }
            else if (info is FileInfo)
            {
                // Normalises the extension, for example ".MP3" becomes " MP3", then " mp3", then
                // "mp3".
                string exten = info.Extension.Replace('.', ' ').ToLower().Trim();
                // The extension is compared with MediaFileType member names via ToString, so it
                // matches only when it equals a member name exactly. Audio types get the MP3 image
                // and video types the RMVB image. Image types get a thumbnail built by
                // CommonMethod.GetOriImageThumb from the full path.
                if (exten == MediaFileType.mp3.ToString() || exten == MediaFileType.wav.ToString())
                    m_imageBrush.ImageSource = bimgMp3;
                else if (exten == MediaFileType.mp4.ToString() || exten == MediaFileType.avi.ToString() || exten == MediaFileType.wmv.ToString() || exten == MediaFileType.mpg.ToString() || exten == MediaFileType.mpeg.ToString() || exten == MediaFileType.m1v.ToString() || exten == MediaFileType.mov.ToString() || exten == MediaFileType.asf.ToString())
                    m_imageBrush.ImageSource = bimgRmvb;
                else if (exten == MediaFileType.jpg.ToString() || exten == MediaFileType.jpeg.ToString() || exten == MediaFileType.png.ToString() || exten == MediaFileType.bmp.ToString() || exten == MediaFileType.gif.ToString() || exten == MediaFileType.dib.ToString() || exten == MediaFileType.tif.ToString() || exten == MediaFileType.tiff.ToString())
                    m_imageBrush.ImageSource = CommonMethod.GetOriImageThumb(info.FullName);
                else m_imageBrush.ImageSource = bimgOther;

            }
            
            this.fileinfo = info;
            this.Background = Brushes.White;
            this.contentSource = m_imageBrush.ImageSource;
            // Tag holds only the entry name, not its full path.
            this.Tag = info.Name;
            this.IsChecked = false;
            this.FontWeight = FontWeights.Normal;

            // When flag is true the button is a 464x28 row with a 1-pixel black border. When false
            // it is a 78-wide tile with a minimum height of 88, spaced by margins.
            if (flag)
            {
                this.Template=(ControlTemplate)this.FindResource("FileButtopnStyle");
                this.BorderThickness = new Thickness(1);
                this.BorderBrush = new SolidColorBrush(Colors.Black);
                this.Width = 464;
                this.Height = 28;

            }
            else
            {
                this.Template=(ControlTemplate)this.FindResource("MicorCrouseButtonStyle");
                this.Margin = new Thickness(5, 15, 5, 5);
                this.BorderThickness = new Thickness(0);
                this.Width = 78;
                this.MinHeight = 88;
            }

            Content = Template;
            
            // The tooltip shows the entry name in red at font size 32.
            ToolTip tooltip = new ToolTip { FontSize = 32, Foreground = Brushes.Red, Content = info.Name};
            this.ToolTip = tooltip;
            // Folders are made bold, overriding the Normal weight set earlier.
            if (info is DirectoryInfo)
            {
                
                this.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// Wraps _fileinfo, which is hidden from the debugger's variable view.
        /// </summary>
        public FileSystemInfo fileinfo
        {
            get { return this._fileinfo; }
            set { this._fileinfo = value; }
        }
    }
}
