namespace SymeRo.CustomControl
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Threading;

    /// <summary>
    /// Cus_Media.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_Media : UserControl
	{
		/// <summary>
		/// 播放时间控制类
		/// </summary>
		DispatcherTimer timer;

		/// <summary>
		/// 构造函数
		/// </summary> 
		public Cus_Media()
		{
			//初始化控件
			this.timer = null;
			this.InitializeComponent();
		}

		/// <summary>
		/// 视频打开的时候，触发的函数
		/// </summary> 
		private void MediaElementOpened(object sender, RoutedEventArgs e)
		{
			//设置滑块的初值和滑块的最大值，这个滑块表示视频到了播放的什么程度
			this.mediaMenu.mediaSlider.Maximum = this.mediaElement.NaturalDuration.TimeSpan.TotalSeconds;

			//获得当前视频的播放程度
			this.timer = new DispatcherTimer();
			//得到的播放的程度是一秒一秒得的播放结果
			timer.Interval = TimeSpan.FromSeconds(1);
			//设置监听方法，调用方法使用滑块显示得到的结果
			timer.Tick += new EventHandler(timer_tick);
			//开始监听
			timer.Start();
		}

		/// <summary>
		/// 监听方法，调用的方法
		/// </summary> 
		private void timer_tick(object sender, EventArgs e)
		{
			//将播放的结果，赋值到滑块中
			this.mediaMenu.mediaSlider.Value = this.mediaElement.Position.TotalSeconds;
		}
	}
}
