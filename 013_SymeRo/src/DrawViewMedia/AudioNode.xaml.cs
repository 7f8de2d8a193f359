/*
 * Hosts one audio clip on a drawing page as a movable control with play/pause, a progress slider,
 * a volume popup and a collapsible progress panel. The path constructor points the media element
 * at the file, probes its duration with Mp3Player and starts a background copy into an AudioHead
 * cache folder through SavaLocal. Once the media opens, a one-second DispatcherTimer drives the
 * slider, and updatingFromTimer marks the timer's own updates so only user moves seek. Touch and
 * mouse presses select the node, and the transform and clone methods move, scale and copy it on an
 * InkCanvasEx or Canvas parent.
 */
#region using

using SymeRo.CustomCommand;
using DrawView_CommonLib;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Image = System.Windows.Controls.Image;
using MediaPlayer = System.Windows.Media.MediaPlayer;
using Point = System.Windows.Point;
using UserControl = System.Windows.Controls.UserControl;
using DrawView_UIResource;
using SymeRo.LoginWin;

#endregion

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// AudioNode.xaml 的交互逻辑
    /// </summary>
    public partial class AudioNode : UserControl
    {
        /// <summary>
        /// 音频本地缓存生成时拷贝完成为true，否则为false
        /// </summary>
        public bool IsOkCopy = false;

        /// <summary>
        /// 文件地址列表
        /// </summary>
        private Dictionary<string, string> audioPath = new Dictionary<string, string>();

        /// <summary>
        /// 读取音频时长失败时为true
        /// </summary>
        public bool Issucces = false;

        #region Constructors

        /// <summary>
        /// 初始化音频节点
        /// </summary>
        /// <param name="filePath"></param>
        public AudioNode(string filePath)
        {
            InitializeComponent();
            // The media source is set from the raw path, so filePath must be a form that Uri
            // accepts, such as an absolute file path.
            mediaElement.Source = new Uri(filePath);
            this.filePath = filePath;
            // Translate comes before scale in the group, so an offset is applied first and then
            // scaled along with the content.
            this.translateTransform = new TranslateTransform();
            this.scaleTransform = new ScaleTransform();
            TransformGroup trans = new TransformGroup();
            trans.Children.Add(this.translateTransform);
            trans.Children.Add(this.scaleTransform);
            this.RenderTransform = trans;
            // AddHandler is used so the grid's touch-down reaches Touch_DownEvent.
            grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(Touch_DownEvent));

            // The duration probe exists only to flag failure: the value in k is discarded.
            try
            {
                Mp3Player p = new Mp3Player();
                p.FileName = filePath;
                int k = p.Duration;
            }
            catch (Exception ex)
            {
                // Issucces ends up true when creating the player, setting its FileName or reading
                // Duration throws, and stays false otherwise.
                Issucces = true;
            }

            // The cache copy starts after the transforms and handlers are set up, so the node is
            // usable while the copy runs.
            SavaLocal(this.filePath);
        }

        /// <summary>
        /// 本地缓存函数生成
        /// </summary>
        /// <param name="path">原始文件</param> 
        public void SavaLocal(string path)
        {
            string m_tempFiles = null;
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                m_tempFiles = CommonVariable.s_TempFilePath + @"\";
            }
            else
            {
                m_tempFiles = CommonVariable.s_TempFilePath + @"\" + DrawView.GetInstance().OpenTime + @"\";
            }
            var audioName = System.IO.Path.GetFileName(path);
            // The AudioHead folder is created on demand before any lookup or copy touches it.
            if (!System.IO.Directory.Exists(m_tempFiles + "AudioHead"))
            {
                System.IO.Directory.CreateDirectory(m_tempFiles + "AudioHead");
            }
            try
            {
                bool issave = false;
                // audioPath belongs to this node and starts empty, so this lookup can only match
                // entries added by an earlier finished copy on the same node; a match swaps
                // audioName for the stored name and skips the copy.
                foreach (var item in audioPath)
                {
                    if (item.Key == StrByParamsHelper.GetFileMD5Hash(m_tempFiles + @"AudioHead\" + audioName))
                    {
                        issave = true;
                        audioName = item.Value;
                        break;
                    }
                }
                if (!issave)
                {
                    // The copy runs on a worker thread so that large files do not block the UI.
                    // Exceptions inside the thread are caught and logged there.
                    System.Threading.Thread m_theardMD5 = new System.Threading.Thread(delegate()
                    {
                        try
                        {
                        // m_tempFiles and audioName are captured from the calling method, so the
                        // thread uses the folder and name worked out before it started.
                        string savePath = m_tempFiles + @"AudioHead\";
                        // An existing cached file with the same name is kept as is: the thread
                        // leaves without copying, without touching IsOkCopy and without adding a
                        // dictionary entry.
                        if (File.Exists(savePath + audioName))
                        {
                            return;
                        }
                        // IsOkCopy is true only for the span of the copy, and is reset on success
                        // and on failure, so other code can read it as copy-in-progress.
                        IsOkCopy = true;
                        // The source is the node's filePath field, not the path argument; the two
                        // are the same when called from the constructor.
                        System.IO.File.Copy(filePath, savePath + audioName, true);
                        IsOkCopy = false;
                        // After the copy, the cached file's hash maps to its name so a later call
                        // on this node can find it.
                        audioPath.Add(StrByParamsHelper.GetFileMD5Hash(m_tempFiles + @"AudioHead\" + audioName), audioName);
                        System.GC.Collect();
                        }
                        catch (Exception copyEx)
                        {
                            IsOkCopy = false;
                            DrawViewLog.WriteLog(EnumlogType.Debug, copyEx.Message);
                        }
                    }); m_theardMD5.Start();
                }
            }
            catch (Exception ex)
            {
                // Errors outside the thread, such as the folder creation failing, are only logged,
                // so construction of the node still completes.
                DrawViewLog.WriteLog(EnumlogType.Debug, ex.Message);
            }
        }

        /// <summary>
        /// 深复制克隆音频节点
        /// </summary>
        /// <param name="audio"></param>
        public AudioNode(AudioNode audio)
        {
            // Unlike the path constructor, this one sets no media source, probes no duration and
            // starts no cache copy; it copies the path, the transforms and the position.
            InitializeComponent();
            this.filePath = audio.filePath;
            // The transforms are cloned rather than shared, so moving or scaling the copy leaves
            // the source node unchanged.
            translateTransform = audio.translateTransform.Clone();
            scaleTransform = audio.scaleTransform.Clone();
            TransformGroup trans = new TransformGroup();
            trans.Children.Add(this.translateTransform);
            trans.Children.Add(this.scaleTransform);
            this.RenderTransform = trans;
            double left = 0;
            double top = 0;
            // Position is read through the InkCanvas attached properties whatever the source's
            // parent is.
            left = InkCanvas.GetLeft(audio);
            top = InkCanvas.GetTop(audio);
            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
        }

        #endregion

        #region Properties

        #region Property scaleTransform

        private ScaleTransform _scaleTransform;

        /// <summary>
        /// ECO: 缩放
        /// </summary>
        public ScaleTransform scaleTransform
        {
            get
            {
                return _scaleTransform;
            }
            set
            {
                _scaleTransform = value;
            }
        }

        #endregion

        #region Property translateTransform

        private TranslateTransform _translateTransform;

        /// <summary>
        /// ECO: 偏移
        /// </summary>
        public TranslateTransform translateTransform
        {
            get
            {
                return _translateTransform;
            }
            set
            {
                _translateTransform = value;
            }
        }

        #endregion

        #region Property bound

        private Rect _bound;

        /// <summary>
        /// 相对于Page的矩形
        /// </summary>
        public Rect bound
        {
            get
            {
                // The parent is told apart by its type name: an InkCanvasEx parent stores position
                // in InkCanvas attached properties, anything else is read as a Canvas. A node with
                // no parent fails here.
                if (this.Parent.GetType().Name == "InkCanvasEx")
                {

                    // The rectangle is built fresh on each read from the attached position and the
                    // current Width and Height.
                    return new Rect()
                    {
                        X = InkCanvas.GetLeft(this),
                        Y = InkCanvas.GetTop(this),
                        Width = this.Width,
                        Height = this.Height
                    };
                }
                else
                {

                    return new Rect()
                    {
                        X = Canvas.GetLeft(this),
                        Y = Canvas.GetTop(this),
                        Width = this.Width,
                        Height = this.Height
                    };
                }

            }
        }

        #endregion

        #region Property filePath

        private string _filePath;

        /// <summary>
        /// 音频URL
        /// </summary>
        public string filePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }

        #endregion



        #endregion

        #region Function

        private void Touch_DownEvent(object sender, RoutedEventArgs e)
        {
            // Presses that start on a ThumbRadioButton or a Slider are let through without
            // selecting the node, so dragging the progress or volume controls does not also pick
            // the node.
            ThumbRadioButton slider = e.Source as ThumbRadioButton;
            Slider slider1 = e.Source as Slider;
            if (slider == null && slider1 == null)
            {
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                {
                    // In full-screen mode the touch point is taken relative to the page's cache
                    // layer and the page picks the element at that point; otherwise this node is
                    // selected directly.
                    Point point = ((TouchEventArgs)e).GetTouchPoint(TeachingToolCommand.GetInstance().curPageNode.cacheLayer).Position;
                    FullScreenManager.GetInstance().teachingPageNode.SelectElement(point);
                }
                else
                    ExcuteAttribuateCommand.GetInstance().SelectedElement(this);
            }
            // The event is marked handled only when s_IsHighVersion is set; otherwise it keeps
            // routing to parents.
            if (CommonVariable.s_IsHighVersion)
                e.Handled = true;
        }

        /// <summary>
        /// Mirrors Touch_DownEvent for the mouse, taking the point from the current mouse position
        /// instead of the touch.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            ThumbRadioButton slider = e.Source as ThumbRadioButton;
            Slider slider1 = e.Source as Slider;
            if (slider == null && slider1 == null)
            {
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                {
                    Point point = Mouse.GetPosition(TeachingToolCommand.GetInstance().curPageNode.cacheLayer);
                    FullScreenManager.GetInstance().teachingPageNode.SelectElement(point);
                }
                else
                    ExcuteAttribuateCommand.GetInstance().SelectedElement(this);
            }
            if (CommonVariable.s_IsHighVersion)
                e.Handled = true;
        }

        //是否处于未播放状态
        private bool m_IsVolue = true;
        //进度定时器
        private DispatcherTimer timer = null;
        private bool updatingFromTimer;
        //播放按钮事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button's "PlayOrPause" grid is looked up on each click, and every Image in it
            // gets the new icon.
            Grid btn = ChildObject.GetChildObject<Grid>(ibtnPlay, "PlayOrPause");
            // When stopped, the button switches to the PLAYImg icon and a "pause" tooltip and
            // starts playback; otherwise it shows PAUSEImg and "play" and pauses. The flag flips
            // at the end in either case.
            if (m_IsVolue)
            {
                foreach (var itme in btn.Children)
                {
                    if (itme is Image)
                    {
                        Image imag = new Image();
                        (itme as Image).Source = this.FindResource("PLAYImg") as BitmapImage;
                    }
                }
                ibtnPlay.ToolTip = this.FindResource("pause").ToString();
                //播放
                mediaElement.Play();
                ibtnPlay.IsChecked = true;
            }
            else
            {
                foreach (var itme in btn.Children)
                {
                    if (itme is Image)
                    {
                        Image imag = new Image();
                        (itme as Image).Source = this.FindResource("PAUSEImg") as BitmapImage;
                    }
                }
                ibtnPlay.ToolTip = this.FindResource("play").ToString();
                //暂停
                mediaElement.Pause();
                ibtnPlay.IsChecked = false;
            }
            m_IsVolue = !m_IsVolue;
        }

        /// <summary>
        /// 媒体打开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Slider units are seconds: a clip of 125.4 s gives a Maximum of 125.4, matching the
            // seek in ProgressSlider_ValueChanged.
            ProgressSlider.Maximum = mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
            tbMaxTime.Text = "/ " + CommonMethod.FormatTotalSeconds(mediaElement.NaturalDuration.TimeSpan.TotalSeconds);
            // A new timer is created and started each time the media opens, ticking once a second
            // to move the slider.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(timer_tick);
            timer.Start();
            if (mediaElement.NaturalDuration.HasTimeSpan)
            {
                TimeSpan time = mediaElement.NaturalDuration.TimeSpan;
            }
        }

        /// <summary>
        /// 定时器事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_tick(object sender, EventArgs e)
        {
            // Setting Value raises ValueChanged, which skips the seek for the timer's own update.
            updatingFromTimer = true;
            ProgressSlider.Value = mediaElement.Position.TotalSeconds;
            updatingFromTimer = false;
            // End of clip is taken as being within one second of the end: with Maximum 125.4 the
            // player resets once the position reaches 124.4 s.
            if (ProgressSlider.Value >= ProgressSlider.Maximum - 1)
            {
                Grid btn = ChildObject.GetChildObject<Grid>(ibtnPlay, "PlayOrPause");
                foreach (var itme in btn.Children)
                {
                    if (itme is Image)
                    {
                        Image imag = new Image();
                        (itme as Image).Source = this.FindResource("PAUSEImg") as BitmapImage;
                    }
                }
                // Stop returns the media to the start, and setting m_IsVolue back to true makes
                // the next click play from the beginning.
                mediaElement.Stop();
                ibtnPlay.ToolTip = this.FindResource("play").ToString();
                ibtnPlay.IsChecked = false;
                m_IsVolue = true;
            }
        }

        /// <summary>
        /// 拖动滚动条事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // This fires both for timer updates and for user clicks or drags; only the user's
            // changes seek. IsMoveToPointEnabled makes a click jump straight to that point.
            if (updatingFromTimer)
                return;
            // Slider value maps one-to-one to seconds of media position, since Maximum was set
            // from the clip's total seconds.
            mediaElement.Position = TimeSpan.FromSeconds(ProgressSlider.Value);
        }

        /// <summary>
        /// 折叠升起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtnFold_Click(object sender, RoutedEventArgs e)
        {
            // Collapsing the progress panel narrows the node by 318 and expanding widens it by
            // 318, so repeated toggles return to the original width; the page thumbnail is then
            // refreshed to show the new size.
            if (splSchedule.IsVisible == true)
            {
                ibtnFold.Visibility = System.Windows.Visibility.Collapsed;
                ibtnShrink.Visibility = System.Windows.Visibility.Visible;
                splSchedule.Visibility = System.Windows.Visibility.Collapsed;
                this.Width -= 318;
                ibtnFold.IsChecked = true;
            }
            else
            {
                ibtnFold.Visibility = System.Windows.Visibility.Visible;
                ibtnShrink.Visibility = System.Windows.Visibility.Collapsed;
                splSchedule.Visibility = System.Windows.Visibility.Visible;
                this.Width += 318;
                ibtnFold.IsChecked = false;
            }
            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 音量调节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtnVolue_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the volume popup between open and closed.
            popupVolume.IsOpen = !popupVolume.IsOpen;
        }

        #region Method TranslateTransform

        /// <summary>
        /// ECO: 平移变换
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public void TranslateTransform(double offsetX, double offsetY)
        {
            // The volume popup is closed before the node moves.
            popupVolume.IsOpen = false;
            // Canvas position is read first and used as is for a Canvas parent; an InkCanvasEx
            // parent rereads through InkCanvas. A parent of any other type leaves the node where
            // it is. Example: left 100 with offsetX 20 becomes 120.
            double left = Canvas.GetLeft(this);
            double top = Canvas.GetTop(this);
            if (this.Parent.GetType().Name == "InkCanvasEx")
            {

                left = InkCanvas.GetLeft(this);
                top = InkCanvas.GetTop(this);
                InkCanvas.SetLeft(this, left + offsetX);
                InkCanvas.SetTop(this, top + offsetY);
            }
            else if(this.Parent.GetType().Name == "Canvas")
            {
                Canvas.SetLeft(this, left + offsetX);
                Canvas.SetTop(this, top + offsetY);
            }
        }

        #endregion

        #region Method ScaleTransform

        /// <summary>
        /// ECO: 放大缩小
        /// </summary>
        /// <param name="rect"></param>
        public void ScaleTransform(Rect rect)
        {
        }


        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="currentScale"></param>
        /// <param name="originalScale"></param>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            popupVolume.IsOpen = false;
            // Size scales by the ratio of the two scales: a width of 400 with currentScale 1.5 and
            // originalScale 1 becomes 600.
            this.Width = this.Width * currentScale / originalScale;
            this.Height = this.Height * currentScale / originalScale;
            // Any width other than 400 puts the node into the collapsed layout through AudioSize.
            if (this.Width != 400)
            {
                AudioSize();
            }
            // Position scales by the same ratio as size, so a top of 50 becomes 75 at ratio 1.5;
            // the position is written back through InkCanvas.
            double top = InkCanvas.GetTop(this) * currentScale / originalScale;
            double left = InkCanvas.GetLeft(this) * currentScale / originalScale;
            _bound = new Rect(left, top, _bound.Width * currentScale / originalScale, _bound.Height * currentScale / originalScale);
            InkCanvas.SetTop(this, top);
            InkCanvas.SetLeft(this, left);
        }

        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="flag"></param>
        public void ScaleTransform(double scaleX, double scaleY, int flag)
        {
            // Only position is scaled here, each axis by its own factor, while size and the stored
            // bound's width and height stay as they are: a left of 200 with scaleX 0.5 becomes
            // 100.
            if (this.Width != 400)
            {
                AudioSize();
            }

            double top = InkCanvas.GetTop(this) * scaleY;
            double left = InkCanvas.GetLeft(this) * scaleX;
            _bound = new Rect(left, top, _bound.Width, _bound.Height);
            InkCanvas.SetTop(this, top);
            InkCanvas.SetLeft(this, left);
        }

        /// <summary>
        /// 克隆实现
        /// </summary>
        /// <param name="audio"></param>
        /// <returns></returns>
        public AudioNode Clone(AudioNode audio)
        {
            // The copy goes through the path constructor, so it gets its own media source,
            // duration probe and cache copy, then takes the source's size and position.
            AudioNode newAudio = new AudioNode(audio.filePath);
            newAudio.Height = audio.Height;
            newAudio.Width = audio.Width;
            double left = 0;
            double top = 0;
            // A node with no parent is treated like one on an InkCanvasEx and copied through the
            // InkCanvas attached properties.
            if (audio.Parent == null || (audio.Parent.GetType().Name == "InkCanvasEx"))
            {
                left = InkCanvas.GetLeft(audio);
                top = InkCanvas.GetTop(audio);
                InkCanvas.SetLeft(newAudio, left);
                InkCanvas.SetTop(newAudio, top);
            }
            else
            {
                left = Canvas.GetLeft(audio);
                top = Canvas.GetTop(audio);
                Canvas.SetLeft(newAudio, left);
                Canvas.SetTop(newAudio, top);
            }
            return newAudio;

        }

        /// <summary>
        /// 克隆灰色框实现
        /// </summary>
        /// <returns></returns>
        public AudioNode Clone()
        {
            // Builds a faded copy, 40 high at 0.3 opacity with the same width and no position, for
            // use as a grey outline.
            AudioNode newAudio = new AudioNode(filePath);
            newAudio.Height = 40;
            newAudio.Width = this.Width;
            newAudio.Opacity = 0.3;
            return newAudio;
        }
        #endregion

        /// <summary>
        /// 音频节点缩小
        /// </summary>
        public void AudioSize()
        {

            try
            {
                // Switches to the collapsed layout without changing Width, unlike the fold
                // buttons, which also take off 318.
                ibtnFold.Visibility = System.Windows.Visibility.Collapsed;
                ibtnShrink.Visibility = System.Windows.Visibility.Visible;
                splSchedule.Visibility = System.Windows.Visibility.Collapsed;
                ibtnFold.IsChecked = true;
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so callers such as ScaleTransform still
                // see it.
                DrawViewLog.WriteLog("音频节点缩小错误");
                throw;
            }

        }



        #endregion

        #region Event

        #region Method ibtnShrink_Click

        /// <summary>
        /// 升起按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtnShrink_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle as ibtnFold_Click: collapsing takes 318 off the width, expanding adds it
            // back, and the page thumbnail is refreshed afterwards.
            if (splSchedule.IsVisible == true)
            {
                ibtnFold.Visibility = System.Windows.Visibility.Collapsed;
                ibtnShrink.Visibility = System.Windows.Visibility.Visible;
                splSchedule.Visibility = System.Windows.Visibility.Collapsed;
                this.Width -= 318;
                ibtnFold.IsChecked = true;
            }
            else
            {
                ibtnFold.Visibility = System.Windows.Visibility.Visible;
                ibtnShrink.Visibility = System.Windows.Visibility.Collapsed;
                splSchedule.Visibility = System.Windows.Visibility.Visible;
                this.Width += 318;
                ibtnFold.IsChecked = false;
            }
            PageManager.GetInstance().UpdatePageThumb();
        }

        #endregion



        #endregion

    }
}
