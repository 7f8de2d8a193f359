/*
 * Main menu bar that turns clicks into callbacks and opens the program's helper windows. Any
 * button click that bubbles up to gridMenu reaches Button_Click, which passes the clicked
 * element's name to ButtonAction, unless a handler marked it handled first. The custom button
 * toggles popupCustom; the settings, shortcut, about, feedback and exit handlers each also update
 * that popup before acting. A left press on the bar drags the main window unless the shared
 * ExcuteMenuCommand reports it maximized. The settings and feedback windows are tracked by flags
 * so that later requests bring back the existing window.
 */
namespace SymeRo.CustomControl
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using DrawView_CommonLib;
	using DrawView_UIResource;
	using SymeRo.TeachingModel;

    /// <summary>
    ///  主菜单栏
    /// </summary>
    public partial class Cus_MainMenu : UserControl
	{
		// 页码管理、设置窗口
		private SetWindow setWin;
		/// <summary>
		/// Null while no shortcut toolbar is open; the Closed handler below resets it.
		/// </summary>
		private ShortcutWin shortcutWin;
		private UserFeedback back;
		/// <summary>
		/// Once true, ShowSet and BtnOpinion_Click call Activate on the stored window instead of
		/// building another.
		/// </summary>
		public bool IsSetActivate;
		public bool IsBackActivate;
		/// <summary>
		/// 按钮事件的委托
		/// </summary>
		public Action<string, string> ButtonAction;

		/// <summary>
		/// 鼠标在CustomControl上按下左键时调用，在该事件中取消最大化，获得光标拖动画面移动的权利
		/// </summary>
		private void GridMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// 若不是最大化，可以拖动
			if (!ExcuteMenuCommand.GetInstance().max)
			{
				// DragMove needs the left button to be down, which holds because this only runs
				// from a left-button press.
				DrawView.GetInstance().curMainWindow.DragMove();
			}
		}

		/// <summary>
		/// ICB DV菜单栏构造函数
		/// </summary>
		public Cus_MainMenu()
		{
			this.InitializeComponent();
			// 给GridMenu注册事件
			gridMenu.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
			// handledEventsToo, because the button marks its left press as handled itself.
			btnCustom.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(btnCustom_MouseLeftButtonDown), true);
			// Registered on the whole control so a left press anywhere on the bar can start a
			// window drag.
			this.MouseLeftButtonDown += GridMenu_MouseLeftButtonDown;
		}
		/// <summary>
		/// 鼠标按下事件
		/// </summary>
		public void Button_Click(object sender, RoutedEventArgs e)
		{
			// e.Source is the button that raised the click, not gridMenu; a source that is not a
			// FrameworkElement is ignored.
			FrameworkElement fr = e.Source as FrameworkElement;
			if (fr != null)
			{
				// Listeners receive the element's Name, so renaming a button in XAML changes the
				// command they see; the second argument is always empty here.
				ButtonAction?.Invoke(fr.Name, "");
			}
		}
		/// <summary>
		/// 控制按钮事件
		/// </summary>
		/// <param name="sender">按钮对象</param>
		/// <param name="e">按钮事件</param>
		private void btnCustom_MouseEnter(object sender, MouseEventArgs e)
		{
			this.btnCustom.Background = new ImageBrush(this.btnCustom.FindResource("frmnMenuCustomMouseEnter") as ImageSource);
		}
		private void btnCustom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.btnCustom.Background = new ImageBrush(this.btnCustom.FindResource("frmnMenuCustomMouseDown") as ImageSource);
		}

		/// <summary>
		/// 鼠标移出按钮事件
		/// </summary>
		private void btnCustom_MouseLeave(object sender, MouseEventArgs e)
		{
			this.btnCustom.Background = new ImageBrush(this.btnCustom.FindResource("frmnMenuCustom") as ImageSource);
		}

		/// <summary>
		/// 自定义按钮点击事件，打开或关闭列表框
		/// </summary>
		public void btnCustom_Click(object sender, RoutedEventArgs e)
		{
			this.popupCustom.IsOpen = !this.popupCustom.IsOpen;
			// If the click bubbles through gridMenu, marking it handled keeps that handler,
			// registered without handledEventsToo, from forwarding it to ButtonAction.
			e.Handled = true;

		}

		/// <summary>
		/// 关闭列表框
		/// </summary>
		public void Custom()
		{
			if (this.popupCustom.IsOpen)
			{
				// 打开列表框的开关置为关，列表框关闭
				this.popupCustom.IsOpen = !this.popupCustom.IsOpen;
			}
		}
		/// <summary>
		/// 设置按钮事件
		/// </summary>
		private void BtnSet_Click(object sender, RoutedEventArgs e)
		{
			this.ShowSet();
			e.Handled = true;
		}

		/// <summary>
		/// 设置按钮中的应用方法
		/// </summary>
		public void ShowSet()
		{
			this.popupCustom.IsOpen = false;
			if (!this.IsSetActivate)
			{
				this.setWin = new SetWindow();
				foreach (var language in DrawView.GetInstance().drawViewConfig.allLanguages)
				{
					ComboBoxItem curItem = new ComboBoxItem();
					curItem.Content = language.header;
					// Languages are matched by header text, so the entry equal to the current
					// language starts selected.
					if (language.header == DrawView.GetInstance().drawViewConfig.curLanguage.header)
					{
						curItem.IsSelected = true;
					}
					setWin.cmbLanguage.Items.Add(curItem);
				}
				this.IsSetActivate = true;
				// ShowDialog blocks until the settings window closes, so the flag is set and the
				// language list is filled before this call.
				setWin.ShowDialog();
			}
			else
			{
				setWin.Activate();
			}
		}

		/// <summary>
		/// 快捷键按钮事件
		/// </summary>
		private void Btnshortcut_Click(object sender, RoutedEventArgs e)
		{
			this.popupCustom.IsOpen = this.popupCustom.IsOpen ? false : true;
			// One shortcut toolbar at a time, as in UCGPPS; once it is closed the next click builds a new one.
			if (shortcutWin == null)
			{
				shortcutWin = new ShortcutWin();
				shortcutWin.Closed += (s, args) => shortcutWin = null;
				// Show is modeless, so the main window stays usable while the toolbar is open.
				shortcutWin.Show();
			}
			else
			{
				shortcutWin.Activate();
			}
			e.Handled = true;
		}

		/// <summary>
		/// 关于按钮事件
		/// </summary>
		private void BtnAs_Click(object sender, RoutedEventArgs e)
		{
			this.popupCustom.IsOpen = this.popupCustom.IsOpen ? false : true;
			WinAboutUs aboutUs = new WinAboutUs();
			aboutUs.ShowDialog();
			e.Handled = true;
		}
		/// <summary>
		/// 用户反馈按钮事件
		/// </summary>
		private void BtnOpinion_Click(object sender, RoutedEventArgs e)
		{
			this.popupCustom.IsOpen = this.popupCustom.IsOpen ? false : true;
			if (!this.IsBackActivate)
			{
				this.back = new UserFeedback();
				this.IsBackActivate = true;
				back.ShowDialog();
			}
			else
			{
				back.Activate();
			}
			e.Handled = true;
		}
		/// <summary>
		/// 退出系统按钮事件
		/// </summary>
		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			#region 统计，同时退出系统
			DrawView drawview = DrawView.GetInstance();
			DateTime nowTime = DateTime.Now;
			nowTime = nowTime.ToLocalTime();
			// Stores the exit time on the DrawView singleton before statistical() is called.
			drawview.m_endTime = nowTime.ToString("yyyy/MM/dd HH:mm:ss");
			DrawView.GetInstance().statistical();// 统计学习轨迹
			DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"\DrawView\CachePdf\", false);

            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + @"\DrawView\AddEditPdf\", false);
            #endregion
            this.popupCustom.IsOpen = this.popupCustom.IsOpen ? false : true;
			e.Handled = true;
			// Environment.Exit ends the process at once with code 0, so the statistics and the
			// cache-folder deletions above must run first.
			System.Environment.Exit(0);
		}
	}
}
