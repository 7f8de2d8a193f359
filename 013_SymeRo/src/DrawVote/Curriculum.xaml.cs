/*
 * Lists the vote groups stored for the current class in a grid, and lets the user rename, delete,
 * create or open one. Rows are read into aList as GrourpValue items, and the last row read becomes
 * curGrourp, the group that the continue-current button opens. Each change runs SQL through
 * ReadSqlData and is mirrored in aList, which is then re-bound by setting ItemsSource to null and
 * back. Opening a group creates a VoteWindow on VoteManger, calls ConnectVote, places the window
 * and closes this one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DrawView_CommonLib;
using SymeRo.TeachingModel;

namespace SymeRo.DrawVote
{
	public partial class Curriculum : Window
	{
		/// <summary>
		/// A System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler must go
		/// through the Dispatcher before touching controls.
		/// </summary>
		private global::System.Timers.Timer timer;

		/// <summary>
		/// Group that the continue-current button opens; a default value has a null FileName, and
		/// then that button is disabled.
		/// </summary>
		public GrourpValue curGrourp;

		private List<object> aList;

		public Curriculum()
		{
			timer = new global::System.Timers.Timer();
			InitializeComponent();
			curGrourp = default(GrourpValue);
			dataBinding();
			if (curGrourp.FileName == null)
			{
				BtnCon.IsEnabled = false;
			}
			base.MouseMove += VoteWindow_MouseMove;
		}

		private void DataGrid1_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
		{
			// Acts only on a committed edit in a bound column whose binding path matches the
			// looked-up name; cancelled edits and other columns are ignored.
			if (e.EditAction == DataGridEditAction.Commit && e.Column is DataGridBoundColumn dataGridBoundColumn && ((Binding)dataGridBoundColumn.Binding).Path.Path == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(28572))
			{
				TextBox textBox = e.EditingElement as TextBox;
				// Single quotes are doubled so the typed name stays inside its SQL string literal,
				// e.g. it's becomes it''s.
				string sql = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97258), textBox.Text.Replace("'", "''"), ((GrourpValue)DataGridCurriculum.SelectedItem).GroupNumber);
				ReadSqlData.ExecuteSQL(sql);
				// GrourpValue is a struct, so curGrourp is a separate copy and has to be updated
				// by hand when the current group is renamed.
				if (curGrourp.GroupNumber == ((GrourpValue)DataGridCurriculum.SelectedItem).GroupNumber)
				{
					curGrourp.FileName = textBox.Text;
				}
			}
		}

		public void dataBinding()
		{
			// Rebuilds aList from the database on each call, reading column 0 as GroupNumber and
			// column 1 as FileName.
			aList = new List<object>();
			string sql = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97380), DrawView.GetInstance().m_CurClassID);
			DataRowCollection rows = ReadSqlData.GetDataTable(sql).Rows;
			for (int i = 0; i < rows.Count; i++)
			{
				GrourpValue item = default(GrourpValue);
				item.GroupNumber = rows[i][0].ToString();
				item.FileName = rows[i][1].ToString();
				aList.Add(item);
			}
			// With rows, the last one returned becomes the current group; with none, curGrourp
			// keeps its earlier value, the default set in the constructor.
			if (rows.Count > 0)
			{
				curGrourp.GroupNumber = rows[rows.Count - 1][0].ToString();
				curGrourp.FileName = rows[rows.Count - 1][1].ToString();
			}
			CurCourse.Text = curGrourp.FileName;
			DataGridCurriculum.ItemsSource = aList;
			DataGridCurriculum.AutoGenerateColumns = false;
			DataGridCurriculum.CanUserAddRows = false;
		}

		private void DataGrid1_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (DataGridCurriculum.SelectedItem != null)
			{
				GrourpValue grourpValue = (GrourpValue)DataGridCurriculum.SelectedItem;
				EnterVoteWin(grourpValue.GroupNumber);
			}
		}

		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void BtnContinue_Click(object sender, RoutedEventArgs e)
		{
			// SelectedItem is null when no row is selected, and then nothing is opened.
			if (DataGridCurriculum.SelectedItem != null)
			{
				GrourpValue grourpValue = (GrourpValue)DataGridCurriculum.SelectedItem;
				EnterVoteWin(grourpValue.GroupNumber);
			}
		}

		private void BtnReMove_Click(object sender, RoutedEventArgs e)
		{
			if (DataGridCurriculum.SelectedItem != null)
			{
				GrourpValue grourpValue = (GrourpValue)DataGridCurriculum.SelectedItem;
				aList.Remove(grourpValue);
				// Re-assigning ItemsSource makes the grid read aList again, since a List<object>
				// raises no change notifications.
				DataGridCurriculum.ItemsSource = null;
				DataGridCurriculum.ItemsSource = aList;
				// Three statements are built from separate format strings, each keyed by the
				// removed group number.
				string sql = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97506), grourpValue.GroupNumber);
				ReadSqlData.ExecuteSQL(sql);
				sql = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97614), grourpValue.GroupNumber);
				ReadSqlData.ExecuteSQL(sql);
				sql = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97722), grourpValue.GroupNumber);
				ReadSqlData.ExecuteSQL(sql);
				// The match is on FileName, so removing another group with the same name also
				// clears the current group.
				if (grourpValue.FileName == curGrourp.FileName)
				{
					BtnCon.IsEnabled = false;
					curGrourp.FileName = null;
					CurCourse.Text = "";
				}
			}
		}

		private void BtnNew_Click(object sender, RoutedEventArgs e)
		{
			// The button stays disabled until OnTimedEvent re-enables it about a second later; the
			// new group's number and name are both the current time, formatted with the looked-up
			// pattern.
			BtnNew.IsEnabled = false;
			GrourpValue item = default(GrourpValue);
			string text = (item.GroupNumber = (item.FileName = DateTime.Now.ToString(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3476))));
			aList.Add(item);
			DataGridCurriculum.ItemsSource = null;
			DataGridCurriculum.ItemsSource = aList;
			text = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(97812), item.GroupNumber, item.FileName, DrawView.GetInstance().m_CurClassID);
			ReadSqlData.ExecuteSQL(text);
			timer.Enabled = true;
			timer.Interval = 1000.0;
			timer.Start();
			// A handler is added on every click, so after the third click three OnTimedEvent calls
			// run each time the timer fires.
			timer.Elapsed += OnTimedEvent;
		}

		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			// BeginInvoke queues the button change onto the UI thread, and Stop makes the timer
			// fire once per click.
			base.Dispatcher.BeginInvoke(new Action(EnableNewButton));
			timer.Stop();
		}

		private void EnterVoteWin(string _str)
		{
			// The group number goes to the new VoteWindow, which is placed 600 and 400 units in
			// from the right and bottom of the area held by CommonVariable; the vote machine count
			// rises before this window closes.
			VoteManger.GetInstance().votewindow = new VoteWindow(_str);
			VoteManger.GetInstance().ConnectVote();
			VoteManger.GetInstance().votewindow.Left = CommonVariable.s_areaWidth - 600.0;
			VoteManger.GetInstance().votewindow.Top = CommonVariable.s_areaHeight - 400.0;
			DrawView.GetInstance().Count_VoteMachine++;
			Close();
		}

		private void BtnContinueCur_Click(object sender, RoutedEventArgs e)
		{
			EnterVoteWin(curGrourp.GroupNumber);
		}

		private void VoteWindow_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// Dragging with the left button pressed moves the window.
			if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		private void BtnClass_Click(object sender, RoutedEventArgs e)
		{
			// This window closes first, and then the screen command runs through the side menu.
			Close();
			SiderMenuCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ScreenCommand);
		}

		private void EnableNewButton()
		{
			BtnNew.IsEnabled = true;
		}
	}
}
