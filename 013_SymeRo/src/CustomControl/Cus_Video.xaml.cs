/*
 * Plays a media file in a MediaElement and keeps a companion Cus_VideoMenu in sync with it.
 * Playback starts in the constructor. Once the media opens, its length sets the menu slider's
 * range, and a timer begins copying the current position into the slider and time label. Menu
 * button names are routed to back, play/pause, forward, snapshot and full-screen actions, and
 * slider changes made by the user seek the media. Video_Play flips the playing flag and pauses or
 * resumes the media and the timer together.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DrawView_CommonLib;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_Video.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_Video : UserControl
    {
        /// <summary>
        /// Polls the media position every 5 ms once started; it is first started in MediaOpened,
        /// when the slider range is known.
        /// </summary>
        public DispatcherTimer timer;
        public bool playing { get; set; }
        /// <summary>
        /// A try/finally in timer_Tick resets this flag even if setting the slider value throws.
        /// </summary>
        private bool updatingFromTimer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_Video(string uri)
        {
            timer = new DispatcherTimer();
            this.InitializeComponent();

            timer.Interval = TimeSpan.FromMilliseconds(5);
            timer.Tick += new EventHandler(timer_Tick);

            // The string must be an absolute URI, because the Uri(string) constructor throws
            // UriFormatException for a relative path.
            this.mediaElement.Source = new Uri(uri);
            this.mediaElement.Volume = 5;
            this.mediaElement.MediaOpened += new RoutedEventHandler(MediaElement_MediaOpened);
            this.mediaElement.Play();
            // Play was already called before MediaOpened, so playing starts true and the first
            // play/pause click pauses.
            this.playing = true;
            this.videoMenu.ButtonEventHandle += new EventHandler(MenuButtonClick);
            this.videoMenu.ForwardEventHandle += new EventHandler(SliderForward);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenuButtonClick(object sender, EventArgs e)
        {
            // The menu passes the clicked button's Name as sender, so each case must equal a
            // button name in the menu; unknown names and a non-string sender fall to default and
            // do nothing.
            switch (sender as String)
            {
                case "videoBack":
                    Video_Back();
                    break;
                case "videoPlay":
                    Video_Play();
                    break;
                case "videoForward":
                    Video_Forward();
                    break;
                case "videoSnapshot":
                    VidepSnapShot();
                    break;
                case "videoAllScreen":
                    Video_AllScreen();
                    break;
                default:
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SliderForward(object sender, EventArgs e)
        {
            // This runs on every slider ValueChanged; the timer's own updates are skipped so only
            // user changes write the position back to the media element.
            if (this.updatingFromTimer)
                return;
            this.mediaElement.Position = TimeSpan.FromSeconds(this.videoMenu.videoPlayPos.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer_Tick(object sender, EventArgs e)
        {
            this.updatingFromTimer = true;
            try
            {
                // Assigning Value raises the slider's ValueChanged, which reaches SliderForward
                // through the menu while the flag is still set.
                this.videoMenu.videoPlayPos.Value = this.mediaElement.Position.TotalSeconds;
            }
            finally
            {
                this.updatingFromTimer = false;
            }
            // Components are not zero-padded: a position of 65 seconds shows as 0:1:5.
            this.videoMenu.videoCurTime.Content = string.Format("{0}:{1}:{2}",
                this.mediaElement.Position.Hours, this.mediaElement.Position.Minutes, this.mediaElement.Position.Seconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // NaturalDuration has a TimeSpan only after the media opens, so the range is set here;
            // a 1.5-minute clip gives a slider maximum of 90.
            this.videoMenu.videoPlayPos.Maximum = this.mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
            // The label receives a TimeSpan object rather than a string, so it shows that value's
            // default text, such as 00:01:30.
            this.videoMenu.videoTotalTime.Content = TimeSpan.FromSeconds(this.videoMenu.videoPlayPos.Maximum);

            this.timer.Start();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Video_Play()
        {
            // Pausing also stops the timer, so the slider freezes at the paused position; resuming
            // restarts both.
            if (this.playing)
            {
                this.mediaElement.Pause();
                this.timer.Stop();
            }
            else
            {
                this.mediaElement.Play();
                this.timer.Start();
            }

            this.playing = !this.playing;
        }

        /// <summary>
        /// 视频循环播放
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop rewinds to the start before Play begins again, and restarting the timer keeps
            // the slider following the rewound position.
            mediaElement.Stop();
            mediaElement.Play();
            timer.Start();
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VidepSnapShot()
        {

            // The bitmap takes the element's current rendered size, with fractions dropped by the
            // int casts, at the shared DPI values. The rendered frame is then JPEG-encoded and
            // decoded back into a BitmapImage.
            RenderTargetBitmap _renderTargetBitmap = new RenderTargetBitmap((int)this.mediaElement.ActualWidth, (int)this.mediaElement.ActualHeight, CommonVariable.s_dpiX, CommonVariable.s_dpiY, PixelFormats.Default);
            _renderTargetBitmap.Render(this.mediaElement);
            BitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(_renderTargetBitmap));
            BitmapImage bmpImage = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                bmpImage.BeginInit();
                // The encoded bytes are copied into a second stream, so the BitmapImage source
                // does not depend on the stream the using block disposes.
                bmpImage.StreamSource = new MemoryStream(stream.ToArray());
                bmpImage.EndInit();

                stream.Dispose();
            }
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Source = bmpImage;
        }

        /// <summary>
        /// 全屏
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Video_AllScreen()
        {
            // 对于视频是暂停状态时，重置资源需要在视频播放状态才可以进行
            this.Video_Play();

            // The two Video_Play calls toggle the state twice, so the control ends in the play
            // state it started in, with its size set to the primary screen's in between.
            this.Height = SystemParameters.PrimaryScreenHeight;
            this.Width = SystemParameters.PrimaryScreenWidth;
            this.Video_Play();
        }

        /// <summary>
        /// 后退10秒
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Video_Back()
        {
            // Seeks relative to the current position; the next timer tick moves the slider to
            // match.
            this.mediaElement.Position -= TimeSpan.FromSeconds(10);
        }

        /// <summary>
        /// 前进10秒
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Video_Forward()
        {
            // At 0:00:55 the position becomes 0:01:05; the timer then updates the slider and
            // label.
            this.mediaElement.Position += TimeSpan.FromSeconds(10);
        }

    }
}
