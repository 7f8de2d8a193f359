/*
 * Window that shows a code read from the application's config file and one of two buttons chosen
 * by a USB connection check. Dragging its header with the left button moves the window.
 */
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
	public partial class WinAboutUs : Window
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WinAboutUs()
		{
			this.InitializeComponent();
			this.Init();
			// Subscribed after InitializeComponent, which creates head.
			this.head.MouseMove += this.head_MouseMove;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void head_MouseMove(object sender, MouseEventArgs e)
		{
			// DragMove throws unless the left button is down, so moves without it are ignored.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				this.DragMove();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Init()
		{
			bool flag = DrawView_CommonLib.CommonMethod.BeConnectUsb();
			if (flag)
			{
				this.BtnYes.Visibility = Visibility.Hidden;
				this.BtnNo.Visibility = Visibility.Visible;
			}
			else
			{
				this.BtnYes.Visibility = Visibility.Visible;
				this.BtnNo.Visibility = Visibility.Hidden;
			}
			Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			// If the config has no entry for the looked-up key, the indexer returns null and
			// reading Value throws.
			this.TextCode.Text = configuration.AppSettings.Settings[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11494)].Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			base.Close();
			// Marks the click handled so it stops routing further.
			e.Handled = true;
		}
	}
}
