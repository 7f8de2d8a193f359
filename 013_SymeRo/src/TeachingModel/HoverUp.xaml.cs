/*
 * User control that dims its borderBackgroup element to half opacity after a 3000 ms delay.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// HoverUp.xaml 的交互逻辑
    /// </summary>
    public partial class HoverUp : UserControl
    {
        public DispatcherTimer timer;

        public HoverUp()
        {
            InitializeComponent();
            // The timer is created here but not started; callers start it through the public
            // field, and it keeps ticking until stopped.
            this.timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(3000)
            };
            this.timer.Tick += Timer_Tick;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            this.borderBackgroup.Opacity = 0.5;
        }
    }
}
