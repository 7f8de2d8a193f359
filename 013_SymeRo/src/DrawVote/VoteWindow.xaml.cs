/*
 * Drives a classroom voting panel. It tracks a course and its question count, starts and stops
 * vote rounds through the VoteManger singleton, and opens the sign-in, ranking, class-situation,
 * random roll-call, quick-answer and switch windows. Starting a round builds a command string from
 * the chosen option count and the single or multiple mode. It also saves a primary-screen snapshot
 * as a JPEG and writes the question and its option rows through ReadSqlData. During a round
 * ButtonIsEnable locks the mode and option controls, and a three-second timer keeps the start and
 * pause buttons disabled after each press.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Drawing;
using System.IO;
using System.Data;
using System.Windows.Threading;
using System.Media;
using System.Windows.Forms;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// VoteWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VoteWindow : Window
    { 
        public SignWindow signWin;      //签到窗口
        public RankingList rankWin;     //排行
        public SituationWindow situatWin;   //班级情况
        public RandomRollCall randWin;  //随机窗口
        public SwitchClbum switchclbun;  //切换找口
        public string questionID;       //题目ID
        public int questionNum;         //题目数
        public string courseID;         //课程ID
        public Catchphrase catchphraseWin; //答题器窗口
        /// <summary>
        /// Lets BtnSwitch_Click keep only one switch window open; the window's Closed event resets
        /// it.
        /// </summary>
        private bool IsActivate;        //切换窗口是否处于打开状态
        /// <summary>
        /// Re-enables the start and pause buttons three seconds after each press, so a round cannot
        /// be started and paused in quick succession.
        /// </summary>
        private DispatcherTimer dispatcherTimer;//按钮延迟使用
        /// <summary>
        /// _str is the course ID and goes into the queries as it is. questionNum starts at this
        /// course's QuestionList row count, and questionID comes from the row whose num equals that
        /// count, e.g. 5 rows look up num=5; with no match questionID stays null.
        /// </summary>
        public VoteWindow(string _str)
        {
            InitializeComponent();
            courseID = _str;
            string sql = string.Format("select  * from QuestionList where courseID={0}", courseID);
            DataTable dt = ReadSqlData.GetDataTable(sql);
            DataRowCollection rows = dt.Rows;
            questionNum = rows.Count;
            PresentNum.Text = questionNum.ToString();
            this.MouseMove += VoteWindow_MouseMove;
            sql = string.Format("select  id from QuestionList where courseID={0} and num={1} ", courseID, questionNum);
            dt = ReadSqlData.GetDataTable(sql);
            rows = dt.Rows;
            if (rows.Count > 0)
                questionID = rows[0][0].ToString();
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 3);
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            //计时结束,恢复按钮
            BtnSelect.IsEnabled = true;
            BtnPasue.IsEnabled = true;
            // Stopping here makes the timer fire once; BtnSelect_Click restarts it on each press.
            dispatcherTimer.Stop();
        }

        /// <summary>
        /// Exactly one mode button is visible, and BtnSelect_Click reads a visible BtnRadio as
        /// single choice, so each click swaps which one shows.
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            ImageButton btn = sender as ImageButton;
            switch (btn.Name)
            {
                case "BtnRadio":
                    BtnRadio.Visibility = Visibility.Collapsed;
                    BtnMulti.Visibility = Visibility.Visible;
                    break;
                case "BtnMulti":
                    BtnRadio.Visibility = Visibility.Visible;
                    BtnMulti.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// e may be null, so other code can close the panel with null arguments. The vote is
        /// stopped before the manager's window reference is cleared and the connection dropped.
        /// </summary>
        public void Btnclose_Click(object sender, RoutedEventArgs e)
        {
            VoteManger.GetInstance().StopVote();
            VoteManger.GetInstance().votewindow = null;
            VoteManger.GetInstance().DisconnectVote();
            this.Close();
            if(e!=null)
                e.Handled = true;
        }

        /// <summary>
        /// Serves both BtnSelect, which starts a round, and BtnPasue, which stops it, told apart by
        /// the sender's name; the two swap visibility so only one shows at a time.
        /// </summary>
        private void BtnSelect_Click(object sender, RoutedEventArgs e)
        {
            Storyboard storyboardStart = (Storyboard)this.FindResource("StoryboardStart");
            ImageButton btn = sender as ImageButton;
            int type = 0;//单选
            BtnSelect.IsEnabled = false;
            BtnPasue.IsEnabled = false;
            dispatcherTimer.Start();//开始计时
            switch (btn.Name)
            {
                case "BtnSelect":
                    ButtonIsEnable(false);
                    gridStartWork.BeginStoryboard(storyboardStart);
                    // A new round numbers its question one past the current count.
                    this.questionNum++;
                    PresentNum.Text = questionNum.ToString();
                    BtnSelect.Visibility = Visibility.Collapsed;
                    BtnPasue.Visibility = Visibility.Visible;
                    // The command is "200", then the option count, then "1" for single choice or
                    // the option count again for multiple choice, e.g. 4 options give "20041"
                    // single and "20044" multiple.
                    string CommandContext = "200" + ((ComboBoxItem)comboBox.SelectedValue).Content;//选择数
                    if (BtnRadio.Visibility == Visibility.Visible)//单选
                        CommandContext += "1";
                    else
                    {
                        CommandContext += ((ComboBoxItem)comboBox.SelectedValue).Content;
                        type = 1;
                    }//多选
                    VoteManger.GetInstance().StartVote((int)SunVoteDll.VoteType.VoteType_Choice, CommandContext);
                    //截屏保存图片
                    Bitmap snapshot = GetScreenSnapshot();
                    if (!File.Exists(DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\Images"))
                    {
                        Directory.CreateDirectory(DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\Images");
                    }
                    // The snapshot is named by the current time to the second and stored in the
                    // Images folder under the temp path.
                    string _QuestionPath = DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\Images\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                    snapshot.Save(_QuestionPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                    // The question ID uses the same timestamp format as the file name.
                    questionID = DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Single quotes in the path are doubled so it stays inside its quoted SQL
                    // literal; type is 0 for single choice and 1 for multiple choice.
                    string sqlInsert = string.Format("insert into QuestionList values({0},{1},'{2}',{3},'{4}',{5},{6},0)",
                        courseID, questionID, _QuestionPath.Replace("'", "''"), ((ComboBoxItem)comboBox.SelectedValue).Content, DateTime.Now.ToString(), questionNum.ToString(), type);
                    //保存到数据库
                    ReadSqlData.ExecuteSQL(sqlInsert);
                    // SituationWindow reads this question's answers from t_student_<id>, its
                    // option count from the rows of t_student_<number>_<course>, and its type,
                    // correct answer and picture from t_olquestion and t_olanswer.
                    int options = int.Parse(((ComboBoxItem)comboBox.SelectedValue).Content.ToString());
                    // This flag reverses type: "1" for single choice, "0" for multiple. The option
                    // count above is parsed from the combo-box text, so that text must be an
                    // integer.
                    string single = type == 0 ? "1" : "0";
                    ReadSqlData.ExecuteSQL(string.Format("create table if not exists [t_student_{0}](keyid text, useranswer text)", questionID));
                    ReadSqlData.ExecuteSQL(string.Format("create table if not exists [t_student_{0}_{1}](item text)", questionNum, courseID));
                    // Adds one option row per letter, e.g. 4 options insert A, B, C and D.
                    for (int i = 0; i < options; i++)
                        ReadSqlData.ExecuteSQL(string.Format("insert into [t_student_{0}_{1}](item) values(@p0)", questionNum, courseID), ((char)('A' + i)).ToString());
                    // The arguments bind by position to @p0 onward.
                    ReadSqlData.ExecuteSQL("insert into t_olquestion(idcontent,idcourse,type,iscorrect,right_percent,useranswer,correctanswer) values(@p0,@p1,@p2,@p3,0,'','')",
                        questionNum, courseID, questionID, single);
                    ReadSqlData.ExecuteSQL("insert into t_olanswer(idcontent,idcourse,filepath,ansertext,itemnum,type) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                        questionNum, courseID, _QuestionPath, questionNum, options, single);
                    gridStartWork.Visibility = Visibility.Visible;
                    break;
                case "BtnPasue":
                    // Pausing unlocks the mode and option controls and stops the vote; the
                    // question count stays as it is.
                    ButtonIsEnable(true);
                    gridStopWork.BeginStoryboard(storyboardStart);
                    VoteManger.GetInstance().StopVote();
                    BtnSelect.Visibility = Visibility.Visible;
                    BtnPasue.Visibility = Visibility.Collapsed;
                    gridStopWork.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void Sign_Click(object sender, RoutedEventArgs e)
        {
            signWin = new SignWindow();
            signWin.Show();
        }

        private void Condition_Click(object sender, RoutedEventArgs e)
        {
            situatWin = new SituationWindow();
            situatWin.Show();
        }

        private void RandomBtn_Click(object sender, RoutedEventArgs e)
        {
            randWin = new RandomRollCall();
            randWin.Show();
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the whole primary screen into a new bitmap; it returns null if any step throws.
        /// </summary>
        public static Bitmap GetScreenSnapshot()
        {
            try
            {
                var screenSize = new System.Drawing.Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

                var bmp = new Bitmap(screenSize.Width, screenSize.Height);
                var gfx = Graphics.FromImage(bmp);
                gfx.CopyFromScreen(0, 0, 0, 0, screenSize.Size);
                gfx.DrawImage(bmp, 0, 0, screenSize, GraphicsUnit.Pixel);
                return bmp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void BtnResponder_Click(object sender, RoutedEventArgs e)
        {
            catchphraseWin = new Catchphrase();
            catchphraseWin.Show();
            this.Visibility = Visibility.Collapsed;
        }

        private void BtnRank_Click(object sender, RoutedEventArgs e)
        {
            rankWin = new RankingList();
            rankWin.Show();
        }

        private void VoteWindow_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //Move window
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void BtnSet_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the settings popup; marking e handled stops the click from bubbling further.
            popupSet.IsOpen = !popupSet.IsOpen;
            e.Handled = true;
        }

        private void BtnSwitch_Click(object sender, RoutedEventArgs e)
        {
            // A second press while the switch window is open brings that window to the front
            // instead of opening another.
            if (!IsActivate)
            {
                switchclbun = new SwitchClbum(false);
                switchclbun.Closed += new EventHandler(Switchclbun_Closed);
                IsActivate = true;//窗口打开的时候状态变为true   
                switchclbun.Show();
            }
            else
            {
                switchclbun.Activate();//窗口存在置顶窗口
            }
        }

        private void Switchclbun_Closed(object sender, EventArgs e)
        {
            IsActivate = false;//窗口关闭的的时候状态为false
        }

        /// <summary>
        /// Locks or unlocks the controls that must not change during a round; the start and pause
        /// buttons are left to the timer.
        /// </summary>
        private void ButtonIsEnable(bool flag)
        {
            Sign.IsEnabled = flag;
            RandomBtn.IsEnabled = flag;
            BtnResponder.IsEnabled = flag;
            BtnRadio.IsEnabled = flag;
            comboBox.IsEnabled = flag;
            BtnMulti.IsEnabled = flag;
        }
    }
}
