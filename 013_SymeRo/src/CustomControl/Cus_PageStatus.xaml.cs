/*
 * Zoom status bar whose slider value is passed to PageSizeChangedAction on every change. The minus
 * and plus buttons step the slider by 10, and the fit button calls PageSizeAutoAction. Each path
 * also updates the m_IsAdaptive flag on the ExcutePageManageCommand singleton: manual changes
 * clear it, while fitting and SetSliderValue set it.
 */
namespace SymeRo.CustomControl
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using DrawView_CommonLib;
	using DrawView_UIResource;
	using System.Drawing.Imaging;
	using System.Windows.Ink;
	using Image = System.Drawing.Image;

    /// <summary>
    /// 可视化控件，有页面显示，以及调节缩放比的控件（位于页面右下角）
    /// </summary>
    public partial class Cus_PageStatus : UserControl
	{
		/// <summary>
		/// 页面大小改变
		/// </summary>
		public Action<double> PageSizeChangedAction;

		/// <summary>
		/// 页面大小调整至合适大小
		/// </summary>
		public Action PageSizeAutoAction;

		/// <summary>
		/// DV界面调节页码显示与缩放功能的构造函数
		/// </summary>
		public Cus_PageStatus()
		{
			this.InitializeComponent();
			// 绑定了slider值改变事件
			this.slider.ValueChanged += Slider_ValueChanged;
			TicksInit();
		}


		/// <summary>
		/// 初始化滑块
		/// </summary>
		private void TicksInit()
		{
			// Builds ticks 10, 20, … 400, which is 40 marks.
			DoubleCollection ticks = new DoubleCollection();
			int i = 10;
			while (i <= 400)
			{
				ticks.Add(i);
				i = i+10;
			}
			this.slider.Ticks = ticks;
		}

		/// <summary>
		/// 滑块事件注册函数，当RoutedPropertyChangedEventArgs滑块改变时，激发该方法
		/// </summary>
		/// <param name="e">事件参数</param>
		private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider is disabled while listeners resize the page and enabled again afterwards.
            this.slider.IsEnabled = false;
            PageSizeChangedAction?.Invoke(e.NewValue);
            this.slider.IsEnabled = true;
            ExcutePageManageCommand.GetInstance().m_IsAdaptive = false;
        }

        /// <summary>
        /// 减少页面大小
        /// </summary>
        private void btnSubtraction_Click(object sender, RoutedEventArgs e)
		{
			// Example: 100 becomes 90; the new value raises ValueChanged, which resizes the page.
			this.slider.Value = this.slider.Value -10;
            ExcutePageManageCommand.GetInstance().m_IsAdaptive = false;
        }

        /// <summary>
        /// 增加页面大小
        /// </summary>
        private void btnAddition_Click(object sender, RoutedEventArgs e)
		{
			this.slider.Value = this.slider.Value +10;
            ExcutePageManageCommand.GetInstance().m_IsAdaptive = false;
        }


        /// <summary>
        /// 自动调整页面大小
        /// </summary>
        private void btnAdjustment_Click(object sender, RoutedEventArgs e)
		{
			PageSizeAutoAction?.Invoke();
            ExcutePageManageCommand.GetInstance().m_IsAdaptive = true;
        }

        /// <summary>
        /// 设置滑块的值，并标记为自适应缩放
        /// </summary>
        public void SetSliderValue(double value)
        {
            // Setting Value raises ValueChanged, which clears m_IsAdaptive, so the flag must be
            // set true after this line, not before.
            this.slider.Value = value;
            ExcutePageManageCommand.GetInstance().m_IsAdaptive = true;
        }
    }
}
