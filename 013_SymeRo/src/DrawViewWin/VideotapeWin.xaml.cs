/*
 * Plays a media file in a window. A constructor sets the MediaElement source, and one routed click
 * handler on the button panel picks an action by the clicked element's Name. Two sliders seek and
 * set the playback speed. m_playStatus holds the play/pause toggle and is flipped before it is
 * read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.DrawViewWin
{
    /// <summary>
    /// Interaction logic for VideotapeWin.xaml
    /// </summary>
    public partial class VideotapeWin : Window
    {
        /// <summary>
        /// Starts true, so the first play/pause click flips it to false and pauses, and the second
        /// flips it back and plays.
        /// </summary>
        private bool m_playStatus = true;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VideotapeWin()
        {
            InitializeComponent();
            media.Source = new Uri("", UriKind.Relative);
            // A single handler on the panel catches Click events bubbling up from any button
            // inside it, so the buttons need no handlers of their own.
            spnl.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VideotapeWin(string mediasource)
        {
            InitializeComponent();
            // RelativeOrAbsolute accepts either a full path or URL, or a relative one, from the
            // caller.
            media.Source = new Uri(mediasource, UriKind.RelativeOrAbsolute);
            spnl.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void slideProgress_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is read as seconds, so a value of 90 seeks to 1:30. Every change,
            // including each step of a drag, sets a new position.
            media.Position = TimeSpan.FromSeconds(slideProgress.Value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the button that raised the click, not the panel handling it. Names are
            // compared in order and the first match wins.
            FrameworkElement element = e.Source as FrameworkElement;
            string name = element.Name;
            if (name == "")
            {
                PlayOrPauseVideo();
            }
            else if (name == "")
            {
                UploadVideo();
            }
            else if (name == "")
            {
                SendVideo();
            }
            else if (name == "")
            {
                Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PlayOrPauseVideo()
        {
            // MediaElement accepts Play and Pause only when LoadedBehavior is Manual, so it is set
            // before either call.
            media.LoadedBehavior = MediaState.Manual;
            m_playStatus = !m_playStatus;
            if (m_playStatus)
            {
                // The button caption changes together with the state, so it always matches the
                // current mode.
                btnPauseOrPlay.Content = "";
                media.Play();
            }
            else
            {
                btnPauseOrPlay.Content = "";
                media.Pause();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UploadVideo()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendVideo()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void slideSpeed_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Used directly as the ratio: 1 is normal speed, 2 is double and 0.5 is half.
            media.SpeedRatio = slideSpeed.Value;
        }
    }
}
