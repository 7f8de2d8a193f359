/*
 * Hosts one inserted video on a drawing page as a user control. The constructor points the media
 * element at the given file and builds a render transform of a translate followed by a scale. Once
 * the media opens, a one-second timer keeps the progress slider in step with playback, and
 * SavaLocal starts copying the file into a temp folder. Playback is toggled by Play, which flips
 * the play and m_IsPlay flags and swaps the play button's picture; before it, Button_Click has
 * CloseOtherVideo rewind and toggle the other VideoNodes on the same page layer that are flagged
 * as playing. Enlarging saves the current size and position into the wind* values, which shrinking
 * reads back. The ScaleTransform, GestureTransform and UndoTransform overloads resize the control
 * with a floor of 100 in each dimension, move it through InkCanvas or Canvas attached values
 * chosen by the parent's type name, and keep the private _bound rectangle in step.
 */
namespace SymeRo.DrawViewMedia
{
    using ICSharpCode.SharpZipLib.Zip;
    using SymeRo.CustomCommand;
    using SymeRo.DrawViewPage;
    using SymeRo.LoginWin;
    using SymeRo.TeachingModel;
    using DrawView_CommonLib;
    using DrawView_UIResource;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    public partial class VideoNode : UserControl
    {
        /// <summary>
        /// Invoked with this node from mediaElement_MediaFailed; when it is null the failure is not
        /// reported anywhere.
        /// </summary>
        public Action<VideoNode> IsErrorAction;
        /// <summary>
        /// Invoked with this node from mediaElement_MediaOpened, after the slider and timer are set
        /// up and before the temp copy is started.
        /// </summary>
        public Action<VideoNode> IsSuccessAction;
        /// <summary>
        /// Backing values for the saved size and position: ibtnScalMax_Click fills them before
        /// enlarging, and ibtnScalMin_Click and the Escape key read them to put the control back.
        /// </summary>
        private double _windWidth;
        private double _windHeight;
        private double _windLeft;
        private double _windTop;
        /// <summary>
        /// Rectangle kept in step by the scale, gesture and undo methods and copied by Clone; the
        /// public bound property does not read it.
        /// </summary>
        private Rect _bound;
        /// <summary>
        /// Created in the constructor and placed second in the render TransformGroup, so it applies
        /// after translateTransform.
        /// </summary>
        public ScaleTransform scaleTransform
        {
            get;
            set;
        }
        public TranslateTransform translateTransform
        {
            get;
            set;
        }
        public double windWidth
        {
            get
            {
                return this._windWidth;
            }
            set
            {
                this._windWidth = value;
            }
        }
        public double windHeight
        {
            get
            {
                return this._windHeight;
            }
            set
            {
                this._windHeight = value;
            }
        }
        public double windLeft
        {
            get
            {
                return this._windLeft;
            }
            set
            {
                this._windLeft = value;
            }
        }
        public double windTop
        {
            get
            {
                return this._windTop;
            }
            set
            {
                this._windTop = value;
            }
        }
        /// <summary>
        /// Built fresh on each read from the InkCanvas Left/Top attached values and the control's
        /// Width and Height, independent of _bound.
        /// </summary>
        public Rect bound
        {
            get
            {
                return new Rect
                {
                    X = InkCanvas.GetLeft(this),
                    Y = InkCanvas.GetTop(this),
                    Width = base.Width,
                    Height = base.Height,
                };
            }
        }
        /// <summary>
        /// Source path passed to the constructor; SavaLocal copies from it and both Clone overloads
        /// build new nodes from it.
        /// </summary>
        public string filePath
        {
            get;
            set;
        }
        //Customize the fields
        private Dictionary<string, string> VideoPath = new Dictionary<string, string>();
        /// <summary>
        /// Set to true only while the background File.Copy in SavaLocal runs, and cleared after the
        /// copy and again in that thread's finally block.
        /// </summary>
        public bool IsOkCopy;

        /// <summary>
        /// Is the mouse at the video control
        /// </summary>
        private bool _isMouseLeaveScreen = false;
        /// <summary>
        /// Is the sound on
        /// </summary>
        private bool m_IsVolue = true;
        /// <summary>
        /// Whether playing
        /// </summary>
        public bool play = false;
        /// <summary>
        /// Default magnification attribute
        /// </summary>
        private double Win_width;
        /// <summary>
        /// Together with Win_width, the control size read in the constructor right after
        /// InitializeComponent; the Escape handler resets Width and Height to these.
        /// </summary>
        private double Win_hight;
        /// <summary>
        /// Media element size read at the same moment; Escape and ibtnScalMin_Click restore
        /// mediaElement.Width and Height from these, so sizes set later by ScaleTransform(Rect) do
        /// not survive a restore.
        /// </summary>
        private double mediaElement_Width;
        private double mediaElement_Height;
        /// <summary>
        /// Record the current page insertion pictures location
        /// </summary>
        private int m_curPosition;
        /// <summary>
        /// Is full screen display
        /// </summary>
        public bool m_IsFullScreen;
        /// <summary>
        /// Is it playing
        /// </summary>
        public bool m_IsPlay;
        /// <summary>
        /// Current watch
        /// </summary>
        private DispatcherTimer timer = null;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath"></param>
        public VideoNode(string filePath)
        {
            // InitializeComponent must run first so mediaElement, grid and the other named parts
            // exist before the lines below use them.
            this.InitializeComponent();
            // Opening happens later; the slider range and the timer are only set up in
            // mediaElement_MediaOpened.
            this.mediaElement.Source = new Uri(filePath);
            this.filePath = filePath;
            this.translateTransform = new TranslateTransform();
            this.scaleTransform = new ScaleTransform();
            // Translate is added before scale, so a point is shifted first and then scaled, which
            // means translation amounts are themselves multiplied by scaleTransform.
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(this.translateTransform);
            transformGroup.Children.Add(this.scaleTransform);
            this.RenderTransform = transformGroup;
            // Touches on the grid go to Touch_DownEvent, which casts the routed args back to
            // TouchEventArgs.
            this.grid.AddHandler(UIElement.TouchDownEvent, new RoutedEventHandler(this.Touch_DownEvent));
            this.KeyDown += VideoNode_KeyDown;
            // Read after InitializeComponent, so these are whatever sizes the markup set, or NaN
            // if it set none.
            Win_width = this.Width;
            Win_hight = this.Height;
            mediaElement_Width = mediaElement.Width;
            mediaElement_Height = mediaElement.Height;
            m_IsFullScreen = false;
            m_IsPlay = false;
        }
        /// <summary>
        /// Copies the video into a temp folder on a background thread, naming the folder after
        /// DrawView's OpenTime when it has one.
        /// </summary>
        public void SavaLocal(string path)
        {
            string m_tempFiles = null;
            // With no OpenTime the folder is s_TempFilePath + "TempVideo"; otherwise it is
            // s_TempFilePath + OpenTime + "\TempVideo", so different OpenTime values give
            // different folders.
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                m_tempFiles = CommonVariable.s_TempFilePath + "TempVideo";
            }
            else
            {
                m_tempFiles = CommonVariable.s_TempFilePath + DrawView.GetInstance().OpenTime + @"\TempVideo";
            }
            // Only the file name is kept, so two sources with the same name in different folders
            // map to the same destination file.
            string videoName = Path.GetFileName(path);
            // The folder is created before the hash lookup and copy because both work on paths
            // inside it.
            if (!Directory.Exists(m_tempFiles + @"\"))
            {
                Directory.CreateDirectory(m_tempFiles + @"\");
            }
            try
            {
                bool isSame = false;
                // Looks for a key equal to the MD5 of the destination file, calling the hash
                // helper again for each entry; on a match the stored name replaces videoName and
                // no copy is started.
                foreach (KeyValuePair<string, string> item in VideoPath)
                {
                    if (item.Key == StrByParamsHelper.GetFileMD5Hash(m_tempFiles + @"\" + videoName))
                    {
                        isSame = true;
                        videoName = item.Value;
                        break;
                    }
                }
                if (!isSame)
                {
                    // File.Copy runs on a new thread, off the UI thread that calls this method
                    // from mediaElement_MediaOpened.
                    Thread t1 = new Thread(() =>
                    {
                        string to = m_tempFiles + @"\";
                        try
                        {
                            // An existing destination file is left as is: no copy, no dictionary
                            // entry, and IsOkCopy stays false.
                            if (!File.Exists(to + videoName))
                            {
                                IsOkCopy = true;
                                // Overwrite is requested, but the File.Exists check above means
                                // this only writes when no file is there.
                                File.Copy(this.filePath, to + videoName, true);
                                IsOkCopy = false;
                                // The key is the MD5 of the new copy and the value its file name;
                                // Dictionary.Add throws on a duplicate key, and the catch below
                                // logs that.
                                VideoPath.Add(StrByParamsHelper.GetFileMD5Hash(m_tempFiles + @"\" + videoName), videoName);
                                GC.Collect();
                            }
                        }
                        catch (Exception copyEx)
                        {
                            // Copy and hashing errors are only logged by message; the caller gets
                            // no signal.
                            DrawViewLog.WriteLog(EnumlogType.ErrorLog, copyEx.Message);
                        }
                        finally
                        {
                            IsOkCopy = false;
                        }
                    });
                    t1.Start();
                }
            }
            catch (Exception ex)
            {
                // Only exceptions raised on the calling thread, such as from the hash helper or
                // thread start, land here; failures inside t1 are handled by its own catch.
                DrawViewLog.WriteLog(EnumlogType.ErrorLog, ex.Message);
            }

        }
        /// <summary>
        /// Handle button map keyboard keystroke
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoNode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // While enlarged, Escape is handed to ibtnScalMin_Click and nothing else below
                // runs.
                if (m_IsFullScreen)
                {
                    ibtnScalMin_Click(this, null);
                    return;
                }
                // Otherwise the control and media element go back to their constructor-time sizes
                // and the control moves to windLeft/windTop.
                this.Width = Win_width;
                this.Height = Win_hight;
                mediaElement.Width = mediaElement_Width;
                mediaElement.Height = mediaElement_Height;
                // The parent is told apart by its runtime type name, so a subclass of InkCanvas
                // takes the Canvas branch; Parent must not be null here, since GetType is called
                // on it.
                if (this.Parent.GetType().Name == "InkCanvas")
                {
                    InkCanvas.SetLeft(this, windLeft);
                    InkCanvas.SetTop(this, windTop);
                }
                else
                {
                    Canvas.SetLeft(this, windLeft);
                    Canvas.SetTop(this, windTop);
                }
            }
        }
        public void ucVideo_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void ucVideo_MouseLeave(object sender, MouseEventArgs e)
        {
            isToolbar = false;
        }
        /// <summary>
        /// Set by mouse or touch down on girdTool and cleared when the mouse leaves the control;
        /// while it is set, Touch_DownEvent skips selection and focus.
        /// </summary>
        public bool isToolbar = false;
        /// <summary>
        /// When isToolbar is clear, touching anything but a ThumbRadioButton or Slider selects the
        /// video, and the control takes focus either way so the Escape key can reach
        /// VideoNode_KeyDown.
        /// </summary>
        private void Touch_DownEvent(object sender, RoutedEventArgs e)
        {
            if (!isToolbar)
            {
                ThumbRadioButton button = e.Source as ThumbRadioButton;
                Slider slider = e.Source as Slider;
                if (button == null && slider == null)
                {
                    // In full-screen mode the touch point, taken relative to the cache layer of
                    // TeachingToolCommand's current page, is passed to the teaching page node's
                    // SelectElement; in other modes the node is selected directly through
                    // ExcuteAttribuateCommand.
                    if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                    {
                        // This cast holds because the constructor registers the handler for
                        // TouchDownEvent.
                        Point position = ((TouchEventArgs)e).GetTouchPoint(TeachingToolCommand.GetInstance().curPageNode.cacheLayer).Position;
                        FullScreenManager.GetInstance().teachingPageNode.SelectElement(position);
                    }
                    else
                        ExcuteAttribuateCommand.GetInstance().SelectedElement<VideoNode>(this);
                }
                this.Focus();
                if (CommonVariable.s_IsHighVersion)
                    e.Handled = true;
            }
            // The touch is marked handled on every path, whether or not isToolbar is set, so
            // parent elements see it as handled.
            e.Handled = true;
        }

        /// <summary>
        /// Repeats the touch selection on mouse release using the mouse position on the same cache
        /// layer; unlike the touch path it ignores isToolbar, does not take focus, and marks the
        /// event handled only when s_IsHighVersion is set.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            ThumbRadioButton button = e.Source as ThumbRadioButton;
            Slider slider = e.Source as Slider;
            if (button == null && slider == null)
            {
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
                {
                    Point position = Mouse.GetPosition(TeachingToolCommand.GetInstance().curPageNode.cacheLayer);
                    FullScreenManager.GetInstance().teachingPageNode.SelectElement(position);
                }
                else
                    ExcuteAttribuateCommand.GetInstance().SelectedElement<VideoNode>(this);
            }
            if (CommonVariable.s_IsHighVersion)
                e.Handled = true;
        }

        /// <summary>
        /// Play the button click events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //Play media
            CloseOtherVideo();
            // CloseOtherVideo runs first, so other videos flagged as playing are rewound and
            // toggled through their own Play before this node's Play flips its state.
            Play();
        }

        /// <summary>
        /// Insert the media initialization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            //Initializes progress control
            this.ProgressSlider.Maximum = this.mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
            //Initializes the maximum label
            this.tbMaxTime.Text = "/" + CommonMethod.FormatTotalSeconds(this.mediaElement.NaturalDuration.TimeSpan.TotalSeconds);

            //Initializes the timer
            timer = new DispatcherTimer();
            //This deals with the incoming poor performance causes playback lag
            timer.Interval = TimeSpan.FromSeconds(1);
            // The timer is created in this handler, so ProgressSlider_ValueChanged and
            // ProgressSlider_DragStarted need MediaOpened to have run before they touch it.
            timer.Tick += timer_tick;
            timer.Start();
            //Display control panel
            ucVideo_MouseEnter(null, null);

            // Success is reported only after the slider maximum, time label and timer are ready,
            // so a handler can rely on them.
            if (IsSuccessAction != null)
            {
                IsSuccessAction.Invoke(this);
            }
            // The temp copy of filePath is started only after the media has opened.
            SavaLocal(this.filePath);
        }
        /// <summary>
        /// Display the current time, play the time of the corresponding controls change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_tick(object sender, EventArgs e)
        {
            // Runs once a second and moves the slider to the playback position in seconds.
            this.ProgressSlider.Value = mediaElement.Position.TotalSeconds;
            //Processing time to complete
            if (this.ProgressSlider.Value >= this.ProgressSlider.Maximum - 1)
            {
                // Stop rewinds to the start; the button then gets the play picture and both play
                // flags are cleared, so the next Play call starts playback rather than pausing.
                mediaElement.Stop();
                //Changed to play the button graph
                var parentGrid = LoginWin.ChildObject.GetChildObject<Grid>(ibtnPlay, "PART_Thumb");
                // Unlike Play, there is no null check on the PART_Thumb grid here, so the template
                // part must exist.
                foreach (object playItem in parentGrid.Children)
                {
                    if ((playItem as Image) != null)
                    {
                        (playItem as Image).Source = (BitmapImage)FindResource("video_play");
                    }
                }
                this.mediaElement.Pause();
                this.play = false;
                m_IsPlay = false;
                this.ibtnPlay.IsChecked = false;
                this.ibtnPlay.ToolTip = FindResource("strVideoTips2").ToString();
                this.ibtnPlay.IsChecked = false;
            }
        }
        /// <summary>
        /// Drag the progress bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressSlider_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Seeks to the slider value in seconds and restarts the timer; LoadedBehavior must be
            // Manual for Position, Play and Pause to be driven from code.
            mediaElement.LoadedBehavior = MediaState.Manual;
            // Only m_IsPlay is cleared; play and the button picture keep their values.
            m_IsPlay = false;
            mediaElement.Position = TimeSpan.FromSeconds(ProgressSlider.Value);
            // Resumes the ticks that ProgressSlider_DragStarted stopped.
            timer.Start();
        }
        /// <summary>
        /// Click the screenshot button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtnFold_Click(object sender, RoutedEventArgs e)
        {
            //Refresh or not
            if (mediaElement.ActualWidth > 0 || mediaElement.ActualHeight > 0)
            {
                // Renders the media element's current frame at its actual pixel size and 96 DPI
                // into a bitmap and wraps it in a new ImageNode; the check above skips this when
                // neither size is positive.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)mediaElement.ActualWidth, (int)mediaElement.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(mediaElement);
                ImageNode node = new ImageNode(BitmapFrame.Create(rtb));
                // In edit mode the image goes in through InsertMedia, otherwise through
                // TeachingInsertMedia; this video is then removed and added again so it is the
                // last child of the cache layer.
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
                {
                    PageManager.GetInstance().InsertMedia(node);
                    PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(this);
                    PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(this);
                }
                else
                {
                    PageManager.GetInstance().TeachingInsertMedia(node);
                    PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Remove(this);
                    PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(this);
                }

                Rect rect = new Rect();
                // Screenshots are laid out on a 3×3 grid with 30-unit margins and gaps, each cell
                // (size - 120) / 3; a 1920-wide layer gives 600-wide cells, and position 4 is
                // column 1, row 1, so X = 30 + 630 × 1 = 660.
                rect.Width = (PageManager.GetInstance().curPageNode.cacheLayer.Width - 120) / 3;
                rect.Height = (PageManager.GetInstance().curPageNode.cacheLayer.Height - 120) / 3;
                rect.X = 30 + (rect.Width + 30) * (m_curPosition % 3);
                rect.Y = 30 + (rect.Height + 30) * (m_curPosition / 3);
                node.ScaleTransform(rect);
                // m_curPosition runs 0 to 8 and then wraps, so the tenth screenshot goes back to
                // the first cell's place.
                if (m_curPosition < 8)
                {
                    m_curPosition++;
                }
                else
                {
                    m_curPosition = 0;
                }
            }
        }
        /// <summary>
        /// Click the enlarge screen buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ibtnScalMax_Click(object sender, RoutedEventArgs e)
        {
            // The full-screen window's insert popup is closed in every mode, so
            // FullScreenManager's m_fullSreenWin must exist even in edit mode.
            FullScreenManager.GetInstance().m_fullSreenWin.teachingTool.PopInsert.IsOpen = false;
            windHeight = this.Height;
            windWidth = this.Width;
            // The position is first read from Canvas values and then replaced by InkCanvas values
            // when the parent is an InkCanvas, so windLeft/windTop match whichever panel hosts the
            // control.
            windLeft = Canvas.GetLeft(this);
            windTop = Canvas.GetTop(this);
            if (this.Parent.GetType().Name == "InkCanvas")
            {
                windLeft = InkCanvas.GetLeft(this);
                windTop = InkCanvas.GetTop(this);
            }

            // In full-screen mode the control is pinned at 0,0, and its max size, the media
            // element and ucVideo take the cache layer's size; the window's tool bars, side menu
            // and info are hidden, the teaching state becomes None and the toolCanvas is emptied.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
            {
                InkCanvas.SetLeft(this, 0);
                InkCanvas.SetTop(this, 0);
                this.MaxWidth = PageToolCommand.GetInstance().curPageNode.cacheLayer.Width;
                this.MaxHeight = PageToolCommand.GetInstance().curPageNode.cacheLayer.Height;
                mediaElement.Width = this.MaxWidth;
                mediaElement.Height = this.MaxHeight;
                this.ucVideo.Width = this.MaxWidth;
                this.ucVideo.Height = this.MaxHeight;
                FullScreenManager.GetInstance().m_fullSreenWin.gridTool.Visibility = Visibility.Hidden;
                FullScreenManager.GetInstance().m_fullSreenWin.sidermenu.Visibility = Visibility.Hidden;
                FullScreenManager.GetInstance().m_fullSreenWin.toolInfo.Visibility = Visibility.Hidden;
                FullScreenManager.GetInstance().m_fullSreenWin.BtnOtherside.Visibility = Visibility.Hidden;
                FullScreenManager.GetInstance().state = EnumTeachingType.None;

                PageToolCommand.GetInstance().curPageNode.toolCanvas.Children.Clear();
            }
            else if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                // Edit mode sizes against PageManager's current page instead of PageToolCommand's;
                // in any other mode only the flag and the button visibility below change.
                InkCanvas.SetLeft(this, 0);
                InkCanvas.SetTop(this, 0);
                this.MaxWidth = PageManager.GetInstance().curPageNode.cacheLayer.Width;
                this.MaxHeight = PageManager.GetInstance().curPageNode.cacheLayer.Height;
                mediaElement.Width = this.MaxWidth;
                mediaElement.Height = this.MaxHeight;
                this.ucVideo.Width = this.MaxWidth;
                this.ucVideo.Height = this.MaxHeight;
                SelectToolManager.GetInstance().SetContentControl();
                PageManager.GetInstance().curPageNode.toolCanvas.Children.Clear();
            }
            // This flag makes Escape call ibtnScalMin_Click and makes TranslateTransform and both
            // GestureTransform overloads leave the control in place.
            m_IsFullScreen = true;
            this.ibtnScalMin.Visibility = Visibility.Visible;
            this.ibtnScalMax.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Click on the zoom screen button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ibtnScalMin_Click(object sender, RoutedEventArgs e)
        {
            this.ibtnScalMax.Visibility = Visibility.Visible;
            this.ibtnScalMin.Visibility = Visibility.Hidden;
            // The size and the position are restored from the values saved on enlarge.
            this.Width = windWidth;
            this.Height = windHeight;
            // The media element goes back to its constructor-time size rather than to a size saved
            // on enlarge.
            mediaElement.Width = mediaElement_Width;
            mediaElement.Height = mediaElement_Height;
            // Full-screen mode also moves the selection border, when there is one, to the restored
            // rectangle, shows the window's tools again and sets the teaching state back to
            // Select.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
            {
                InkCanvas.SetLeft(this, windLeft);
                InkCanvas.SetTop(this, windTop);
                if (FullScreenManager.GetInstance().teachingPageNode.selectedBorder != null)
                    FullScreenManager.GetInstance().teachingPageNode.selectedBorder.SetBorderSize(new Rect(windLeft, windTop, this.Width, this.Height));
                FullScreenManager.GetInstance().m_fullSreenWin.gridTool.Visibility = Visibility.Visible;
                FullScreenManager.GetInstance().m_fullSreenWin.sidermenu.Visibility = Visibility.Visible;
                FullScreenManager.GetInstance().m_fullSreenWin.toolInfo.Visibility = Visibility.Visible;
                FullScreenManager.GetInstance().m_fullSreenWin.BtnOtherside.Visibility = Visibility.Visible;
                FullScreenManager.GetInstance().state = EnumTeachingType.Select;
            }
            else
            {
                // InkCanvas attached values are written in both branches, whatever the parent type
                // was when enlarging.
                InkCanvas.SetLeft(this, windLeft);
                InkCanvas.SetTop(this, windTop);
                SelectToolManager.GetInstance().SetContentControl();
            }
            m_IsFullScreen = false;
            // The page thumbnail is refreshed after every restore, in either mode.
            PageManager.GetInstance().UpdatePageThumb();
        }


        /// <summary>
        /// Click the mute button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtnVolue_Click(object sender, RoutedEventArgs e)
        {
            //Click again to perform muting or sound
            if (m_IsVolue)
            {
                // Setting Volume directly replaces the slider binding, so while muted the slider
                // no longer drives the volume.
                this.mediaElement.Volume = 0;
                m_IsVolue = false;
            }
            else
            {
                // Unmuting binds Volume to sliderVolume.Value again rather than storing an old
                // volume, so the sound comes back at whatever the slider shows.
                this.mediaElement.SetBinding(MediaElement.VolumeProperty, new Binding("Value") { Source = this.sliderVolume });
                m_IsVolue = true;
            }
        }


        /// <summary>
        /// Start the progress bar is dragged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressSlider_DragStarted(object sender, RoutedEventArgs e)
        {
            // The play button is set back to its play picture and the play flag is cleared.
            // m_IsPlay is set to true here.
            mediaElement.LoadedBehavior = MediaState.Manual;

            this.ibtnPlay.IsChecked = false;
            // Playback is paused during the drag and the timer is stopped so timer_tick does not
            // overwrite the slider value while it is being moved.
            this.mediaElement.Pause();
            this.play = false;

            //Suspend timer
            timer.Stop();
            //Changed to play the button graph
            var parentGrid = LoginWin.ChildObject.GetChildObject<Grid>(ibtnPlay, "PART_Thumb");
            foreach (object playItem in parentGrid.Children)
            {
                if ((playItem as Image) != null)
                {
                    (playItem as Image).Source = (BitmapImage)FindResource("video_play");
                }
            }

            // This tooltip is set on the whole control, not on ibtnPlay.
            this.ToolTip = FindResource("mediaPause").ToString();
            m_IsPlay = true;
        }
        /// <summary>
        /// Play
        /// </summary>
        public void Play()
        {

            // Toggles on the play flag, not m_IsPlay; if the button's PART_Thumb grid is not found
            // the call returns having changed only LoadedBehavior.
            mediaElement.LoadedBehavior = MediaState.Manual;
            var parentGrid = LoginWin.ChildObject.GetChildObject<Grid>(ibtnPlay, "PART_Thumb");
            if (parentGrid == null)
                return;
            //Determines whether to play
            if (!this.play)
            {
                //Change switch button tips to are playing
                this.ibtnPlay.ToolTip = FindResource("mediaPause").ToString();
                //Change to control the play button graph
                foreach (object playItem in parentGrid.Children)
                {
                    if ((playItem as Image) != null)
                    {
                        (playItem as Image).Source = (BitmapImage)FindResource("videoplay2");
                    }
                }
                //Start play
                mediaElement.Play();
                //Switch buttons
                this.ibtnPlay.IsChecked = true;
                m_IsPlay = true;
            }
            else
            {
                foreach (object playItem in parentGrid.Children)
                {
                    if ((playItem as Image) != null)
                    {
                        (playItem as Image).Source = (BitmapImage)FindResource("video_play");
                    }
                }
                // In the pause branch the tooltip goes on the control itself, while the play
                // branch sets it on ibtnPlay.
                this.ToolTip = FindResource("strVideoTips2").ToString();
                this.mediaElement.Pause();
                m_IsPlay = false;
                this.ibtnPlay.IsChecked = false;
            }
            // Flipped last so both branches test the state as it was on entry.
            this.play = !this.play;
        }

        /// <summary>
        /// Refresh the position
        /// </summary>
        /// <param name="offsetX">X-axis offset</param>
        /// <param name="offsetY">Offset on the Y axis</param>
        public void TranslateTransform(double offsetX, double offsetY)
        {
            // While enlarged the control stays put: the selection border is given the negated
            // offset and its stored offsets are zeroed, and any exception from a missing page node
            // or border is swallowed.
            if (m_IsFullScreen)
            {
                try
                {
                    FullScreenManager.GetInstance().teachingPageNode.selectedBorder.TranslateSelectedBorder(-offsetX, -offsetY);
                    FullScreenManager.GetInstance().teachingPageNode.selectedBorder.m_offsetX = 0;
                    FullScreenManager.GetInstance().teachingPageNode.selectedBorder.m_offsetY = 0;
                }
                catch (Exception)
                {
                }
                return;
            }
            double top = 0;
            double left = 0;
            // Otherwise the position read by CommonMethod.GetPosition is moved by the offset, and
            // the tool bar fades from 0 to 0.5 opacity over one second.
            CommonMethod.GetPosition(this, out left, out top);
            CommonMethod.SetPosition(this, left + offsetX, top + offsetY);
            DoubleAnimation animation2 = new DoubleAnimation(0, 0.5, new Duration(TimeSpan.FromSeconds(1)));
            this.girdTool.BeginAnimation(OpacityProperty, animation2);
        }

        /// <summary>
        /// Resize
        /// </summary>
        public void ScaleTransform(Rect rect)
        {
            // Sizes the control to rect with a floor of 100 per side and moves it to rect's
            // corner; the media element gets the clamped size, so a rect of 80 × 300 gives a 100 ×
            // 300 control and media element.
            this.Width = rect.Width;
            this.Height = rect.Height;
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Height < 100)
            {
                this.Height = 100;
            }
            CommonMethod.SetPosition(this, rect.X, rect.Y);
            mediaElement.Width = this.Width;
            mediaElement.Height = this.Height;
        }
        /// <summary>
        /// Zoom
        /// </summary>
        /// <param name="currentScale"></param>
        /// <param name="originalScale"></param>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            // Scales size and InkCanvas position by currentScale / originalScale: going from 1.0
            // to 1.5 turns a 200 × 120 control at (40, 20) into 300 × 180 at (60, 30); the local
            // windTop/windLeft shadow the properties, so the saved restore point is untouched.
            this.Width = this.Width * currentScale / originalScale;
            this.Height = this.Height * currentScale / originalScale;
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Height < 100)
            {
                this.Height = 100;
            }
            double windTop = InkCanvas.GetTop(this) * currentScale / originalScale;
            double windLeft = InkCanvas.GetLeft(this) * currentScale / originalScale;
            this._bound = new Rect(windLeft, windTop, this._bound.Width * currentScale / originalScale, this._bound.Height * currentScale / originalScale);
            InkCanvas.SetTop(this, windTop);
            InkCanvas.SetLeft(this, windLeft);
        }
        /// <summary>
        /// zoom
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <param name="flag">0 Expand 1 Shrink</param>
        public void ScaleTransform(double scaleX, double scaleY, double flag)
        {
            // The size is always multiplied, while flag 0 multiplies the position and any other
            // value divides it; scaleX 2 with flag 1 turns Width 150 into 300 but Left 100 into
            // 50.
            this.Width *= scaleX;
            this.Height *= scaleY;
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Height < 100)
            {
                this.Height = 100;
            }
            // Canvas values are computed first and recomputed from InkCanvas values when the
            // parent is an InkCanvas; a parent of any other type leaves position and _bound
            // unchanged.
            double windTop = flag == 0 ? Canvas.GetTop(this) * scaleY : Canvas.GetTop(this) / scaleY;
            double windLeft = flag == 0 ? Canvas.GetLeft(this) * scaleX : Canvas.GetLeft(this) / scaleX;
            if (this.Parent.GetType().Name == "InkCanvas")
            {
                windTop = flag == 0 ? InkCanvas.GetTop(this) * scaleY : InkCanvas.GetTop(this) / scaleY;
                windLeft = flag == 0 ? InkCanvas.GetLeft(this) * scaleX : InkCanvas.GetLeft(this) / scaleX;
                this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                InkCanvas.SetTop(this, windTop);
                InkCanvas.SetLeft(this, windLeft);
            }
            else if (this.Parent.GetType().Name == "Canvas")
            {
                this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                Canvas.SetTop(this, windTop);
                Canvas.SetLeft(this, windLeft);
            }
        }
        /// <param name="flag">0 Expand 1 Shrink</param>
        public void ScaleTransform(VideoNode video, double scaleX, double scaleY, double flag)
        {
            // Like the overload above, but only this node's size changes while the position is
            // read from and written to video's InkCanvas values, and the new position also becomes
            // this node's restore point in windTop/windLeft.
            this.Width *= scaleX;
            this.Height *= scaleY;
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Height < 100)
            {
                this.Height = 100;
            }
            double windTop = flag == 0 ? InkCanvas.GetTop(video) * scaleY : InkCanvas.GetTop(video) / scaleY;
            double windLeft = flag == 0 ? InkCanvas.GetLeft(video) * scaleX : InkCanvas.GetLeft(video) / scaleX;
            this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
            InkCanvas.SetTop(video, windTop);
            InkCanvas.SetLeft(video, windLeft);
            this.windTop = windTop;
            this.windLeft = windLeft; 
        }
        /// <summary>
        /// Gesture zoom
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void GestureTransform(double scaleX, double scaleY, Point center, bool IsUndo = false)
        {
            // Does nothing while enlarged; with IsUndo the same factors go to UndoTransform
            // instead.
            if (this.m_IsFullScreen) return;
            if (IsUndo) UndoTransform(scaleX, scaleY);
            else
            {
                this.Width *= scaleX;
                this.Height *= scaleY;
                if (this.Width < 100)
                {
                    this.Width = 100;
                }
                if (this.Height < 100)
                {
                    this.Height = 100;
                }
                // Keeps the gesture center fixed: Left 100, center 300 and scaleX 2 give an offset
                // of 200 × -1 = -200, so Left becomes -100 and the center, 200 from the old edge,
                // is 400 from the new one.
                double offsetX = (center.X - InkCanvas.GetLeft(this)) * (1 - scaleX);
                double offsetY = (center.Y - InkCanvas.GetTop(this)) * (1 - scaleY);
                if (this.Parent.GetType().Name == "InkCanvas")
                {
                    double windLeft = InkCanvas.GetLeft(this) + offsetX;
                    double windTop = InkCanvas.GetTop(this) + offsetY;
                    this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                    InkCanvas.SetTop(this, windTop);
                    InkCanvas.SetLeft(this, windLeft);
                }
                else if (this.Parent.GetType().Name == "Canvas")
                {
                    // The Canvas branch works the same formula out from Canvas values instead of
                    // using offsetX/offsetY, which were read from InkCanvas values.
                    double windLeft = Canvas.GetLeft(this) + (center.X - Canvas.GetLeft(this)) * (1 - scaleX);
                    double windTop = Canvas.GetTop(this) + (center.Y - Canvas.GetTop(this)) * (1 - scaleY);
                    this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                    Canvas.SetTop(this, windTop);
                    Canvas.SetLeft(this, windLeft);
                }
            }
        }
        /// <summary>
        /// Scales about the control's middle; does nothing while enlarged, and with IsUndo the
        /// factors go to UndoTransform.
        /// </summary>
        public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
        {
            if (this.m_IsFullScreen) return;
            if (IsUndo) UndoTransform(scaleX, scaleY);
            else
            {
                this.Width *= scaleX;
                this.Height *= scaleY;
                if (this.Width < 100)
                {
                    this.Width = 100;
                }
                if (this.Height < 100)
                {
                    this.Height = 100;
                }
                // The offset uses the width before scaling. For example, 200 scaled by 1.5 gives
                // 300, and the offset is 200 × -0.5 / 2 = -50.
                double offsetX = (this.Width / scaleX) * (1 - scaleX) / 2;
                double offsetY = (this.Height / scaleY) * (1 - scaleY) / 2;
                if (this.Parent.GetType().Name == "InkCanvas")
                {
                    double windLeft = InkCanvas.GetLeft(this) + offsetX;
                    double windTop = InkCanvas.GetTop(this) + offsetY;
                    this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                    InkCanvas.SetTop(this, windTop);
                    InkCanvas.SetLeft(this, windLeft);
                }
                else if (this.Parent.GetType().Name == "Canvas")
                {
                    double windLeft = Canvas.GetLeft(this) + offsetX;
                    double windTop = Canvas.GetTop(this) + offsetY;
                    this._bound = new Rect(windLeft, windTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
                    Canvas.SetTop(this, windTop);
                    Canvas.SetLeft(this, windLeft);
                }
            }
        }
        /// <summary>
        /// Divides size and _bound by the factors and moves the position back by Width × (1 -
        /// scale) / 2 on the divided width: 300 wide undone with scaleX 1.5 becomes 200 and moves
        /// by +50, cancelling the shift made by the overload without a center.
        /// </summary>
        public void UndoTransform(double scaleX, double scaleY)
        {
            this.Width /= scaleX;
            this.Height /= scaleY;
            if (this.Width < 100)
            {
                this.Width = 100;
            }
            if (this.Height < 100)
            {
                this.Height = 100;
            }
            double offsetX = this.Width * (1 - scaleX) / 2;
            double offsetY = this.Height * (1 - scaleY) / 2;
            if (this.Parent.GetType().Name == "InkCanvas")
            {
                double windLeft = InkCanvas.GetLeft(this) - offsetX;
                double windTop = InkCanvas.GetTop(this) - offsetY;
                this._bound = new Rect(windLeft, windTop, this._bound.Width / scaleX, this._bound.Height / scaleY);
                InkCanvas.SetTop(this, windTop);
                InkCanvas.SetLeft(this, windLeft);
            }
            else if (this.Parent.GetType().Name == "Canvas")
            {
                double windLeft = Canvas.GetLeft(this) - offsetX;
                double windTop = Canvas.GetTop(this) - offsetY;
                this._bound = new Rect(windLeft, windTop, this._bound.Width / scaleX, this._bound.Height / scaleY);
                Canvas.SetTop(this, windTop);
                Canvas.SetLeft(this, windLeft);
            }
        }

        /// <summary>
        /// Builds a new node on video's file and copies its _bound, size and position, taking
        /// InkCanvas values when video has no parent or an InkCanvas parent and Canvas values
        /// otherwise; the position also becomes the clone's windLeft/windTop, and play flags start
        /// as the constructor sets them.
        /// </summary>
        public VideoNode Clone(VideoNode video)
        {
            VideoNode clone = new VideoNode(video.filePath);
            clone._bound = video._bound;
            clone.Height = video.Height;
            clone.Width = video.Width;
            double x = 0, y = 0;
            if (video.Parent == null || video.Parent.GetType().Name == "InkCanvas")
            {
                x = InkCanvas.GetLeft(video);
                y = InkCanvas.GetTop(video);
                InkCanvas.SetLeft(clone, x);
                InkCanvas.SetTop(clone, y);
            }
            else
            {
                x = Canvas.GetLeft(video);
                y = Canvas.GetTop(video);
                Canvas.SetLeft(clone, x);
                Canvas.SetTop(clone, y);
            }
            clone.windTop = y;
            clone.windLeft = x;
            return clone;
        }
        public VideoNode Clone(double width, double height)
        {
            // Only the file path carries over; the width and height arguments are not applied to
            // the clone.
            VideoNode clone = new VideoNode(this.filePath);
            ucVideo_MouseEnter(null, null);
            return clone;
        }
        /// <summary>
        /// Clean up the other video, stop playing
        /// </summary>
        public void CloseOtherVideo()
        {
            PageNode pageNode;
            // Edit mode takes PageManager's current page, any other mode PageToolCommand's; only
            // that page's cache layer is searched.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                pageNode = PageManager.GetInstance().curPageNode;
            }
            else
            {
                pageNode = PageToolCommand.GetInstance().curPageNode;
            }
            foreach (var item in pageNode.cacheLayer.Children)
            {
                if (item is VideoNode)
                {
                    if (item == this)
                    {
                        continue;
                    }
                    VideoNode tempFile = (item as VideoNode);
                    // Each other node flagged m_IsPlay is rewound to zero and sent through its own
                    // Play, which toggles on its play flag, and its m_IsPlay is then cleared
                    // directly.
                    if (tempFile.m_IsPlay)
                    {
                        tempFile.mediaElement.Position = new TimeSpan(0, 0, 0);
                        tempFile.Play();
                        tempFile.m_IsPlay = false;
                    }
                }
            }
        }

        private void mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Only reports the failure; the timer, slider range and temp copy are set up solely in
            // mediaElement_MediaOpened.
            if (this.IsErrorAction != null)
            {
                this.IsErrorAction.Invoke(this);
            }
        }

        /// <summary>
        /// Mouse down on girdTool sets isToolbar so Touch_DownEvent skips selection;
        /// ucVideo_MouseLeave clears it.
        /// </summary>
        private void girdTool_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isToolbar = true;
        }

        /// <summary>
        /// Touch counterpart of the mouse handler above.
        /// </summary>
        private void girdTool_TouchDown(object sender, TouchEventArgs e)
        {
            isToolbar = true;
        }
    }
}
