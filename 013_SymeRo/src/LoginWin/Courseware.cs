/*
 * Describes one courseware entry or group for a WPF list: its name, time, formatted size, path,
 * MD5 hash, group, icon and several view flags. The constructor turns a byte count in a string
 * into text such as "1.5MB", chooses between two icon resources by the active flag and loads that
 * icon on the UI thread. Every property raises a change notification under its own name on each
 * set, so bound views refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SymeRo.LoginWin
{
   public class Courseware:NotificationObject
    {
        #region Filed
        private string _downloadAddress;
        private string _MD5Hash;
        private string _DownloadLocal;

        private string _downloadSize;

        private bool _IsDownloadVisibility = false;
        private bool _IsDownload = false;

        private bool _IsMoveCourseware = false;
        private bool _IsMoveCoursewareGroup = false;

        private string _CoursewareGroupId;
        private string _CoursewareTime;
        private string _CoursewareSize;
        private string _CourseFilePath;
        private string _CoursewareName;
        private bool _IsFile = false;
        private bool _Iseditable = false;
        private bool _IsVisibility = false;
        private string _CoursewareGroup;
        private BitmapImage _CoursewareImage;
        private bool _IsTextVisibility = false;//显示文件名称
        private int _courseIndex = 0;
        #endregion
        #region Constructor
        /// <summary>
        /// The size is a byte count as a string. When IsActived is 1 the entry is shown with the
        /// courseware icon; any other value marks it as a plain file.
        /// </summary>
        public Courseware(string groupId, string name, string time, string size, int IsActived, string filepath,string md5)
        {
            MD5Hash =  md5;
            CoursewareGroupId = groupId;
            CoursewareName = name;
            CoursewareTime = time;
            double MinSize = 0;
            string unit = "";
            double fileMinSize = 0;
            if (!string.IsNullOrEmpty(size))
            {
                unit = HumanReadableFilesize( Convert.ToDouble(size), ref MinSize);
                fileMinSize = MinSize;
            }

            if (fileMinSize == 0)
            {
                CoursewareSize = "";
            }
            else
            {
                // Keeps one decimal place. For example, "1536000" gives 1536000/1024 = 1500, then
                // 1500/1024 ≈ 1.46, so the text is "1.5MB"; "512" gives "512.0B".
                string MinSizeStr = string.Format("{0:0.0}", fileMinSize);
                CoursewareSize = MinSizeStr + unit;
            }

            CourseFilePath = filepath;
            // IsFile is the inverse of IsActived == 1, so it is false only when the flag is
            // exactly 1.
            IsFile = (IsActived == 1) ? false : true;
            Iseditable = false;
            // Invoke is synchronous, so CoursewareImage is set before the constructor goes on,
            // even when it is called from a worker thread. The new Button only supplies
            // FindResource, whose lookup reaches the application resources. A missing key, or a
            // resource that is not a BitmapImage, throws here, and Application.Current must exist.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Button poiBtn = new Button();
                if (IsFile)
                {
                    CoursewareImage = (BitmapImage)poiBtn.FindResource("IWBFileReadable.Drawing");
                }
                else
                {
                    CoursewareImage = (BitmapImage)poiBtn.FindResource("IWBMenuCourseware.Drawing");
                }
            }));
            IsVisibility = false;
        }

        /// <summary>
        /// 文件大小转化
        /// </summary>
        private string HumanReadableFilesize(double size, ref double MinSize)
        {
            string[] units = new string[] { "B", "KB", "MB" };
            double mod = 1024.0;
            int i = 0;
            // The index stops at the last unit, so anything past MB stays in MB. A 5 GB file of
            // 5368709120 bytes comes out as 5120 MB.
            while (size >= mod && i < units.Length - 1)
            {
                size /= mod;
                i++;
            }
            MinSize = size;

            return units[i];
        }
        #endregion
        /// <summary>
        /// 下载链接
        /// </summary>
        public string DownloadAddress
        {
            // Like every setter in this class, it raises the notification even when the new value
            // equals the old one.
            get { return _downloadAddress; }
            set
            {
                _downloadAddress = value;
                this.RaisePropertyChanged("DownloadAddress");
            }
        }
        /// <summary>
        /// Md5 校验码
        /// </summary>
        public string MD5Hash
        {
            get { return _MD5Hash; }
            set
            {
                _MD5Hash = value;
                this.RaisePropertyChanged("MD5Hash");
            }
        }
        /// <summary>
        /// 文件本地地址
        /// </summary>
        public string DownloadLocal
        {
            get { return _DownloadLocal; }
            set
            {
                _DownloadLocal = value;
                this.RaisePropertyChanged("DownloadLocal");
            }
        }

        //文件下载进度
        public string DownloadSize
        {
            get { return _downloadSize; }
            set
            {
                _downloadSize = value;
                this.RaisePropertyChanged("DownloadSize");
            }
        }
        //下载按钮
        public bool IsdownloadVisibility
        {
            get { return _IsDownloadVisibility; }
            set
            {
                _IsDownloadVisibility = value;
                this.RaisePropertyChanged("IsdownloadVisibility");
            }
        }
        public bool Isdownload
        {
            get { return _IsDownload; }
            set
            {
                _IsDownload = value;
                this.RaisePropertyChanged("Isdownload");
            }
        }

        //移动
        public bool IsMoveCourseware
        {
            get { return _IsMoveCourseware; }
            set
            {
                _IsMoveCourseware = value;
                this.RaisePropertyChanged("IsMoveCourseware");
            }
        }
        //移动组 按钮
        public bool IsMoveCoursewareGroup
        {
            get { return _IsMoveCoursewareGroup; }
            set
            {
                _IsMoveCoursewareGroup = value;
                this.RaisePropertyChanged("IsMoveCoursewareGroup");
            }
        }
        //所属组ID
        public string CoursewareGroupId
        {
            get { return _CoursewareGroupId; }
            set
            {
                _CoursewareGroupId = value;
                this.RaisePropertyChanged("CoursewareGroupId");
            }
        }
        //时间
        public string CoursewareTime
        {
            get { return _CoursewareTime; }
            set
            {
                _CoursewareTime = value;
                this.RaisePropertyChanged("CoursewareTime");
            }
        }
        //大小
        public string CoursewareSize
        {
            get { return _CoursewareSize; }
            set
            {
                _CoursewareSize = value;
                this.RaisePropertyChanged("CoursewareSize");
            }
        }
        //文件路径
        public string CourseFilePath
        {
            get { return _CourseFilePath; }
            set
            {
                _CourseFilePath = value;
                this.RaisePropertyChanged("CourseFilePath");
            }
        }
        //文件名称
        public string CoursewareName
        {
            get { return _CoursewareName; }
            set
            {
                _CoursewareName = value;
                this.RaisePropertyChanged("CoursewareName");
            }
        }
        //文件图标
        public bool IsFile
        {
            get { return _IsFile; }
            set
            {
                _IsFile = value;
                this.RaisePropertyChanged("IsFile");
            }
        }
        //是否可编辑
        public bool Iseditable
        {
            get { return _Iseditable; }
            set
            {
                _Iseditable = value;
                this.RaisePropertyChanged("Iseditable");
            }
        }
        //是否显示编辑
        public bool IsVisibility
        {
            get { return _IsVisibility; }
            set
            {
                _IsVisibility = value;
                this.RaisePropertyChanged("IsVisibility");
            }
        }
        //组名
        public string CoursewareGroup  {
            get { return _CoursewareGroup; }
            set
            {
                _CoursewareGroup = value;
                this.RaisePropertyChanged("CoursewareGroup");
            }
        }
        //课件图标
        public BitmapImage CoursewareImage
        {
            get { return _CoursewareImage; }
            set
            {
                _CoursewareImage = value;
                this.RaisePropertyChanged("CoursewareImage");
            }
        }
        //显示课件名称

        public bool IsTextVisibility
        {
            get { return _IsTextVisibility; }
            set
            {
                _IsTextVisibility = value;
                this.RaisePropertyChanged("IsTextVisibility");
            }
        }
        //课件排列顺序
        public int CourseIndex
        {
            get { return _courseIndex; }
            set
            {
                _courseIndex = value;
                this.RaisePropertyChanged("CourseIndex");
            }
        }

    }
}
