/*
 * Builds a leaderboard window from the students held by VoteManger. Each student's answers and
 * marked interaction rows for the current course are read from the database and turned into a
 * Score. All scores are sorted in ascending order, and the last three fill the first, second and
 * third place slots and are taken out of ShowscoreList. The remaining scores are listed from
 * highest to lowest as ScoreList entries numbered from 4 upward. The window stays on top and can
 * be dragged while the left mouse button is held.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.DrawViewMedia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// RankingList.xaml 的交互逻辑
    /// </summary>
    public partial class RankingList : Window
    {

        /// <summary>
        /// Rank number given to the next list entry; it starts at 4 because places 1 to 3 have
        /// their own slots.
        /// </summary>
        int curNum;
        /// <summary>
        /// Every student's Score, filled by InitStudentInfo; ShowscoreList gets the same entries
        /// and later loses the top three.
        /// </summary>
        List<Score> scoreList;
        List<Score> ShowscoreList;

        public RankingList()
        {
            InitializeComponent();
            this.Topmost = true;
            scoreList = new List<Score>();

            ShowscoreList = new List<Score>();
            double height = CommonVariable.s_areaHeight;
            // The name grid takes the screen area height less 380, so a height of 1080 gives 700.
            GirdName.Height = height - 380;
            curNum = 4;
            foreach (var index in VoteManger.GetInstance().stuDatas)
            {
                InitStudentInfo(index.Value);
            }
            // Ascending order puts the highest score last, so a score's position from the end
            // decides its place. OrderBy is stable, so tied scores keep the order they had in
            // stuDatas.
            scoreList = scoreList.OrderBy(s => s.SourceScore).ToList();
            int num = 0;
            foreach (var index in scoreList)
            {
                num++;
                Score score = index;
                // With n students, num == n is first place, n-1 is second and n-2 is third. With
                // only two students the third slot is never set, and with one student only the
                // first slot is set.
                if (num == scoreList.Count())
                {
                    EllipseOne.Fill = new ImageBrush(CommonMethod.GetBitmapImageByPath(score.SourceImage));
                    NameOne.Text = score.SourceName;
                    if (score.SourceScore == 0)
                    {
                        ScoreOne.Text = "0";
                    }
                    ScoreOne.Text = score.SourceScore + "";
                    // Removing the winner here keeps it out of the lower list built below.
                    ShowscoreList.Remove(score);
                }
                if (num == scoreList.Count() - 1)
                {
                    EllipseTwo.Fill = new ImageBrush(CommonMethod.GetBitmapImageByPath(score.SourceImage));
                    NameTwo.Text = score.SourceName;
                    if (score.SourceScore == 0)
                    {
                        ScoreTwo.Text = "0";
                    }
                    ScoreTwo.Text = score.SourceScore + "";
                    ShowscoreList.Remove(score);
                }
                if (num == scoreList.Count() - 2)
                {
                    EllipseThree.Fill = new ImageBrush(CommonMethod.GetBitmapImageByPath(score.SourceImage));
                    NameThree.Text = score.SourceName;
                    if (score.SourceScore == 0)
                    {
                        ScoreThree.Text = "0";
                    }
                    ScoreThree.Text = score.SourceScore + "";
                    ShowscoreList.Remove(score);
                }
            }
            // Descending, so the list shows the highest remaining score first and the numbers
            // from curNum rise as scores fall.
            ShowscoreList = ShowscoreList.OrderByDescending(s => s.SourceScore).ToList();
            foreach (var index in ShowscoreList)
            {
                ScoreList list = new ScoreList(index);
                list.SourceID = curNum;
                this.wplFolder.Children.Add(list);
                curNum++;
            }

            this.MouseMove += VoteWindow_MouseMove;
        }

        /// <summary>
        /// Btnclose_Click关闭窗体
        /// </summary>
        private void Btnclose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Counts one student's answers for the current course and that student's marked rows in
        /// QuestionModel, then builds their Score and adds it to both lists. It must run for every
        /// student before the constructor sorts the lists.
        /// </summary>
        private void InitStudentInfo(StudentInfo stu)
        {
            string searchSql = String.Format(
                        "SELECT answer  FROM StudentAnswer WHERE courseID={0} and studentID={1}",
                VoteManger.GetInstance().votewindow.courseID, stu.keyID);
            DataTable answerList = ReadSqlData.GetDataTable(searchSql);
            DataRowCollection rows = answerList.Rows;
            int numAnwser = 0;
            int numRight = 0;
            int numresponder = 0;
            int numlike = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                // Every returned row counts as answered, whether it turns out right or not.
                numAnwser++;
                if (rows[i][1].ToString().Length == rows[i][0].ToString().Length)
                {
                    bool isRight = true;
                    string item = rows[i][0].ToString();
                    for (int k = 0; k < item.Length; k++)
                    {
                        if (!rows[i][1].ToString().Contains(item[k]))
                        {
                            isRight = false;
                            break;
                        }
                    }
                    if (isRight)
                    {
                        numRight++;
                    }
                }
            }
            searchSql = String.Format(
                            "SELECT * FROM QuestionModel WHERE courseID={0} and type=1 and studentID={1}",
                    VoteManger.GetInstance().votewindow.courseID, stu.keyID);
            answerList = ReadSqlData.GetDataTable(searchSql);
            rows = answerList.Rows;
            // Rows whose first column holds the first marker string count as responder entries,
            // and rows whose second column holds the second marker string count as likes; one row
            // can count as both.
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i][0].ToString() == "抢答")
                {
                    numresponder++;
                }
                if (rows[i][1].ToString() == "赞一个")
                {
                    numlike++;
                }
            }
            //添加到列表
            Score score = new Score();
            score.SourceName = stu.studentName;
            score.SourceLike = numlike + "";
            score.SourceImage = stu.filePath;
            score.Sourceanswer = numAnwser + "";
            score.Sourceresponder = numresponder + "";
            // Each right answer is worth 10, each responder entry 1 and each like 3, so 3 right, 2
            // responder entries and 1 like give 30 + 2 + 3 = 35.
            score.SourceScore = numRight * 10 + numresponder + numlike * 3;
            scoreList.Add(score);
            ShowscoreList.Add(score);
            // Integer math rounds down, so 2 right out of 3 answers gives 200 / 3 = 66. A student
            // with no answers gets "0" instead of a division by zero.
            if (numAnwser != 0)
            {
                score.Sourceaccuracy = 100*numRight / numAnwser + "";
            }
            else
                score.Sourceaccuracy = "0";
        }

        /// <summary>
        /// VoteWindow_MouseMove鼠标左键移动
        /// </summary>
        private void VoteWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove is only called while the left button is held.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
