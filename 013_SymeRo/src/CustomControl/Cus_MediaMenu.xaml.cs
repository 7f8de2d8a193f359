/*
 * Media menu bar that passes each click to whoever set ButtonAction, sending only the clicked
 * button's Name.
 */
namespace SymeRo.CustomControl
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

    /// <summary>
    /// Cus_MediaMenu.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_MediaMenu : UserControl
	{
		/// <summary>
		/// 声明一个委托，为了让其他类访问自定义的音频控件节点上的菜单事件
		/// </summary>
		public Action<string> ButtonAction;

		public Cus_MediaMenu()
		{
			//初始化整个视频菜单
			this.InitializeComponent();
		}

		/// <summary>
		/// 整个视频菜单的灵魂方法
		/// </summary>
		/// <param name="sender">表示当前节点的菜单选项</param>
		/// <param name="e">表示被点击的菜单项</param>
		private void Button_Click(object sender, RoutedEventArgs e)
		{            
            // The direct cast needs every click reaching this handler to come from a ButtonBase.
            ButtonBase button = (ButtonBase)e.Source;
            if (this.ButtonAction != null)
			{
				this.ButtonAction(button.Name);
			}
        }
	}
}
