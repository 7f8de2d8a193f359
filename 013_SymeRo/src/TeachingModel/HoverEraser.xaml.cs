/*
 * Press-and-hold control that counts progress from 0 to 100 on a DispatcherTimer and exposes it
 * through the bindable SuccessRate property. When progress reaches 100, it runs EraserAction and
 * collapses itself. Releasing before then stops the timer and drops the count. start and end drive
 * the same press and release path without a mouse event.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// HoverEraser.xaml 的交互逻辑
    /// </summary>
    public partial class HoverEraser : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Run once when progress completes, before the control collapses; a null value is skipped.
        /// </summary>
        public Action EraserAction;
        DispatcherTimer timer;
        int currentRate;//当前速率
        int successRate;//完成比率
        public HoverEraser()
        {
            currentRate = 0;
            // SuccessRate starts at 100, and a press does not reset it; the first tick sets it to
            // 1.
            successRate = 100;
            InitializeComponent();
            // Setting the control as its own data context lets its XAML bind to SuccessRate, which
            // raises change notifications through OnPropertyChanged.
            this.DataContext = this;
        }

        public void start()
        {
            this.OnMouseDown(null);
        }

        public void end()
        {
            this.OnMouseUp(null);
        }

        /// <summary>
        /// Each press builds a new timer and restarts progress from zero; a previous timer is
        /// stopped first.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            currentRate = 0;
            if (timer != null) timer.Stop();
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 3);
            timer.Tick += timer_Tick;
            timer.Start();
        }
        
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (timer != null) timer.Stop();
            currentRate = 0;
        }


        public int SuccessRate
        {
            get { return this.successRate; }
            set
            {
                if (value != this.successRate)
                {
                    this.successRate = value;
                    this.OnPropertyChanged("SuccessRate");
                }
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            this.currentRate++;
            // Multiplying and then dividing by 100 leaves currentRate unchanged, so the value
            // equals the tick count; completion takes 100 ticks, at least 300 ms at the 3 ms
            // interval.
            this.SuccessRate = (currentRate * 100 / 100);
            if (SuccessRate == 100)
            {
                timer.Stop();
                if(EraserAction!=null) EraserAction();
                this.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
