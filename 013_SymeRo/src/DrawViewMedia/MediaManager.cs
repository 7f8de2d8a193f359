/*
 * Runs a file browser for picking media and then inserts, sets as background, adds as image text
 * or swaps in the chosen file, all through one shared instance. InitMedia binds the instance to a
 * window's grid, lists the fixed drives and wires the browse, filter, view and insert buttons.
 * Every navigation ends in PanelAddButtom, which rebuilds the listing from one directory, filtered
 * by the replace type if one is set and by the show type otherwise. OpenMedia reaches the same
 * outcomes through a system file dialog, and ChangeMedioStyle routes style edits and replace
 * requests to image, audio, video or office nodes. Every extension test first reduces the
 * extension to a lowercase MediaFileType member name and then matches on it.
 */
using MyLoadingLib;
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using SymeRo.TextNode;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawView_UIResource;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// Keeps browser state between events: the grid that every handler searches for named elements
    /// and resources, the listing panel, the current selection and the filters. InitMedia must
    /// therefore run before any handler fires.
    /// </summary>
    public class MediaManager
    {
        /// <summary>
        /// The one shared instance, created lazily by GetInstance.
        /// </summary>
        private static MediaManager instance = null;
        private static object _lock = new object();
        /// <summary>
        /// The window that InsertFile closes after a completed action. InitMedia assigns it only
        /// after the drive list has been built, and that build does not need it.
        /// </summary>
        public MediaFileWindow m_window=null;
        Grid m_grid = null;
        /// <summary>
        /// Static flag. InsertFile clears it when it closes the window, and CloseWindow sets it to
        /// whatever it is given.
        /// </summary>
        public static bool m_isActivate = false;

        /// <summary>
        /// Both buttons are wired to InsertFile, which chooses its action from m_curOpenStyle and
        /// not from which button was pressed.
        /// </summary>
        private System.Windows.Controls.Button btnInsert = null;
        private System.Windows.Controls.Button btnReplace = null;

        /// <summary>
        /// Read once in the private constructor. With a single instance, it holds the page that was
        /// current when GetInstance was first called.
        /// </summary>
        private PageNode m_pageNode = null;
        /// <summary>
        /// The last file button clicked or double-clicked, or the parent placeholder built by
        /// btnBack_Click. InsertFile and back navigation both read it.
        /// </summary>
        private FileButton m_curSelectFile = null;
        private WrapPanel m_wplFolder = null;
        /// <summary>
        /// When true, the listing is laid out vertically. The flag is also handed to every
        /// FileButton when it is created.
        /// </summary>
        bool m_viewFlag = false;
        /// <summary>
        /// Static, so the chosen filter carries over from one window to the next. Btn_Multimedia
        /// sets it by parsing a radio button's name.
        /// </summary>
        static MediaShowType m_mediaShowType = MediaShowType.multiMedia;
        /// <summary>
        /// Selects what InsertFile does with the chosen file. It starts as InsertMedia.
        /// </summary>
        EnumOpenStyle m_curOpenStyle=EnumOpenStyle.InsertMedia;
        private MediaManager()
        {
            m_pageNode = PageManager.GetInstance().curPageNode;
        }
        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static MediaManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new MediaManager();
                }
            }
            return instance;
        }
        public EnumOpenStyle MyProperty { get; set; }
        private void LoadLogicFolder()
        {
            // i indexes the DriveInfo array in step with the logical drive strings, so both lists
            // must give the drives in the same order. i is advanced on every path, skipped drives
            // included.
            int i = 0;
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (string s in Directory.GetLogicalDrives())
            {
                string name;
                // Only fixed drives get a button. Removable, network and optical drives are
                // skipped.
                if (drives[i].DriveType != DriveType.Fixed) { i++; continue; }

                // A labelled drive shows as, for example, "Data    (D:\)". The DriveInfo's string
                // form is its drive name.
                if (drives[i].VolumeLabel != "")
                {
                     name = drives[i].VolumeLabel + "    (" +               drives[i]+")";
                }
                else
                {
                    // An unlabelled drive uses the localized local-disk text from the grid's
                    // resources in place of a label.
                    name = (string)(this.m_grid.FindResource("str_LocalDisk")) + "    (" +    drives[i] + ")";
                }
             
         
                FileButton btn = new FileButton();
                btn.FontFamily = (FontFamily)this.m_grid.FindResource("StandardFont");
                btn.contentSource = (ImageSource)m_grid.FindResource("computerFolderImage");
                // Tag holds the display text, and DataContext holds the root path that Btn_Click
                // opens.
                btn.Tag = name;
                btn.IsChecked = false;
                btn.Width = 180;
                btn.Height = 22;
                btn.DataContext = drives[i].Name;
                btn.BorderThickness = new Thickness(0);
                btn.Background = Brushes.White;
                btn.Template = (System.Windows.Controls.ControlTemplate)this.m_grid.FindResource("btnQualityEvaluateTemplate");
                btn.Click += Btn_Click;
              
                StackPanel leftPanel = m_grid.FindName("containerPanel") as StackPanel;
                leftPanel.Children.Add(btn);
                // The first drive is opened automatically only if the drive at index 0 is fixed.
                // If that drive was skipped, nothing is listed until the user clicks a drive.
                if (i == 0)
                {
                    // Called directly with a null event, which is why Btn_Click checks e before
                    // setting Handled.
                    Btn_Click(btn, null);
                }
                i++;
            }
        }
      
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Drive buttons never set m_curSelectFile, so the Back button does nothing right after
            // a drive click.
            FileButton diskBtn = sender as FileButton;
            string currentDir = diskBtn.DataContext as string;
            TextBlock txtAddress = m_grid.FindName("txtAddress") as TextBlock;
            txtAddress.Text = currentDir;
            // For a path that is gone, the address text is updated but the previous listing stays.
            if (Directory.Exists(currentDir))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(currentDir);
                PanelAddButtom(directoryInfo);
            }
            if (e != null)
                e.Handled = true;
        }

        private void Back_Desktop(object sender,RoutedEventArgs e)
        {
            FileButton desktopBtn = sender as FileButton;
            string dirPath = "";
            // The sender's name picks the special folder. Any other name leaves dirPath empty, so
            // the address is cleared and the listing is left as it was.
            switch (desktopBtn.Name)
            {
                case "radioBtn_document":
                    dirPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).Trim();
                    break;
                case "radioBtn_picture":
                    dirPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures).Trim();
                    break;
                case "radioBtn_desktop":
                    dirPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory).Trim();
                    break;
            }
            TextBlock txtAddress = m_grid.FindName("txtAddress") as TextBlock;
            txtAddress.Text = dirPath;
            if (Directory.Exists(dirPath))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
                PanelAddButtom(directoryInfo);
            }
            // e is not checked for null here, because this method is only reached as a routed
            // Click handler.
            e.Handled = true;
        }

        private void InsertFile(object sender, RoutedEventArgs e)
         {
                // Nothing happens unless the selected button is checked. In that case the window
                // also stays open.
                if (m_curSelectFile != null && m_curSelectFile.IsChecked == true)
                {

                    switch (m_curOpenStyle)
                    {
                        case EnumOpenStyle.InsertMedia:
                case EnumOpenStyle.TeachingInsertMedia:
                        FrameworkElement node = null;
                        // Only image, audio, video and office files make a node here; any other
                        // file leaves node null.
                        if (IsImage(this.m_curSelectFile.fileinfo.Extension))
                        {
                            node = new ImageNode(this.m_curSelectFile.fileinfo.FullName,false);
                        }
                        else if (IsAudio(m_curSelectFile.fileinfo.Extension))
                        {
                            node = new AudioNode(m_curSelectFile.fileinfo.FullName);
                        }
                        else if (IsVideo(m_curSelectFile.fileinfo.Extension))
                        {
                            node = new VideoNode(m_curSelectFile.fileinfo.FullName);
                        }
                        else if (IsOffice(m_curSelectFile.fileinfo.Extension))
                        {
                            node = new OfficefileNode(m_curSelectFile.fileinfo.FullName, true);
                        }
                        // A null node, from a file none of the tests matched, is still handed on
                        // to PageManager.
                        if (m_curOpenStyle == EnumOpenStyle.TeachingInsertMedia)
                        {
                            PageManager.GetInstance().TeachingInsertMedia(node);
                        }
                        else
                        {
                            PageManager.GetInstance().InsertMedia(node);
                        }
                        break;
                        case EnumOpenStyle.localImage:
                        // The selected file's full path goes straight to ChangePageBackground.
                        PageManager.GetInstance().ChangePageBackground(m_curSelectFile.fileinfo.FullName);
                        break;
                        case EnumOpenStyle.ReplaceSource:
                        // operationElement is recorded by the Change*Style methods before they
                        // open the dialog with ReplaceSource.
                        if (operationElement != null)
                            this.ChangeMediaSource(m_curSelectFile.fileinfo.FullName, operationElement);
                        break;
                        case EnumOpenStyle.TextImage:
                        if (IsImage(this.m_curSelectFile.fileinfo.Extension))
                        {
                            TextManager.GetInstance().AddImageText(this.m_curSelectFile.fileinfo.FullName);
                        }
                        break;
                    }
                // Reached only after a checked selection. It clears the active flag and closes the
                // browser window.
                m_isActivate = false;
                m_window.Close();
                }
            e.Handled = true;
        }

        protected void File_MouseDoubleDown(object sender, RoutedEventArgs e)
        {
            FileButton fileBtn = sender as FileButton;
            // Set before branching, so an opened directory becomes the selection that Back
            // navigates from.
            m_curSelectFile = fileBtn;
            // A file runs the insert action, and a directory is opened in the listing.
            if (fileBtn.fileinfo is FileInfo)
            {
                InsertFile(sender, e);
            }
            else if (fileBtn.fileinfo is DirectoryInfo)
            {
                TextBlock txtAddress = m_grid.FindName("txtAddress") as TextBlock;
                txtAddress.Text = fileBtn.fileinfo.FullName;
                DirectoryInfo directoryInfo = fileBtn.fileinfo as DirectoryInfo;
                // The address is set to the directory's full path, and the listing is rebuilt from
                // it.
                this.PanelAddButtom(directoryInfo);
            }
        }
        protected void File_MouseDown(object sender, RoutedEventArgs e)
        {
            
            // Click only records the selection. Acting on it needs the Insert or Replace button,
            // or a double-click.
            m_curSelectFile = sender as FileButton;
            e.Handled = true;
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // With no selection there is nothing to go back from, so the handler returns without
            // marking the event handled.
            if (m_curSelectFile == null)
                return;
            DirectoryInfo directoryInfo = m_curSelectFile.fileinfo as DirectoryInfo;
            // Example: the listing shows C:\A\B and a file in it is selected. directoryInfo
            // becomes C:\A\B, and Back opens C:\A. If the selection is instead the folder
            // C:\A\B\X, Back opens its parent C:\A\B, which is the same listing.
            if (directoryInfo == null && m_curSelectFile.fileinfo is FileInfo)
                directoryInfo = (m_curSelectFile.fileinfo as FileInfo).Directory;
            if (directoryInfo != null && directoryInfo.Parent != null)
            {
                // A fresh FileButton for the parent is sent down the double-click path. It both
                // lists the parent and becomes the new selection, so each further Back climbs one
                // more level. At a drive root, Parent is null and nothing happens.
                File_MouseDoubleDown(new FileButton(directoryInfo.Parent, m_viewFlag), null);
            }
            e.Handled = true;
        }
        private void Btn_Multimedia(object sender, RoutedEventArgs e)
        {
            TextBlock txtAddress = m_grid.FindName("txtAddress") as TextBlock;
            string currentDir = txtAddress.Text;
            DirectoryInfo directoryInfo = new DirectoryInfo(currentDir);
            RadioButton button = sender as RadioButton;
            // The radio button's Name must be a MediaShowType member name, or Enum.Parse throws.
            m_mediaShowType=(MediaShowType)Enum.Parse(typeof(MediaShowType),button.Name);
            // The listing is rebuilt from the address currently shown, using the new filter.
            PanelAddButtom(directoryInfo);
            e.Handled = true;
        }
        private void btnLiestView_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips between a horizontal layout and a vertical one.
            m_viewFlag = !m_viewFlag;
            if (m_viewFlag)
            {
                m_wplFolder.Orientation = System.Windows.Controls.Orientation.Vertical;
            }
            else
            {
                m_wplFolder.Orientation = System.Windows.Controls.Orientation.Horizontal;
            }
            TextBlock txtAddress = m_grid.FindName("txtAddress") as TextBlock;
            string currentDir = txtAddress.Text;
            if (Directory.Exists(currentDir))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(currentDir);
                // The listing must be rebuilt, because each FileButton takes the view flag only
                // when it is constructed.
                PanelAddButtom(directoryInfo);
            }
            e.Handled = true;
        }
        private void PanelAddButtom(DirectoryInfo directoryInfo)
        {
            // The panel is cleared before the directory is read. A directory that cannot be read
            // therefore leaves an empty listing.
            m_wplFolder.Children.Clear();
            FileSystemInfo[] fileinfos = null;
            try
            {
                // Sorting by extension puts entries with an empty extension, usually folders,
                // first. OrderBy is stable, so entries that share an extension keep the order the
                // file system gave them.
                fileinfos = directoryInfo.GetFileSystemInfos().OrderBy(x => x.Extension).ToArray();
            }
            catch (Exception)
            {
                // Any failure to list, such as access being denied or the directory being missing,
                // is swallowed, and the panel stays empty.
                return;
            }
            foreach (FileSystemInfo info in fileinfos)
            {
                // Hidden and system entries are dropped before any type filter is applied.
                if ((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (info.Attributes & FileAttributes.System) == FileAttributes.System)
                {
                    continue;
                }
                // A replace type other than None overrides the show type. In both branches
                // directories always pass, so the user can still navigate.
                if (m_replaceType == EnumMediaReplaceType.None)
                {
                    switch (m_mediaShowType)
                    {
                        case MediaShowType.multiMedia:
                            if (info is FileInfo)
                            {
                                // The extension is reduced to a member name, for example ".MP4"
                                // becomes "mp4", and any file whose extension is not a
                                // MediaFileType member is dropped.
                                if (!Enum.IsDefined(typeof(MediaFileType), info.Extension.Replace('.', ' ').ToLower().Trim()))
                                {
                                    continue;
                                }
                            }
                            break;
                        case MediaShowType.image:
                            if (info is FileInfo)
                            {
                                if (!IsImage(info.Extension))
                                {
                                    continue;
                                }
                            }
                            break;
                        case MediaShowType.audioAndVideo:
                            if (info is FileInfo)
                            {
                                if (!IsAudio(info.Extension) && !IsVideo(info.Extension))
                                {
                                    continue;
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // A replace type with no case here, such as Office, applies no filter, so
                    // every file is listed.
                    switch (m_replaceType)
                    {
                        case EnumMediaReplaceType.Image:
                             if (info is FileInfo)
                            {
                                if (!IsImage(info.Extension))
                                {
                                    continue;
                                }
                            }
                            break;
                        case EnumMediaReplaceType.Video:
                            if (info is FileInfo)
                            {
                                if(!IsVideo(info.Extension))
                                {
                                    continue;
                                }
                            }
                            break;
                        case EnumMediaReplaceType.Audio:
                            if (info is FileInfo)
                            {
                                if (!IsAudio(info.Extension))
                                {
                                    continue;
                                }
                            }
                            break;
      
                    }
                }
                // Each entry is wired the same way: a click selects it, and a double-click opens
                // it or inserts it.
                FileButton btn = new FileButton(info, m_viewFlag);
                 btn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(File_MouseDown));
                btn.AddHandler(System.Windows.Controls.Control.MouseDoubleClickEvent, new System.Windows.RoutedEventHandler(File_MouseDoubleDown));
                m_wplFolder.Children.Add(btn);
            }
        }

        private void ChangeImageStyle(EnumMediaActionType cmd, object obj, ImageNode img)
        {
            // Applies one image edit chosen by cmd. What obj must be depends on the command:
            // QuickStyle for the stroke commands and a boxed double for Opacity.
            switch(cmd)
            {
                case EnumMediaActionType.QuickStyle:
                    QuickStyle quickStyle = obj as QuickStyle;
                    this.ChangeImageStroke(quickStyle.strokeBrush, quickStyle.width, quickStyle.solidType, img);
                    break;
                case EnumMediaActionType.Opacity:
                    // This is an unboxing cast, so obj must hold a double. A boxed int, for
                    // instance, throws InvalidCastException.
                    double opacity = (double)obj;
                    this.ChangeImageOpacity(opacity, img);
                    break;
                case EnumMediaActionType.StrokeType:
                    QuickStyle strokeType = obj as QuickStyle;
                    // A null brush and a zero width mean "keep current", so only the border type
                    // changes.
                    this.ChangeImageStroke(null,0,strokeType.solidType,img);
                    break;
                case EnumMediaActionType.Stroke:
                    QuickStyle quickStyle1 = obj as QuickStyle;
                    // This two-part form of the overload leaves the border type untouched.
                    this.ChangeImageStroke(quickStyle1.strokeBrush, quickStyle1.width, img);
                    break;
                case EnumMediaActionType.ReplaceImage:
                    // The target is recorded before the dialog opens, so the ReplaceSource branch
                    // of OpenMedia knows which element to change.
                    operationElement = img;
                    this.OpenMedia(EnumOpenStyle.ReplaceSource, EnumMediaReplaceType.Image);
                    break;
            }
        }
        private void ChangeAudioNodeStyle(EnumMediaActionType cmd, object obj,AudioNode audio)
        {
            // Only the ReplaceImage action is handled for audio. It opens the dialog on the audio
            // filter entry, and every other action is ignored.
            switch(cmd)
            {
                case EnumMediaActionType.ReplaceImage:
                    operationElement = audio;
                    this.OpenMedia(EnumOpenStyle.ReplaceSource, EnumMediaReplaceType.Audio);
                    break;
            }
        }
        private void ChangeVideoNodeStyle(EnumMediaActionType cmd, object obj, VideoNode video)
        {
            // As with audio, only ReplaceImage is handled. It opens the dialog on the video filter
            // entry.
            switch(cmd)
            {
                case EnumMediaActionType.ReplaceImage:
                    operationElement = video;
                    this.OpenMedia(EnumOpenStyle.ReplaceSource,   EnumMediaReplaceType.Video);
                    break;
            }
        }
        private void ChangeOfficeNodeStyle(EnumMediaActionType cmd, object obj, OfficefileNode office)
        {
            // Only ReplaceImage is handled. The Office replace type opens the dialog on the PDF
            // filter entry.
            switch(cmd)
            {
                case EnumMediaActionType.ReplaceImage:
                    operationElement = office;
                    this.OpenMedia(EnumOpenStyle.ReplaceSource,   EnumMediaReplaceType.Office);
                    break;
            }
        }
        /// <summary>
        /// 更改图片透明度
        /// </summary>
        /// <param name="opacity"></param>
        /// <param name="img"></param>
        private void ChangeImageOpacity(double opacity, ImageNode img)
        {
            // The input is read as a transparency percentage: 30 gives |30 - 100| / 100 = 0.7, 0
            // gives 1.0 and 100 gives 0. An input of 150 gives 0.5.
            opacity =Math.Abs(opacity - 100) / 100;
            img.Opacity =opacity;
        }
        /// <summary>
        /// 更改图片边框风格
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="width"></param>
        /// <param name="type"></param>
        /// <param name="img"></param>
        private void ChangeImageStroke(Brush brush, double width, EnumBorderType type, ImageNode img)
        {
            // The border type is set first, and the brush and width are then applied by the
            // overload below.
            img.borderBrushColor.strokeBorderType = type;

            this.ChangeImageStroke(brush, width, img);
        }
        private void ChangeImageStroke(Brush brush, double width, ImageNode img)
        {
            // Zero and null mean "unchanged", so this path can never set a width of 0 or clear the
            // brush.
            if (width != 0)
                img.borderBrushColor.strokeWidth = width;
            if (brush != null)
                img.borderBrushColor.colorBrush = brush;
        }

        private void ChangeMediaSource(string filePath, FrameworkElement element)
        {
            if (element is ImageNode)
            {
                ImageNode imgNode = element as ImageNode;
                imgNode.ChangeSource(filePath);
            }
            else if (element is AudioNode)
            {
                AudioNode audioNode = element as AudioNode;
                // Audio and video nodes both need a MediaElement named "sound" in their name
                // scope. new Uri needs an absolute path, and both FileInfo.FullName and the
                // dialog's FileName provide one.
                MediaElement mediaElement = audioNode.FindName("sound") as MediaElement;
                mediaElement.Source = new Uri(filePath);
                // The node's SavaLocal is called with the same path, after the player source has
                // been changed.
                audioNode.SavaLocal(filePath);
            }
            else if (element is VideoNode)
            {
                VideoNode videoNode = element as VideoNode;
                MediaElement mediaElement = videoNode.FindName("sound") as MediaElement;
                mediaElement.Source = new Uri(filePath);
                videoNode.SavaLocal(filePath);
            }
            else if (element is OfficefileNode)
            {
                OfficefileNode office = element as OfficefileNode;
                office.ChangeSource(filePath);
            }
        }

        public Boolean IsImage(string extension)
        {
            // Normalizes the extension, for example ".JPG" to "jpg". Enum.IsDefined with a string
            // matches member names only and is case-sensitive, so lowercasing is required. The
            // check also rejects digit-only strings, which Enum.Parse would otherwise accept as
            // numeric values.
            extension = extension.Replace('.', ' ').ToLower().Trim();
            if (!Enum.IsDefined(typeof(MediaFileType), extension))
                return false;
            switch ((MediaFileType)Enum.Parse(typeof(MediaFileType), extension))
            {
                case MediaFileType.jpg:
                case MediaFileType.jpeg:
                case MediaFileType.png:
                case MediaFileType.bmp:
                case MediaFileType.gif:
                case MediaFileType.svg:
                case MediaFileType.dib:
                case MediaFileType.tif:
                case MediaFileType.tiff:
                case MediaFileType.webp:
                    return true;
            }
            return false;
        }
        public Boolean IsAudio(string extension)
        {
            // Uses the same normalization and guard as IsImage. Only mp3 and wav count as audio.
            extension = extension.Replace('.', ' ').ToLower().Trim();
            if (!Enum.IsDefined(typeof(MediaFileType), extension))
                return false;
            switch ((MediaFileType)Enum.Parse(typeof(MediaFileType), extension))
            {
                case MediaFileType.mp3:
                case MediaFileType.wav:
                    return true;
            }
            return false;
        }
        public Boolean IsVideo(string extension)
        {
            // Uses the same normalization and guard as IsImage, then matches the video member
            // names listed below.
            extension = extension.Replace('.', ' ').ToLower().Trim();
            if (!Enum.IsDefined(typeof(MediaFileType), extension))
                return false;
            switch ((MediaFileType)Enum.Parse(typeof(MediaFileType), extension))
            {
                case MediaFileType.mp4:
                case MediaFileType.avi:
                case MediaFileType.wmv:
                case MediaFileType.mpg:
                case MediaFileType.mpeg:
                case MediaFileType.m1v:
                case MediaFileType.mov:
                case MediaFileType.asf:
                    return true;
            }
            return false;
        }
        public Boolean IsOffice(string extension)
        {
            // Uses the same normalization and guard as IsImage. Word, Excel, PowerPoint and PDF
            // extensions count as office files.
            extension = extension.Replace('.', ' ').ToLower().Trim();
            if (!Enum.IsDefined(typeof(MediaFileType), extension))
                return false;
            switch ((MediaFileType)Enum.Parse(typeof(MediaFileType), extension))
            {
                case MediaFileType.ppt:
                case MediaFileType.pptx:
                case MediaFileType.doc:
                case MediaFileType.docx:
                case MediaFileType.xls:
                case MediaFileType.xlsx:
                case MediaFileType.pdf:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 打开媒体
        /// </summary>
        /// <param name="style"></param>
        public void OpenMedia(EnumOpenStyle style = EnumOpenStyle.InsertMedia,EnumMediaReplaceType replaceType=EnumMediaReplaceType.None)
        {
            // This is a Windows Forms dialog. Once a file is picked, the same action branches as
            // in InsertFile run, with more checks, and Flash files are also accepted here.
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();

            dialog.Filter =
                "(*.jpg;*.bmp;*.jpeg;*.png;*.gif;*.dib;*.tif;*.tiff;*.svg;*.webp)|*.jpg;*.bmp;*.jpeg;*.png;*.gif;*.dib;*.tif;*.tiff;*.svg;*.webp|" +
                "(*.jpg)|*.jpg|" +
                "(*.bmp)|*.bmp|" +
                "(*.jpeg)|*.jpeg|" +
                "(*.png)|*.png|" +
                "(*.gif)|*.gif|" +
                "(*.webp)|*.webp|" +
                "(*.tif,*.tiff)|*.tif;*.tiff|"+ 
                "(*.dib)|*.dib|" + 
                "(*.svg)|*.svg|"+
                "(*.mp3,*.wav)|*.mp3;*.wav|" +
                "(*.mp4;*.avi;*.mpeg;*.mpg;*.m1v;*.wmv;*.mov;*.asf)|*.mp4;*.avi;*.mpeg;*.mpg;*.m1v;*.wmv;*.mov;*.asf|" +
                "(*.swf)|*.swf|(*.pdf)|*.pdf|" +
                "(*.doc)|*.doc|(*.docx)|*.docx|"+
                "(*.ppt)|*.ppt|(*.pptx)|*.pptx|"+
                "(*.xls)|*.xls|(*.xlsx)|*.xlsx";
            // Background and image-text requests see only the image-only filter list.
            if(style==EnumOpenStyle.TextImage ||style==EnumOpenStyle.localImage)
            {
                dialog.Filter = 
                    "(*.jpg;*.bmp;*.jpeg;*.png;*.gif;*.dib;*.tif;*.tiff;*.svg;*.webp)|*.jpg;*.bmp;*.jpeg;*.png;*.gif;*.dib;*.tif;*.tiff;*.svg|" +
                    "(*.jpg)|*.jpg|" +
                    "(*.bmp)|*.bmp|" +
                    "(*.jpeg)|*.jpeg|" +
                    "(*.png)|*.png|" +
                    "(*.gif)|*.gif|" +
                    "(*.webp)|*.webp|" +
                "(*.tif,*.tiff)|*.tif;*.tiff|" +
                    "(*.dib)|*.dib|" +
                    "(*.svg)|*.svg";
            }
            // FilterIndex is 1-based; each replaceType (None, Image, Audio, Video, Flash, Office)
            // opens on its own entry in the list above, Office on the first office type (*.pdf).
            dialog.FilterIndex = new[] { 1, 1, 11, 12, 13, 14 }[(int)replaceType];
            dialog.Multiselect = false;
            // If the dialog is cancelled, nothing happens.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = dialog.FileName;
                string extension = Path.GetExtension(fileName);
                switch (style)
                {
                    case EnumOpenStyle.InsertMedia:
                    case EnumOpenStyle.TeachingInsertMedia:
                    FrameworkElement node = null;
                    if (IsImage(extension))
                    {
                        node = new ImageNode(fileName, false);
                        ImageNode imageNode = node as ImageNode;
                        // An image that fails to load aborts the insert, and nothing reaches the
                        // page.
                        if (imageNode.IsImageRrror)
                            return;
                    }
                    else if (IsAudio(extension))
                    {
                        node = new AudioNode(fileName);
                        AudioNode audio=node as AudioNode;
                        // When Issucces is true, the import-time message is shown and the audio
                        // node is not inserted.
                        if(audio.Issucces)
                        {
                            string fileinfo = Application.Current.FindResource("str_ImportTime").ToString();

                            MessageBoxEx.ImportTimeShow(fileinfo);
                            return;
                        }
                    }
                    else if (IsVideo(extension))
                    {
                        node = new VideoNode(fileName);
                        VideoNode video = node as VideoNode;
                        // The video is inserted hidden. IsVideoSuccess later shows it, and
                        // IsVideoRrror removes it.
                        video.Visibility = System.Windows.Visibility.Hidden;
                        video.IsErrorAction += this.IsVideoRrror;
                        video.IsSuccessAction += this.IsVideoSuccess;
                    }
                    else if (extension == ".swf")
                    {
                        // The current page's cache layer may hold only one FlashNode. A second one
                        // is refused with a tip.
                        foreach (var child in PageManager.GetInstance().curPageNode.cacheLayer.Children)
                        {
                            if (child is FlashNode)
                            {
                                string flashinfo = Application.Current.FindResource("str_FlashTips").ToString();
                                MessageBoxEx.CozyTimeShow(flashinfo);
                                return;
                            }
                        }
                        node = new FlashNode(fileName);
                    }
                    else if (IsOffice(extension))
                    {
                        node = new OfficefileNode(fileName, true);
                    }
                        // If no branch matched, node is still null here and is passed on as it is.
                        if (style == EnumOpenStyle.TeachingInsertMedia)
                        {
                            PageManager.GetInstance().TeachingInsertMedia(node);
                        }
                        else
                        {
                            PageManager.GetInstance().InsertMedia(node);
                        }
                        break;
                    case EnumOpenStyle.localImage:
                        // GIF and SVG files are refused as backgrounds by checking whether the
                        // extension contains those member names.
                        if (IsImage(extension) && !extension.Contains(MediaFileType.gif.ToString()) && !extension.Contains(MediaFileType.svg.ToString()))
                        {
                            PageManager.GetInstance().ChangePageBackground(fileName);
                        }
                        else
                            (Application.Current).Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(Application.Current.FindResource("str_SetPageTip").ToString());
                            });
                        break;
                    case EnumOpenStyle.ReplaceSource:
                        // This replaces the source of the element recorded by the Change*Style
                        // methods. If none is recorded, nothing happens.
                        if (operationElement != null)
                            this.ChangeMediaSource(fileName, operationElement);
                        break;
                    case EnumOpenStyle.TextImage:
                        if (IsImage(extension))
                        {
                            TextManager.GetInstance().AddImageText(fileName);
                        }
                        else
                            (Application.Current).Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(Application.Current.FindResource("str_SetPageTip").ToString());
                            });
                        break;
                }
            }
        }

        private void IsVideoRrror(VideoNode node)
        {
            // The import-time message is shown first, before the failed node is removed.
            string fileinfo = Application.Current.FindResource("str_ImportTime").ToString();
            MessageBoxEx.ImportTimeShow(fileinfo);
            // In Edit mode, the node is removed from PageManager's current page and that page's
            // thumbnail is refreshed. Otherwise it is removed from PageToolCommand's current page,
            // with no thumbnail refresh.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(node);
                PageManager.GetInstance().UpdatePageThumb();
            }
            else
                PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(node);
        }
        private void IsVideoSuccess(VideoNode node)
        {
            PageNode page;
            // The page is chosen by the same Edit-mode test as in IsVideoRrror.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                page = PageManager.GetInstance().curPageNode;
            }
            else
                page = PageToolCommand.GetInstance().curPageNode;
            foreach(var video in page.cacheLayer.Children )
            {
                if(video is VideoNode)
                {
                    VideoNode node0 = video as VideoNode;
                    // Nodes are matched by Name, so every VideoNode that shares the reported
                    // node's name becomes visible. In Edit mode the thumbnail is refreshed for
                    // each match.
                    if (node0.Name == node.Name)
                    {
                        node0.Visibility = System.Windows.Visibility.Visible;
                        if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
                        {
                            PageManager.GetInstance().UpdatePageThumb();
                        }
                    }
                }
            }
        }
       
        public void IsProperty(EnumMediaReplaceType replaceType, MediaFileWindow win)
        {
            // Sets the window's filter radio buttons for a replace type. Setting IsChecked does
            // not raise the Click handler, so m_mediaShowType is not changed here. Office, and any
            // type without a case, leaves the buttons as they are.
            switch (replaceType)
            {
                case EnumMediaReplaceType.None:
                    win.multiMedia.IsChecked = true;
                    win.image.IsEnabled = true;
                    win.multiMedia.IsEnabled = true;
                    win.audioAndVideo.IsEnabled = true;
                    break;
                case EnumMediaReplaceType.Image:
                    win.image.IsChecked = true;
                    win.image.IsEnabled = true;
                    win.multiMedia.IsEnabled = false;
                    win.audioAndVideo.IsEnabled = false;
                    break;
                case EnumMediaReplaceType.Audio:
                    win.multiMedia.IsEnabled = false;
                    win.audioAndVideo.IsChecked = true;
                    win.audioAndVideo.IsEnabled = true;
                    win.image.IsEnabled = false;
                    break;
                case EnumMediaReplaceType.Video:
                    win.multiMedia.IsEnabled = false;
                    win.audioAndVideo.IsChecked = true;
                    win.audioAndVideo.IsEnabled = true;
                    win.image.IsEnabled = false;
                    break;
            }
           
        }
        public void InitMedia(Grid grid,MediaFileWindow win)
        {
            // m_grid and m_wplFolder must be set before LoadLogicFolder runs, because it can open
            // the first drive straight away, which needs both of them.
            m_grid = grid;
            m_wplFolder = m_grid.FindName("wplFolder") as WrapPanel;
            this.LoadLogicFolder();
            m_window = win;
            System.Windows.Controls.Button btnBack = m_grid.FindName("btnBack") as System.Windows.Controls.Button;
            // Each handler is added to the grid's named controls with AddHandler on the routed
            // Click event.
            btnBack.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.btnBack_Click));

            RadioButton desktopBtn = m_grid.FindName("radioBtn_desktop") as RadioButton;
            desktopBtn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Back_Desktop));

            RadioButton pictureBtn = m_grid.FindName("radioBtn_picture") as RadioButton;
            pictureBtn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Back_Desktop));

            RadioButton documentBtn = m_grid.FindName("radioBtn_document") as RadioButton;
            documentBtn.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Back_Desktop));

            // The three filter buttons share Btn_Multimedia, which reads their Name as the
            // MediaShowType to use.
            RadioButton radioBtn_InsertMultiMediaFile = m_grid.FindName("multiMedia") as RadioButton;
            radioBtn_InsertMultiMediaFile.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Btn_Multimedia));
            RadioButton image = m_grid.FindName("image") as RadioButton;
            image.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Btn_Multimedia));
            RadioButton audioAndVideo = m_grid.FindName("audioAndVideo") as RadioButton;
            audioAndVideo.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.Btn_Multimedia));

            System.Windows.Controls.Button btnLiestView = m_grid.FindName("btnLiestView") as System.Windows.Controls.Button;
            btnLiestView.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.btnLiestView_Click));


            this.btnInsert = m_grid.FindName("btnInsert") as System.Windows.Controls.Button;
            btnInsert.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.InsertFile));
           this.btnReplace = m_grid.FindName("btnReplace") as System.Windows.Controls.Button;
            // Insert and Replace share InsertFile. The action comes from m_curOpenStyle, not from
            // which button was pressed.
            btnReplace.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.InsertFile));
        }
        /// <summary>
        /// 更改媒体信息
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="obj"></param>
        public void ChangeMedioStyle(EnumMediaActionType cmd, object obj, FrameworkElement element)
        {
            // Dispatches on the node's runtime type. An element of any other type is ignored.
            if (element is ImageNode)
            {
                ImageNode imgNode = element as ImageNode;
                ChangeImageStyle(cmd, obj, imgNode);
            }
            else if(element is AudioNode)
            {
                AudioNode audionode = element as AudioNode;
                ChangeAudioNodeStyle(cmd, obj, audionode);
            }
            else if(element is VideoNode)
            {
                VideoNode videonode = element as VideoNode;
                ChangeVideoNodeStyle(cmd, obj, videonode);
            }
            else if(element is OfficefileNode)
            {
                OfficefileNode officenode = element as OfficefileNode;
                ChangeOfficeNodeStyle(cmd, obj, officenode);
            }
        }

        public void CloseWindow(bool CloseState)
        {
            // Writes the static active flag. This flag is shared across all uses of the manager.
            MediaManager.m_isActivate = CloseState;
        }

        /// <summary>
        /// When this is not None, PanelAddButtom filters by it in place of m_mediaShowType.
        /// </summary>
        EnumMediaReplaceType m_replaceType = EnumMediaReplaceType.None;

        /// <summary>
        /// The node that a ReplaceSource action updates. It is set by the Change*Style methods
        /// before they open the dialog.
        /// </summary>
        System.Windows.FrameworkElement operationElement = null;
    }
}
