/*
 * Plays the audio at the given URI in a MediaElement and shows its progress on a slider and two
 * time labels. Playback starts as soon as the control is built. When the media opens, the slider
 * range and total time are set from the media length, and a fast timer then copies the play
 * position into the slider and current-time label. The updatingFromTimer flag marks those writes,
 * so only changes the user makes to the slider seek the media. Button clicks are told apart by the
 * button's Name: mute toggle, 10-second skips, and play/pause, which also stops or restarts the
 * timer.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_Audio.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_Audio : UserControl
    {
        /// <summary>
        /// 播放或暂停
        /// </summary>
        public bool playing { get; set; }
        /// <summary>
        /// Started only once the media has opened, and stopped and restarted by Audio_Play on pause
        /// and resume.
        /// </summary>
        public DispatcherTimer timer;
        private bool updatingFromTimer;

        public Cus_Audio(string uri)
        {
            timer = new DispatcherTimer();
            this.InitializeComponent();

            // A 5 ms interval asks the dispatcher to refresh the slider and label about as often
            // as it can.
            timer.Interval = TimeSpan.FromMilliseconds(5);
            timer.Tick += timer_Tick;

            this.mediaElement.IsMuted = false;
            this.mediaElement.Source = new Uri(uri);
            this.mediaElement.MediaOpened += MediaElement_MediaOpened;
            this.mediaElement.Play();
            // This matches the Play call above, so the first press of the play button pauses.
            playing = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The flag must be set before the slider write, because that write raises ValueChanged
            // at once; without it every tick would seek the media to the position it just read.
            updatingFromTimer = true;
            this.audioPlayPos.Value = this.mediaElement.Position.TotalSeconds;
            updatingFromTimer = false;
            // Each part is padded to two digits, so a position of 65 seconds shows as "00:01:05".
            this.audioCurTime.Content = string.Format("{0:00}:{1:00}:{2:00}", this.mediaElement.Position.Hours, this.mediaElement.Position.Minutes, this.mediaElement.Position.Seconds);
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // The slider's maximum is in seconds, matching the units the timer writes to it and
            // the seek reads back.
            this.audioPlayPos.Maximum = this.mediaElement.NaturalDuration.TimeSpan.TotalSeconds;
            // The label shows the TimeSpan's own text, so 125.5 seconds appears as
            // "00:02:05.5000000".
            this.audioTotalTime.Content = TimeSpan.FromSeconds(this.audioPlayPos.Maximum);
            timer.Start();
        }

        /// <summary>
        /// 播放文件完之后停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop returns the media to its start.
            this.mediaElement.Stop();
        }

        #region 操作按钮
        /// <summary>
        /// 播放或暂停
        /// </summary>
        private void Audio_Play()
        {
            if (playing)
            {
                this.mediaElement.Pause();
                this.timer.Stop();
            }
            else
            {
                this.mediaElement.Play();
                this.timer.Start();
            }
            // The flag is flipped after acting, so it always tells which action the next press
            // takes.
            playing = !playing;
        }

        /// <summary>
        /// 操作按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The action is chosen from the Name of the button the click came from.
            Button btn = e.Source as Button;
            switch (btn.Name)
            {
                case "audioVolume":
                    this.mediaElement.IsMuted = !this.mediaElement.IsMuted;
                    break;
                case "audioBack":
                    // Example: at 00:00:25 this seeks to 00:00:15.
                    this.mediaElement.Position = this.mediaElement.Position - TimeSpan.FromSeconds(10);
                    break;
                case "audioPlay":
                    this.Audio_Play(); break;
                case "audioForward":
                    this.mediaElement.Position = this.mediaElement.Position + TimeSpan.FromSeconds(10);
                    break;
                case "audioMin":
                    break;
                case "audioMax":
                    break;
                case "audioExit":
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Fires on user drags and on every timer tick alike; only changes not made by the timer
        /// write the position back to the media.
        /// </summary>
        private void audioPlayPos_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (updatingFromTimer)
                return;
            // The slider value is in seconds, so 90 seeks to 00:01:30.
            mediaElement.Position = TimeSpan.FromSeconds(audioPlayPos.Value);
        }
    }
}
