/*
 * Runs one classroom voting session on top of the SDK wrapper, as a lazily created singleton. The
 * constructor picks the 32- or 64-bit wrapper, checks the license and registers three native
 * callbacks. ConnectVote connects over USB, loads the class roster into stuDatas and sends it to
 * the station as a white list. The connect callback shows votewindow and requests a parameter
 * read, and the parameter callback stores the base ID that StartVote, StopVote and DisconnectVote
 * use. The key callback fills the sign-in window, stores vote answers or records the first quiz
 * responder, depending on which window controls are visible.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.DrawVote
{
     class VoteManger
    {
        /// <summary>
        /// Created by the first GetInstance call and never replaced.
        /// </summary>
        private static VoteManger instance;
        //创建互斥锁
        private static object _lock = new object();

        /// <summary>
        /// Holds either SunVoteDll or SunVoteDll64; every hardware call in this class goes through
        /// it.
        /// </summary>
        public SunVoteDll SunVote;
        /// <summary>
        /// Must be assigned by outside code before callbacks arrive, because the key and connect
        /// callbacks dereference it without a null check.
        /// </summary>
        public VoteWindow votewindow;

        /// <summary>
        /// Keyed by row position 0..n-1 from InitStuDatas, not by a student ID; the quiz branch
        /// scans every value for a matching keyID.
        /// </summary>
        public Dictionary<int, StudentInfo> stuDatas;

        /// <summary>
        /// When it is non-null and the pause button is hidden, a key press is handled as a quiz
        /// answer; its questionID stays null until the first matching responder is recorded.
        /// </summary>
        public CatchphraseSucceed catchphraseSucceed;

        /// <summary>
        /// These delegates are fields so they stay reachable for the singleton's lifetime. A
        /// delegate held only as a temporary could be garbage collected while the SDK still holds
        /// its pointer.
        /// </summary>
        SunVoteDll.KeyEventCallbackDelegate kecd;
        SunVoteDll.HDParamEventCallbackDelegate hdpecd;
        SunVoteDll.ConnectEventCallbackDelegate cecd;

        /// <summary>
        /// Stays 0 until the parameter callback stores a reported ID.
        /// </summary>
        private int IBaseID = 0;

        private VoteManger()
        {
            SunVote = null;
            stuDatas = null;
            catchphraseSucceed = null;

            if (SunVoteDll.Is64Exe())
            {
                SunVote= new SunVoteDll64();
            }
            else
                SunVote = new SunVoteDll();

            // Any result other than 0 shows a message and returns early. Construction still
            // completes, so GetInstance returns an instance with no callbacks registered and
            // m_StudentsNum left unset.
            if (SunVote.LicenseA(1, "YOUR_SUNVOTE_LICENSE_KEY").ToString() != "0")
            {
                System.Windows.MessageBox.Show("没有恩智智能互动录播授权");
                return;
            }

            cecd = ConnectEventCallBackFunction;
            hdpecd = HDParamEventCallbackFunction;
            kecd = KeyEventCallBackFunction;
          
            // Callbacks are registered before any connection is made, so the first connect event
            // already reaches ConnectEventCallBackFunction.
            SunVote.SetConnectEventCallBackA(cecd);
            SunVote.SetHDParamEventCallBackA(hdpecd);
            SunVote.SetKeyEventCallBackA(kecd);

            // Only the number of non-invalid course-info rows is used; it is stored as text in
            // m_StudentsNum, and the student_num values themselves are not read.
            string sql = string.Format("select student_num from [course-info] where [无效]=0");
            DataTable dt = ReadSqlData.GetDataTable(sql);
            DataRowCollection drwC = dt.Rows;
            DrawView.GetInstance().m_StudentsNum = drwC.Count.ToString();
        }

        /// <summary>
        /// The unlocked test skips the lock once the instance exists, and the second test inside
        /// the lock stops two threads that both saw null from building two instances.
        /// </summary>
        public static VoteManger GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new VoteManger();
                }
            }

            return instance;
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so a value fits inside a quoted SQL literal: it's becomes
            // it''s. A null value stays null, and string.Format writes it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// At most one path runs per key press: the sign-in window if it is visible, otherwise
        /// voting if the pause button is visible, otherwise quiz handling when catchphraseSucceed
        /// is set.
        /// </summary>
        private void KeyEventCallBackFunction(int iBaseID, int KeyID, string keySN, int iMode, float Time, string sInfo)
        {
            
            if(votewindow.signWin != null && votewindow.signWin.Visibility == Visibility.Visible)
            {
                // sInfo is read as comma-separated, with the name as the second field. A string
                // with no comma makes fields[1] throw.
                string[] fields = sInfo.Split(',');
                string name = fields[1];

                votewindow.signWin.SetStudentInfo(keySN, name);

                return;
            }
            
            

            // A serial that is not in the current class's active roster is ignored and nothing is
            // stored.
            if (votewindow.BtnPasue.Visibility == Visibility.Visible)//投票中
            {
                string sql = string.Format("select studentID from [student-info] where [无效]=0 and 学籍码 = '{0}' and [courseID]={1}", SqlText(keySN), DrawView.GetInstance().m_CurClassID);
                DataTable dt = ReadSqlData.GetDataTable(sql);

                if (dt.Rows.Count == 0)
                    return;

                // The studentID from the lookup goes into the isRight column, and the raw answer
                // text goes into keyInfo.
                sql = string.Format("insert into [student-result](questionID,studyCode,isRight,keyInfo,courseID,[无效]) values({0},'{1}',{2},'{3}','{4}',{5})", votewindow.questionID, SqlText(keySN),
                    dt.Rows[0][0].ToString(), SqlText(sInfo), votewindow.courseID, "0");
                ReadSqlData.ExecuteSQL(sql);
                // The result window reads each question's answers from t_student_<questionID>.
                ReadSqlData.ExecuteSQL(string.Format("insert into [t_student_{0}](keyid,useranswer) values(@p0,@p1)", votewindow.questionID), keySN, sInfo);

                // Answers are stored even when the situation window is not open.
                if (votewindow.situatWin != null)
                {
                    votewindow.situatWin.SetSituation(keySN, sInfo);
                }
                DrawView.GetInstance().count_VoteTP++;
            }
            else//抢答中
            {
                if (catchphraseSucceed != null)
                {
                    // The vote is stopped on every key press in this branch, before the responder
                    // is matched.
                    StopVote();
                    foreach (KeyValuePair<int, StudentInfo> kv in stuDatas)
                    {
                        if (kv.Value.keyID == keySN)
                        {
                            // Only the first matching press sets questionID, so later responders
                            // are neither stored nor counted. The value is a 14-digit local
                            // timestamp that also serves as the question key in the insert.
                            if (catchphraseSucceed.questionID == null)
                            {
                                catchphraseSucceed.questionID = DateTime.Now.ToString("yyyyMMddHHmmss");

                                catchphraseSucceed.SetNameAndHead(kv.Value.studentName, kv.Value.filePath);
                                // Placeholders are out of order on purpose to map the values: {4}
                                // questionID, {0} key serial, {1} student name (quoted text) into
                                // isRight, {3} the literal "ks" into keyInfo, {2} courseID.
                                string sql = string.Format("insert into [student-result](questionID,studyCode,isRight,keyInfo,courseID,[无效]) values({4},'{0}','{1}','{3}','{2}',0)", SqlText(keySN),
                                    SqlText(kv.Value.studentName), votewindow.courseID, "ks", catchphraseSucceed.questionID);
                                ReadSqlData.ExecuteSQL(sql);
                                DrawView.GetInstance().count_VoteQD++;
                            }
                        }
                    }
                    // Runs after the roster scan whether or not a student matched, closing the
                    // quiz window and showing the result window on the UI thread.
                    votewindow.Dispatcher.Invoke(new Action(() =>
                    {
                        votewindow.catchphraseWin.Close();
                        catchphraseSucceed.Show();
                    }));
                }
            }
        }

        private void HDParamEventCallbackFunction(int iBaseID, int iMode, string sInfo)
        {
            // iBaseID is recorded even when votewindow is null; the button text is only updated
            // through the window's dispatcher when a window exists.
            if (votewindow != null)
            {
                string str = "工作台编号：" + iBaseID;
                votewindow.btnStation.Dispatcher.Invoke(new Action(() =>
                {
                    votewindow.btnStation.Content = str;
                }));

            }
            IBaseID = iBaseID;
        }

        private void ConnectEventCallBackFunction(int iBaseID, int iMode, string sInfo)
        {
            // sInfo must parse as an integer, or int.Parse throws inside the callback. A status
            // other than 1 shows the failure message, but only while no base ID has been recorded.
            if (int.Parse(sInfo) != 1 && IBaseID == 0)
            {
                votewindow.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(Application.Current.FindResource("tishiFS1").ToString());
                }));
            }

            if (int.Parse(sInfo) == 1)
            {
                // Status 1 shows and activates votewindow, then requests a parameter read, all on
                // the UI thread in that order.
                votewindow.Dispatcher.Invoke(new Action(() =>
                {
                    votewindow.Show();
                    votewindow.Activate();
                    ReadHDPara();
                }));

            }



        }

        /// <summary>
        /// Reports failure only when the native call throws; the int it returns is not examined.
        /// </summary>
        private bool ConnectStation()
        {

            try
            {
                int ret = SunVote.ConnectA((int)SunVoteDll.ConnectType.conn_type_usb, "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }



        }

        /// <summary>
        /// 写入白名单
        /// </summary>
        private void ReadWhiteNameList()
        {
            string sql = string.Format("select 学籍码 from [student-info] where [无效]=0 and [courseID]={0}", DrawView.GetInstance().m_CurClassID);
            DataTable dt = ReadSqlData.GetDataTable(sql);
            DataRowCollection dataRC = dt.Rows;
            // Serials are sent in chunks of ten, each prefixed with its chunk index and '#'. With
            // 23 serials, num is 23 / 10 = 2, plus 1 for the remainder, giving 3 writes:
            // "0#s0;...;s9", "1#s10;...;s19" and "2#s20;s21;s22". An empty class writes nothing.
            int num = dataRC.Count / 10;
            if (dataRC.Count % 10 != 0)
            {
                num++;
            }

            for (int i = 0; i < num; i++)
            {
                string str = i.ToString() + "#";
                for (int j = 0; j < 10 && (10 * i + j) < dataRC.Count; j++)
                {
                    str += dt.Rows[10 * i + j][0].ToString() + ";";
                }
                // Each chunk holds at least one serial, so the last character is always the
                // trailing ';' and removing it leaves the prefix intact.
                str = str.Remove(str.Count() - 1, 1);
                // Station ID 0 is passed here, not IBaseID.
                SunVote.WriteHDParamA(0, (int)SunVoteDll.ParamType.BaseStation_WhiteList, str);


            }


        }

        /// <summary>
        /// 初始化stuData
        /// </summary>
        private void InitStuDatas()
        {
            // The dictionary is replaced on each call, so a reconnect reloads the roster.
            stuDatas = new Dictionary<int, StudentInfo>();
            string sql = string.Format("select studentName,学籍码,头像 from [student-info] where [无效]=0 and [courseID]={0}", DrawView.GetInstance().m_CurClassID);
            DataTable dt = ReadSqlData.GetDataTable(sql);
            DataRowCollection dataRC = dt.Rows;

            for (int i = 0; i < dataRC.Count; i++)
            {
                StudentInfo info = new StudentInfo();
                info.keyID = dataRC[i][1].ToString();
                info.studentName = dataRC[i][0].ToString();

                // The stored path is used as it is if that file exists; otherwise it is resolved
                // under the application base directory. If that file is also missing, the default
                // StudentIcon\flp.png is used.
                if (!System.IO.File.Exists(dataRC[i][2].ToString()))
                {
                    info.filePath = System.AppDomain.CurrentDomain.BaseDirectory + dataRC[i][2].ToString();
                }
                else
                    info.filePath = dataRC[i][2].ToString();


                if (!System.IO.File.Exists(info.filePath))
                {
                    info.filePath = System.AppDomain.CurrentDomain.BaseDirectory + @"StudentIcon\flp.png";
                }

                stuDatas[i] = info;
            }
        }

        /// <summary>
        /// 开始签到
        /// </summary>
        public void StartSignin()
        {

            // The old single-station API is used with the sign-in mode, VoteType_Signin.
            SunVote.VoteStartA((int)SunVoteDll.VoteType.VoteType_Signin, "0");

        }

        /// <summary>
        /// 结束签到
        /// </summary>
        public void StopSingin()
        {
            // Uses the station-less stop to match the VoteStartA call in StartSignin.
            SunVote.VoteStopA();
        }

        public void ReadHDPara()
        {
            // Reads with station ID 0, since IBaseID may still be unknown; the connect callback
            // calls this once the station reports status 1.
            SunVote.ReadHDParamA(0, (int)SunVoteDll.ParamType.BaseStation_Channel);
        }

        /// <summary>
        /// 开始投票
        /// </summary>
        /// <param name="iMode"></param>
        /// <param name="sSetting"></param>
        public void StartVote(int iMode, string sSetting)
        {
            // IBaseID is 0 if no parameter event has arrived yet.
            SunVote.VoteStart2A(IBaseID, iMode, sSetting);
        }

        /// <summary>
        /// 停止投票
        /// </summary>
        public void StopVote()
        {
            SunVote.VoteStop2A(IBaseID);
        }

        /// <summary>
        /// 连接投票器
        /// </summary>
        /// <returns></returns>
        public bool ConnectVote()
        {
            // The failure message uses the same resource key as the connect callback.
            if (!ConnectStation())
            {
                MessageBoxEx.TimeShow(Application.Current.FindResource("tishiFS1").ToString());
                return false;
            }

            // The roster must be loaded before quiz answers arrive, because the quiz branch
            // iterates stuDatas; the white list is sent only after a successful connect.
            InitStuDatas();
            ReadWhiteNameList();

            return true;
        }

        public void DisconnectVote()
        {
            SunVote.DisconnectA(IBaseID);
        }
    }

}
