/*
 * Shows a class's answers to one vote question and lets the teacher page through questions.
 * SetCanvasInfo reads the stored answers for a question from the database. It builds one
 * ImageButton per student, coloured right, wrong or unanswered, tallies the letters A–F into
 * countA…countF and calls StackedChart, which draws those tallies as bars in the shared
 * dataSeries2. SetSituation adds one live answer to the same tallies and counters on the UI
 * thread. Clicking a bar edits the correct answer, re-marks every student and writes the answer
 * and percentage back, while Preview and Next move curQuestionID and reload, with dispatcherTimer
 * holding the buttons off between page turns.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Visifire.Charts;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// SituationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SituationWindow : Window
    {
        /// <summary>
        /// IsTitleDetails and IsAnswerCircumstances are always set as opposites: one means the
        /// answer sheet GirdAnswer is current, the other that fileContext is. BtnStatistics_Click
        /// reads them to choose widths.
        /// </summary>
        bool IsTitleDetails = false;
        bool IsAnswerCircumstances = true;
        /// <summary>
        /// Read once at construction; every panel width below is a half or a whole of this value.
        /// </summary>
        double ScreenWidth = CommonVariable.s_boundWidth;
        /// <summary>
        /// Index j gives the label of the j-th bar, and each letter maps to one of the counters
        /// below.
        /// </summary>
        List<string> strListy = new List<string> { "A", "B", "C", "D", "E","F"};
        /// <summary>
        /// Running tallies of how often each letter appears in the answers. As fields they all
        /// start at zero, not only countF. SetCanvasInfo resets them and SetSituation adds to them.
        /// </summary>
        int countA, countB, countC, countD, countE, countF = 0;
        /// <summary>
        /// One series shared by every chart StackedChart creates; emptying its DataPoints is what
        /// makes StackedChart build a new chart with new bars.
        /// </summary>
        DataSeries dataSeries2 = new DataSeries();
        /// <summary>
        /// Starts at votewindow.questionNum, which is also the upper bound in BtnNext_Click, so
        /// Next does nothing until Preview has moved back.
        /// </summary>
        int curQuestionID;
        /// <summary>
        /// The correct answer as edited by clicks on bars; each page turn clears it.
        /// </summary>
        string mulAnswer;
        /// <summary>
        /// Used as a one-shot delay that re-enables the navigation buttons.
        /// </summary>
        DispatcherTimer dispatcherTimer;
        public SituationWindow()
        {
            InitializeComponent();
            curQuestionID = VoteManger.GetInstance().votewindow.questionNum;
            Loaded += SituationWindow_Loaded;
            // Each of the three panels takes half the screen less one unit so two fit side by
            // side; borderImg keeps a 40-unit margin.
            fileContext.Width = ScreenWidth / 2 - 1;
            GridName.Width = ScreenWidth / 2 - 1;
            GirdAnswer.Width = ScreenWidth / 2 - 1;
            borderImg.Width = ScreenWidth - 40;
            // Starts at "0" so the Int32.Parse in SetSituation has a number before the first load.
            WomanNum.Text = "0";
            TextNum.Text = curQuestionID.ToString();
            mulAnswer = "";
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            // One second plus 500 ms, so the buttons come back 1.5 s after each Start.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1, 500);
        }
        /// <summary>
        /// 耗时控制方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Stopping inside the handler makes each Start produce exactly one tick.
            btnPreview.IsEnabled = true;
            btnNext.IsEnabled = true;
            dispatcherTimer.Stop();//停止计时器    
        }
        /// <summary>
        /// Builds a new Chart on each call but only puts it on screen when dataSeries2 has no
        /// points. In that case it creates one grey bar per counted row, labelled from strListy in
        /// order, and swaps it in for the old chart. On every call it then copies countA…countF
        /// into the bar with the matching letter. The catch swallows any exception, so a failed
        /// query or a bad count leaves the chart as it stood at that point.
        /// </summary>
        public void StackedChart()
        {
            try
            {
                Chart chart = new Chart();
                chart.Width = GridName.Width * 0.8;
                chart.Height = GridName.Height * 0.7;
                chart.Margin = new Thickness(5);
                chart.ToolBarEnabled = false; //右击提示访问网站及开源代码
                chart.ScrollingEnabled = false;//隐藏滚动条
                chart.View3D = false;//3D视角
                chart.LightingEnabled = false;//状态时刻，灯光典型设置
                dataSeries2.RenderAs = RenderAs.StackedColumn; //设置绘图模式，在单一轴上展示多个数据系列，将数据系列中的数据进行磊加。 可根据实际情况自行更改
                //纵坐标数据       
                if (dataSeries2.DataPoints.Count == 0)
                {
                    // The row count of this per-question, per-course table sets how many bars are
                    // made; a count of 4 gives bars A to D.
                    string strs = string.Format("select count(*) from t_student_{0}_{1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
                    DataTable dts = ReadSqlData.GetDataTable(strs);
                    DataRowCollection drcs = dts.Rows;
                    for (int j = 0; j < Int32.Parse(drcs[0][0].ToString()); j++)
                    {
                        DataPoint dataPoint = new DataPoint();
                        dataPoint.MouseLeftButtonUp += DataPoint_MouseLeftButtonUp;
                        dataPoint.AxisXLabel = strListy[j];
                        dataPoint.LegendText = strListy[j];
                        // Bars start at zero; the loop below sets their real heights.
                        dataPoint.YValue = Double.Parse("0");
                        dataPoint.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
                        dataSeries2.DataPoints.Add(dataPoint);
                    }
                    // The old chart gives up the shared series and is taken away, so one chart shows.
                    foreach (Chart old in GridChart.Children) old.Series.Remove(dataSeries2);
                    GridChart.Children.Clear();
                    chart.Series.Add(dataSeries2);
                    chart.BorderThickness = new Thickness(0);
                    chart.LightingEnabled = false;//状态时刻，灯光典型设置
                    GridChart.Children.Add(chart);
                }

                // Runs on every call, so a refresh after SetSituation only changes bar heights
                // without rebuilding; countC of 5 sets the C bar to 5.
                foreach (DataPoint dataPoint in dataSeries2.DataPoints)
                {
                    if (dataPoint.LegendText == strListy[0])
                    {
                        dataPoint.YValue = Double.Parse("" + countA.ToString());
                    }
                    if (dataPoint.LegendText == strListy[1])
                    {
                        dataPoint.YValue = Double.Parse("" + countB.ToString());
                    }
                    if (dataPoint.LegendText == strListy[2])
                    {
                        dataPoint.YValue = Double.Parse("" + countC.ToString());
                    }
                    if (dataPoint.LegendText == strListy[3])
                    {
                        dataPoint.YValue = Double.Parse("" + countD.ToString());
                    }
                    if (dataPoint.LegendText == strListy[4])
                    {
                        dataPoint.YValue = Double.Parse("" + countE.ToString());
                    }
                    if (dataPoint.LegendText == strListy[5])
                    {
                        dataPoint.YValue = Double.Parse("" + countF.ToString());
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clicking a bar edits the correct answer. mulAnswer is reloaded from the stored
        /// correctanswer on every click, so the toggle always applies to that stored value. The
        /// handler then re-marks every student, recomputes the percentage, writes both to
        /// t_olquestion and recolours the bars.
        /// </summary>
        void DataPoint_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            string str = string.Format("select iscorrect from t_olquestion where idcontent={0} and idcourse={1}", curQuestionID,VoteManger.GetInstance().votewindow.courseID);
            DataTable dt = ReadSqlData.GetDataTable(str);
            DataRowCollection drc = dt.Rows;
            DataPoint dataPoint = (DataPoint)sender;
            int rightcount = 0;
            mulAnswer = GetRightAnswer();
            // An iscorrect of "1" is handled as single choice: the clicked letter replaces the
            // answer, or clears it if already there. Otherwise the letter is toggled: with stored
            // "AC", clicking B gives "ACB" and clicking A gives "C".
            if (drc[0][0].ToString()=="1")
            {
                Text.Text = (string)this.FindResource("SingleChoicesTwoValue");
                if (!mulAnswer.Contains(dataPoint.LegendText)) mulAnswer = dataPoint.LegendText;
                else mulAnswer = "";
            }
            else
            {
                Text.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                if (mulAnswer.Contains(dataPoint.LegendText))
                {
                    mulAnswer = mulAnswer.Replace(dataPoint.LegendText, "");
                }
                else mulAnswer += dataPoint.LegendText;
            }
            // Each button's Tag holds that student's answer; CompareAnswer ignores letter order,
            // so "BCA" matches "ACB".
            foreach (var vote in wplFolder.Children)
            {
                ImageButton imageButton = (ImageButton)vote;
                if (CompareAnswer(mulAnswer, (string)imageButton.Tag))
                {
                    ImageBrush answerBrush = new ImageBrush((ImageSource)FindResource("sitRight"));
                    imageButton.Background = answerBrush;
                    rightcount++;
                }
                else
                {
                    ImageBrush answerBrush = new ImageBrush((ImageSource)FindResource("sitWrong"));
                    imageButton.Background = answerBrush;
                }
            }
            // Integer division truncates: 7 right of 20 buttons gives 35, and 2 of 3 gives 66.
            CorrectNum.Text = (rightcount * 100 / wplFolder.Children.Count).ToString();
            // Single quotes in the answer are doubled for the SQL literal; the answer goes into
            // useranswer and the percentage into right_percent.
            str = string.Format("update t_olquestion set useranswer='{0}',right_percent={1} where idcontent={2} and idcourse={3}", 
                mulAnswer.Replace("'", "''"),CorrectNum.Text,curQuestionID, VoteManger.GetInstance().votewindow.courseID);
            ReadSqlData.ExecuteSQL(str);
            // Bars whose letter is in the new answer turn teal and the rest light grey; Contains
            // means the order of letters in mulAnswer does not matter.
            foreach (DataPoint dp in dataSeries2.DataPoints)
            {
                if (mulAnswer.Contains(dp.AxisXLabel))
                {
                    dp.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#22c3bc"));
                }
                else
                {
                    dp.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e7e7e7"));
                }
            }
        }

        /// <summary>
        /// Loads the students and chart for votewindow.questionID, then the type label and stored
        /// percentage of curQuestionID; with no t_olquestion row those labels keep their existing
        /// text.
        /// </summary>
        void SituationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetCanvasInfo(VoteManger.GetInstance().votewindow.questionID);
            string str = string.Format("select iscorrect,right_percent from t_olquestion where idcontent={0} and idcourse={1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
            DataTable dt = ReadSqlData.GetDataTable(str);
            DataRowCollection drc = dt.Rows;
            if (drc.Count != 0)
            {
                if (drc[0][0].ToString() == "1")
                {
                    Text.Text = (string)this.FindResource("SingleChoicesTwoValue");
                }
                else
                {
                    Text.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                }
                CorrectNum.Text = drc[0][1].ToString();
            }
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Toggles the GridName panel. Hiding it gives the freed width to the current panel:
        /// GirdAnswer when IsTitleDetails, fileContext when IsAnswerCircumstances, and since the
        /// flags are always opposite exactly one of those branches runs. Showing it hides the
        /// statistics and close buttons and returns the panels to half width.
        /// </summary>
        private void BtnStatistics_Click(object sender, RoutedEventArgs e)
        {
            // Set visible up front and again at the end of the hide branch; only the show branch
            // hides them.
            statisticsBtn.Visibility = Visibility.Visible;
            closeBtn.Visibility = Visibility.Visible;
            if (GridName.Visibility == Visibility.Visible)
            {
                GridName.Visibility = Visibility.Hidden;
                if (IsTitleDetails)
                {
                    fileContext.Visibility = Visibility.Hidden;
                    GirdAnswer.Width = ScreenWidth;
                    borderImg.Width = ScreenWidth - 40;
                }
                if (IsAnswerCircumstances)
                {
                    fileContext.Visibility = Visibility.Visible;
                    GirdAnswer.Width = ScreenWidth / 2;
                    borderImg.Width = ScreenWidth / 2 - 40;
                    fileContext.Width = ScreenWidth;
                }
                statisticsBtn.Visibility = Visibility.Visible;
                closeBtn.Visibility = Visibility.Visible;
            }
            else
            {
                GridName.Visibility = Visibility.Visible;
                statisticsBtn.Visibility = Visibility.Hidden;
                closeBtn.Visibility = Visibility.Hidden;
                if (IsTitleDetails)
                {
                    fileContext.Visibility = Visibility.Hidden;
                    GirdAnswer.Visibility = Visibility.Visible;
                }
                if (IsAnswerCircumstances)
                {
                    fileContext.Visibility = Visibility.Visible;
                    GirdAnswer.Visibility = Visibility.Hidden;
                }
                GirdAnswer.Width = ScreenWidth / 2 - 1;
                borderImg.Width = ScreenWidth / 2 - 40;
                fileContext.Width = ScreenWidth / 2 - 1;
            }
        }
        /// <summary>
        /// Shows the answer sheet for curQuestionID from t_olanswer in GirdAnswer in place of
        /// fileContext; with no row it returns before changing anything. Columns are read by
        /// position: filepath into ImgTopic, ansertext into QuestionNum, itemnum into TextAnswer,
        /// and a type of "1" picks the single-choice label.
        /// </summary>
        private void BtnPaper_Click(object sender, RoutedEventArgs e)
        {
            string str = string.Format("select filepath,ansertext,itemnum,type from t_olanswer where idcontent={0} and idcourse={1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
            DataTable dt = ReadSqlData.GetDataTable(str);
            DataRowCollection drc=dt.Rows;
            if (drc.Count == 0) return;
            GirdAnswer.Visibility = Visibility.Visible;
            fileContext.Visibility = Visibility.Hidden;
            SelectSpl.Visibility = Visibility.Visible;
            // Half width while GridName shares the screen, full width otherwise.
            if (GridName.Visibility==Visibility.Visible)
            {
                borderImg.Width = ScreenWidth / 2 - 40; 
                GirdAnswer.Width = ScreenWidth / 2 - 1;
            }
            else
            {
                borderImg.Width = ScreenWidth - 40;
                GirdAnswer.Width = ScreenWidth;
                SelectSpl.Visibility = Visibility.Visible;
            }
            // Marks the answer sheet as current so BtnStatistics_Click sizes GirdAnswer rather
            // than fileContext.
            IsTitleDetails = true;
            IsAnswerCircumstances = false;
            ImgTopic.Source = CommonMethod.GetBitmapImageByPath(drc[0][0].ToString());
            QuestionNum.Text = drc[0][1].ToString();
            TextAnswer.Text = drc[0][2].ToString();
            if (drc[0][3].ToString()=="1")
            {
                QuestionTypes.Text = (string)this.FindResource("SingleChoicesTwoValue");
            }
            else
            {
                QuestionTypes.Text = (string)this.FindResource("MultipleChoicesTwoValue");
            }
        }

        /// <summary>
        /// Returns from the answer sheet to fileContext and puts the flags back to their starting
        /// values; the width follows GridName as in BtnPaper_Click.
        /// </summary>
        private void BtnRestore_Click(object sender, RoutedEventArgs e)
        {
            GirdAnswer.Visibility = Visibility.Hidden;
            fileContext.Visibility = Visibility.Visible;
            SelectSpl.Visibility = Visibility.Visible;
            if (GridName.Visibility == Visibility.Visible)
            {
                fileContext.Width = ScreenWidth / 2 - 1;
            }
            else
            {
                fileContext.Width = ScreenWidth;
                SelectSpl.Visibility = Visibility.Visible;
            }
            IsTitleDetails = false;
            IsAnswerCircumstances = true;
        }
        /// <summary>
        /// 展示学生的作答情况
        /// </summary>
        public void SetSituation(string keySN, string sInfo)
        {
            // Records one incoming answer. Each Dispatcher.Invoke runs its delegate on the UI
            // thread and waits for it, so the four steps run in order even when the caller is on
            // another thread. The answered count WomanNum goes up by one and the remaining count
            // ResidueNum down by one.
            WomanNum.Dispatcher.Invoke(new Action(delegate()
            {
                WomanNum.Text = (Int32.Parse(WomanNum.Text) + 1).ToString();
            }));
            ResidueNum.Dispatcher.Invoke(new Action(delegate()
            {
                ResidueNum.Text = (Int32.Parse(ResidueNum.Text) - 1).ToString();
            }));
            // The student is found by comparing keySN with RightContent, which SetCanvasInfo sets
            // to keyID. The answer becomes the Tag and the button gets the sitRight brush; an
            // unknown keySN changes no button.
            wplFolder.Dispatcher.Invoke(new Action(delegate()
            {
                foreach (var vote in wplFolder.Children)
                {
                    ImageButton imageButton = (ImageButton)vote;
                    if (keySN == imageButton.RightContent)
                    {
                        imageButton.Tag = sInfo;
                        imageButton.Background = new ImageBrush((ImageSource)FindResource("sitRight"));
                        break;
                    }
                }
            }));
            // Each letter A to F in sInfo adds one to its counter, and other characters are
            // skipped. StackedChart runs once per character, so "AC" raises countA and countC and
            // redraws twice.
            GridChart.Dispatcher.Invoke(new Action(delegate()
            {
                string sRight = sInfo;
                for (int i = 0; i < sRight.Length; i++)
                {
                    switch (sRight[i])
                    {
                        case 'A':
                            countA = countA + 1;
                            break;
                        case 'B':
                            countB = countB + 1;
                            break;
                        case 'C':
                            countC = countC + 1;
                            break;
                        case 'D':
                            countD = countD + 1;
                            break;
                        case 'E':
                            countE = countE + 1;
                            break;
                        case 'F':
                            countF = countF + 1;
                            break;
                    }
                    StackedChart();
                }
            }));
        }

        /// <summary>
        /// Moves to the previous question. All navigation is disabled first. Every path that
        /// returns normally re-enables BtnPanel and starts dispatcherTimer, whose tick re-enables
        /// btnPreview and btnNext.
        /// </summary>
        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                
                btnNext.IsEnabled = false;
                btnPreview.IsEnabled = false;
                // The navigation buttons stay disabled until dispatcherTimer ticks 1.5 s after a
                // page turn, or after a click at either end. This spaces out page turns.
                BtnPanel.IsEnabled = false;
              




                mulAnswer = "";
                // Question 1 is the first, and 0 is also treated as having nothing before it.
                if (curQuestionID == 1 || curQuestionID == 0)
                {
                    BtnPanel.IsEnabled = true;
                    // The timer re-enables btnPreview and btnNext here too.
                    dispatcherTimer.Start();
                    return;
                }
                curQuestionID--;
                // The join needs both a t_olquestion row and a t_olanswer row for this question
                // and course.
                string str = string.Format(@"select a.type,right_percent,filepath,itemnum,ansertext,iscorrect from t_olquestion a join t_olanswer b on a.idcontent=b.idcontent and a.idcourse=b.idcourse where a.idcontent={0} and a.idcourse={1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
                DataTable dt = ReadSqlData.GetDataTable(str);
                DataRowCollection drc = dt.Rows;
                // Without a joined answer row the current question and its chart stay.
                if (drc.Count == 0) { curQuestionID++; BtnPanel.IsEnabled = true; dispatcherTimer.Start(); return; }
                // Must come before SetCanvasInfo: StackedChart only rebuilds the chart and its
                // bars for the new question when the series is empty.
                dataSeries2.DataPoints.Clear();
                // The a.type value becomes the suffix of the t_student_ table that SetCanvasInfo
                // reads.
                SetCanvasInfo(drc[0][0].ToString());
                CorrectNum.Text = drc[0][1].ToString();
                ImgTopic.Source = CommonMethod.GetBitmapImageByPath(drc[0][2].ToString());
                QuestionNum.Text = drc[0][3].ToString();
                TextAnswer.Text = drc[0][4].ToString();
                if (drc[0][5].ToString() == "1")
                {
                    Text.Text = (string)this.FindResource("SingleChoicesTwoValue");
                    QuestionTypes.Text = (string)this.FindResource("SingleChoicesTwoValue");
                }
                else
                {
                    Text.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                    QuestionTypes.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                }
                BtnPanel.IsEnabled = true;
                dispatcherTimer.Start();
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Moves to the next question, mirroring BtnPreview_Click. votewindow.questionNum is the
        /// last question, 0 is refused as in Preview, and a missing joined row undoes the
        /// increment.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                
                btnNext.IsEnabled = false;
                btnPreview.IsEnabled = false;
                BtnPanel.IsEnabled = false;





                mulAnswer = "";
                if (curQuestionID == VoteManger.GetInstance().votewindow.questionNum || curQuestionID == 0)
                {
                    BtnPanel.IsEnabled = true;
                    dispatcherTimer.Start();
                    return;
                }
               
                
                curQuestionID++;
                string str = string.Format(@"select a.type,right_percent,filepath,itemnum,ansertext,iscorrect from t_olquestion a join t_olanswer b on a.idcontent=b.idcontent and a.idcourse=b.idcourse where a.idcontent={0} and a.idcourse={1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
                DataTable dt = ReadSqlData.GetDataTable(str);
                DataRowCollection drc = dt.Rows;
                if (drc.Count == 0) { curQuestionID--; BtnPanel.IsEnabled = true; dispatcherTimer.Start(); return; }
                dataSeries2.DataPoints.Clear();
                SetCanvasInfo(drc[0][0].ToString());
                CorrectNum.Text = drc[0][1].ToString();
                ImgTopic.Source = CommonMethod.GetBitmapImageByPath(drc[0][2].ToString());
                QuestionNum.Text = drc[0][3].ToString();
                TextAnswer.Text = drc[0][4].ToString();
                if (drc[0][5].ToString() == "1")
                {
                    Text.Text = (string)this.FindResource("SingleChoicesTwoValue");
                    QuestionTypes.Text = (string)this.FindResource("SingleChoicesTwoValue");
                }
                else
                {
                    QuestionTypes.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                    Text.Text = (string)this.FindResource("MultipleChoicesTwoValue");
                }
                BtnPanel.IsEnabled = true;
                dispatcherTimer.Start();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Rebuilds the student grid and tallies for one question. It reads keyid and useranswer
        /// from the t_student_ table named by _str. Rows are students who answered, so with 30
        /// students and 12 rows WomanNum shows 12 and ResidueNum 18. Every student in stuDatas gets
        /// a button, the counters are recomputed from all rows, and StackedChart is called.
        /// </summary>
        private void SetCanvasInfo(string _str)
        {
            wplFolder.Children.Clear();
            countA = 0;
            countB = 0;
            countC = 0;
            countD = 0;
            countE = 0;
            countF = 0;
            string str = string.Format("select keyid,useranswer from t_student_{0}", _str);
            DataTable dt = ReadSqlData.GetDataTable(str);  
            DataRowCollection drc = dt.Rows;
            WomanNum.Text = drc.Count.ToString();
            TextNum.Text = curQuestionID.ToString();
            ResidueNum.Text = (VoteManger.GetInstance().stuDatas.Count - drc.Count).ToString();

            foreach (var item in VoteManger.GetInstance().stuDatas)
            {
                // Sizes are fractions of the window: at a width of 1200 a button is 99.6 wide and
                // its icon rectangle 48.
                ImageButton imageButton = new ImageButton();
                imageButton.cornerRadius = new CornerRadius(10);
                imageButton.Height = this.Height * 0.156;
                imageButton.Width = this.Width * 0.083;
                imageButton.Template = (ControlTemplate)this.FindResource("ButtonTempSitDe");
                imageButton.rectHeight = this.Width * 0.04;
                imageButton.rectWidth = this.Width * 0.04;
                imageButton.ImagePoint = new Point(this.Width * 0.02, this.Width * 0.02);
                imageButton.imgButtonWith = this.Width * 0.02;
                imageButton.imgButtonHeigth = this.Width * 0.02;
                imageButton.normalSource = CommonMethod.GetBitmapImageByPath(item.Value.filePath);
                imageButton.pressedSource = (ImageSource)this.FindResource("situation");
                imageButton.overSource = (ImageSource)this.FindResource("situation");
                imageButton.enabledSource = (ImageSource)this.FindResource("situation");
                imageButton.Content = item.Value.studentName;
                // Carries keyID so SetSituation can find this student's button.
                imageButton.RightContent = item.Value.keyID;
                ImageBrush answerBrush = new ImageBrush((ImageSource)FindResource("sitUnanswer"));
                // Searches for the student's row. A match sets Tag to the answer and stops the
                // loop, while each non-matching row before it sets Tag to "". With no rows at all,
                // Tag is never set.
                for (int j = 0; j < drc.Count; j++)
                {
                    if (item.Value.keyID == drc[j][0].ToString())
                    {
                        imageButton.Tag = drc[j][1].ToString();
                        if (String.IsNullOrEmpty(drc[j][1].ToString()))
                        {
                            answerBrush = new ImageBrush((ImageSource)FindResource("sitUnanswer"));
                            break;
                        }
                        // With an empty correct answer CompareAnswer returns false, so any
                        // non-empty answer shows sitWrong here.
                        if (CompareAnswer(GetRightAnswer(), drc[j][1].ToString()))
                        {
                            answerBrush = new ImageBrush((ImageSource)FindResource("sitRight"));
                        }
                        else
                        {
                            answerBrush = new ImageBrush((ImageSource)FindResource("sitWrong"));
                        }
                        break;
                    }
                    else
                    {
                        imageButton.Tag = "";
                        answerBrush = new ImageBrush((ImageSource)FindResource("sitUnanswer"));
                    }
                }
                // A known correct answer overrides the brush from the loop; a student with Tag ""
                // now shows sitWrong rather than sitUnanswer, since the lengths differ.
                if (GetRightAnswer() != "")
                {
                    if (CompareAnswer(GetRightAnswer(), (string)imageButton.Tag))
                    {
                        answerBrush = new ImageBrush((ImageSource)FindResource("sitRight"));
                    }
                    else
                    {
                        answerBrush = new ImageBrush((ImageSource)FindResource("sitWrong"));
                    }
                }
                imageButton.contentMargin = new Thickness(0, imageButton.Height * 0.1, 0, 0);
                imageButton.FontFamily = new FontFamily("微软雅黑");
                imageButton.FontSize = 16;
                imageButton.Foreground = new SolidColorBrush(Color.FromArgb(255, 23, 23, 23));
                imageButton.Margin = new Thickness(this.Width * 0.015, this.Height * 0.022, 0, 0);
                imageButton.Background = answerBrush;
                wplFolder.Children.Add(imageButton);
            }
            // Letters of every stored answer are tallied; rows "AB" and "B" give countA 1 and
            // countB 2.
            for (int i = 0; i < drc.Count; i++)
            {
                string sRight = drc[i][1].ToString();
                for(int j = 0; j < sRight.Length; j++)
                {
                    switch (sRight[j])
                    {
                        case 'A':
                            countA = countA + 1;
                            break;
                        case 'B':
                            countB = countB + 1;
                            break;
                        case 'C':
                            countC = countC + 1;
                            break;
                        case 'D':
                            countD = countD + 1;
                            break;
                        case 'E':
                            countE = countE + 1;
                            break;
                        case 'F':
                            countF = countF + 1;
                            break;
                    }
                }
            }
            StackedChart();
            // Colours bars as a bar click does, teal for correct letters and light grey for the
            // rest; with no correct answer the bar colours stay as they were.
            if (GetRightAnswer() != "")
            {
                foreach (DataPoint dp in dataSeries2.DataPoints)
                {
                    if (GetRightAnswer().Contains(dp.LegendText))
                        dp.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#22c3bc"));
                    else
                        dp.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e7e7e7"));
                }
            }
        }
        /// <summary>
        /// Runs a query on every call for curQuestionID and the course, returning correctanswer, or
        /// "" when there is no row.
        /// </summary>
        private string GetRightAnswer()
        {
            string str = string.Format("select correctanswer from t_olquestion where idcontent={0} and idcourse={1}", curQuestionID, VoteManger.GetInstance().votewindow.courseID);
            DataTable dt = ReadSqlData.GetDataTable(str);
            DataRowCollection drc = dt.Rows;
            if (drc.Count == 0) return "";
            return drc[0][0].ToString();
        }
        /// <summary>
        /// Order-insensitive match: equal length and every character of value found in answer, so
        /// "CA" against "AC" is true and "AB" against "A" is false. Repeated letters are not
        /// counted, so "AA" matches "AB". An empty answer always gives false.
        /// </summary>
        private bool CompareAnswer(string answer, string value)
        {
            if (answer.Count() == value.Count() && answer != "")
            {
                foreach (char cValue in value)
                {
                    if (!answer.Contains(cValue)) return false;
                }
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Only a double click acts: it hides fileContext, gives GirdAnswer and borderImg the full
        /// screen width, shows GridName and puts the flags back to their starting values.
        /// </summary>
        private void borderImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount==2){
                fileContext.Visibility = Visibility.Hidden;
                SelectSpl.Visibility = Visibility.Visible;
                GirdAnswer.Width = ScreenWidth;
                borderImg.Width = ScreenWidth - 40;
                GridName.Visibility = Visibility.Visible;
                IsTitleDetails = false;
                IsAnswerCircumstances = true;
            }
        }
    }
}
