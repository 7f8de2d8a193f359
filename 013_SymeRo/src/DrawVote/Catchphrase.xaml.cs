/*
 * Shows a countdown window that, once loaded, adds a centred text control each second showing 3, 2
 * and 1, then a looked-up text, and after that starts a quiz-mode vote through the VoteManger
 * singleton. A mouse or touch release anywhere cancels it: the vote is stopped, the vote window is
 * shown again and this window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SymeRo.DrawVote
{
	public partial class Catchphrase : Window
	{
		/// <summary>
		/// Next value to display; it drops by one per tick, so the ticks show 3, 2, 1 and 0, and
		/// the countdown ends once it reaches -1.
		/// </summary>
		private int count;

		private DispatcherTimer timer;

		public Catchphrase()
		{
			count = 3;
			timer = null;
			InitializeComponent();
			TouchUp += RootGrid_TouchUp;
			MouseUp += RootGrid_MouseUp;
		}

		private void RootGrid_MouseUp(object sender, MouseButtonEventArgs e)
		{
			ExitCatchphrase();
		}

		private void RootGrid_TouchUp(object sender, TouchEventArgs e)
		{
			ExitCatchphrase();
		}

		private void ExitCatchphrase()
		{
			// The success object is cleared before the vote stops. The timer.Stop call below needs
			// Window_Loaded to have created the timer, since the constructor leaves it null.
			VoteManger.GetInstance().catchphraseSucceed = null;
			VoteManger.GetInstance().StopVote();
			VoteManger.GetInstance().votewindow.Visibility = Visibility.Visible;
			timer.Stop();
			Close();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			timer = new DispatcherTimer();
			timer.Interval = TimeSpan.FromSeconds(1.0);
			timer.Tick += timer_Tick;
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			TextCtl textCtl = new TextCtl(LayoutRoot, this);
			// At zero the number is replaced by a fixed text from the string lookup.
			if (count == 0)
			{
				textCtl.TxtValue = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(95614);
			}
			else
			{
				textCtl.TxtValue = count.ToString();
			}
			textCtl.HorizontalAlignment = HorizontalAlignment.Center;
			textCtl.VerticalAlignment = VerticalAlignment.Center;
			LayoutRoot.Children.Add(textCtl);
			count--;
			// Reached after the fourth tick, about four seconds after load; then the vote starts
			// in quiz mode (VoteType_Quiz) and the countdown stops.
			if (count == -1)
			{
				VoteManger.GetInstance().catchphraseSucceed = new CatchphraseSucceed();
				VoteManger.GetInstance().StartVote((int)SunVoteDll.VoteType.VoteType_Quiz, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(4928));
				timer.Stop();
			}
		}
	}
}
