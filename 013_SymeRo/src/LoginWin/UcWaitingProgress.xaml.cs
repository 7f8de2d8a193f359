/*
 * A waiting indicator that plays the "Animation" storyboard on an image and can hide itself or
 * switch to showing an error message. Stop, ShowErrorMessage and Refresh queue their work through
 * Dispatcher.BeginInvoke, so callers on other threads reach the control's own thread. Each of them
 * pauses or restarts the same storyboard on the same image. Two bool dependency properties let
 * bindings drive this: StopAnimate calls Stop, and IsVisibilityAnimate calls either Refresh or
 * Stop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// WaitingProgress.xaml 的交互逻辑
    /// </summary>
    public partial class UcWaitingProgress : UserControl
    {
        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(UcWaitingProgress), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The callback acts only when the new value is true, so setting StopAnimate back to false
        /// does nothing.
        /// </summary>
        public static readonly DependencyProperty StopAnimateProperty = DependencyProperty.Register("StopAnimate", typeof(bool), typeof(UcWaitingProgress), new PropertyMetadata(false, new PropertyChangedCallback(OnStopAnimateChanged)));
        public static readonly DependencyProperty IsVisibilityAnimateProperty = DependencyProperty.Register("IsVisibilityAnimate", typeof(bool), typeof(UcWaitingProgress), new PropertyMetadata(false, new PropertyChangedCallback(OnIsVisibilityAnimateChanged)));

        /// <summary>
        /// Needs a Storyboard stored under the "Animation" key in Resources; otherwise it is null
        /// and every later Begin or Pause call throws.
        /// </summary>
        private Storyboard story;

        public object ErrorMessage
        {
            get
            {
                return GetValue(ErrorMessageProperty);
            }
            set
            {
                SetValue(ErrorMessageProperty, value);
            }
        }

        public bool StopAnimate
        {
            get { return (bool)GetValue(StopAnimateProperty); }
            set { SetValue(StopAnimateProperty, value); }
        }

        public bool IsVisibilityAnimate
        {
            get { return (bool)GetValue(IsVisibilityAnimateProperty); }
            set { SetValue(IsVisibilityAnimateProperty, value); }
        }


        public UcWaitingProgress()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the resource dictionary is filled when the
            // XAML loads.
            story = this.Resources["Animation"] as Storyboard;
        }

        private void Image_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Passing isControllable true is what lets the later Pause and Begin calls with the
            // same image control this run.
            story.Begin(image, true);
        }

        public void Stop()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                story.Pause(image);
                // Collapses the whole control, not just the image, and keeps the current
                // ErrorMessage.
                this.Visibility = System.Windows.Visibility.Collapsed;
            }));
        }
        
        public void ShowErrorMessage(string errorMessage)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                story.Pause(image);
                // Only the image is collapsed, so the control stays visible to show the message.
                image.Visibility = System.Windows.Visibility.Collapsed;
                this.ErrorMessage = errorMessage;
            }));
        }

        public void Refresh()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Restarts the animation from the beginning, then undoes the hiding done by Stop
                // or ShowErrorMessage.
                story.Begin(image, true);
                if (image.Visibility == System.Windows.Visibility.Collapsed)
                    image.Visibility = System.Windows.Visibility.Visible;
                this.Visibility = System.Windows.Visibility.Visible;
                this.ErrorMessage = "";
            }));
        }

        private static void OnStopAnimateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UcWaitingProgress progress=sender as UcWaitingProgress;
            if(progress!=null)
            {
                if(progress.StopAnimate)
                {
                    progress.Stop();
                }
            }
        }

        private static void OnIsVisibilityAnimateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UcWaitingProgress progress = sender as UcWaitingProgress;
            if (progress != null)
            {
                // True shows the indicator and restarts it; false hides it, so this property works
                // as a visibility switch.
                if (progress.IsVisibilityAnimate)
                {
                    progress.Refresh();
                }
                else
                {
                    progress.Stop();
                }
            }
        }
    }
}
