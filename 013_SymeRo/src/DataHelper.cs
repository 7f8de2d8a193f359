/*
 * Holds one device's usage record as a flat set of string properties: device and user identity,
 * region, a selected date range, preparation-day and teaching-day figures, numbered pen and tool
 * counters, and vote and sign-in totals. Each property is a plain getter and setter over its own
 * private field. No property depends on another, so callers can set them in any order. Fields
 * start as null until assigned, and nothing here parses or checks them, so callers that need
 * numbers or dates must convert the strings themselves.
 */
namespace SymeRo
{
    /// <summary>
    /// Derives from NotificationObject; the accessors below read and write their backing fields
    /// directly and call nothing from the base type.
    /// </summary>
    public class DataHelper : NotificationObject
    {

        /// <summary>
        /// Backing field for mac; it is null until assigned, and any string, including an empty
        /// one, is stored as given.
        /// </summary>
        private string _mac;
        /// <summary>
        /// 设备mac地址
        /// </summary>
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }



        /// <summary>
        /// The YYYY-MM-dd form in the summary is not enforced: the setter stores whatever string it
        /// receives, so a value such as "2020/1/5" is kept unchanged, and any consumer that parses
        /// dates must cope with that.
        /// </summary>
        private string _start;
        /// <summary>
        /// 开始日期YYYY-MM-dd
        /// </summary>
        public string start
        {
            get { return _start; }
            set { _start = value; }
        }
        /// <summary>
        /// endTime has no format rule and is not compared with start, so an end earlier than the
        /// start is stored without complaint.
        /// </summary>
        private string _endTime;
        /// <summary>
        ///  结束日期
        /// </summary>
        public string endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// UserID is kept as text, so leading zeros or non-numeric IDs survive unchanged.
        /// </summary>
        private string _UserID;
        /// <summary>
        /// 设备绑定的用户ID
        /// </summary>
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }


        /// <summary>
        /// UserIP is not validated as an address; it holds exactly what the caller supplies.
        /// </summary>
        private string _UserIP;
        /// <summary>
        /// 设备的用户IP
        /// </summary>
        public string UserIP
        {
            get { return _UserIP; }
            set { _UserIP = value; }
        }


        /// <summary>
        /// Province and City are independent fields; nothing checks that the city lies in the
        /// province.
        /// </summary>
        private string _Province;
        /// <summary>
        /// 省
        /// </summary>
        public string Province
        {
            get { return _Province; }
            set { _Province = value; }
        }



        private string _City;
        /// <summary>
        /// 市
        /// </summary>
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }


        /// <summary>
        /// Stored as text like the other date fields, with no link to start or endTime.
        /// </summary>
        private string _StartPrepareLessons;
        /// <summary>
        /// 备课日开始日期
        /// </summary>
        public string StartPrepareLessons
        {
            get { return _StartPrepareLessons; }
            set { _StartPrepareLessons = value; }
        }



        /// <summary>
        /// The duration is a string, and the code records no unit, so writers and readers must
        /// agree on one themselves.
        /// </summary>
        private string _PreparingTime;
        /// <summary>
        /// 备课日时长
        /// </summary>
        public string PreparingTime
        {
            get { return _PreparingTime; }
            set { _PreparingTime = value; }
        }

        private string _StartTeachingLessons;
        /// <summary>
        /// 上课日开始时间
        /// </summary>
        public string StartTeachingLessons
        {
            get { return _StartTeachingLessons; }
            set { _StartTeachingLessons = value; }
        }

        /// <summary>
        /// Like PreparingTime, this duration has no unit in code; a value such as "45" could mean
        /// minutes or anything else the caller chooses.
        /// </summary>
        private string _TeachingTime;
        /// <summary>
        /// 上课日时长
        /// </summary>
        public string TeachingTime
        {
            get { return _TeachingTime; }
            set { _TeachingTime = value; }
        }

        /// <summary>
        /// The student count is a string, so arithmetic needs a parse: int.Parse("30") gives 30,
        /// while a null or non-numeric value makes that parse throw.
        /// </summary>
        private string _StudentsNum;
        /// <summary>
        /// 上课日学生登录人数
        /// </summary>
        public string StudentsNum
        {
            get { return _StudentsNum; }
            set { _StudentsNum = value; }
        }


        /// <summary>
        /// This is the first of twelve pen counters, count_Pen1 through count_Pen12, all with the
        /// same summary. They differ only by number, and which pen each number stands for is not
        /// defined here.
        /// </summary>
        private string _count_Pen1;
        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen1
        {
            get { return _count_Pen1; }
            set { _count_Pen1 = value; }
        }


        private string _count_Pen2;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen2
        {
            get { return _count_Pen2; }
            set { _count_Pen2 = value; }
        }


        private string _count_Pen3;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen3
        {
            get { return _count_Pen3; }
            set { _count_Pen3 = value; }
        }


        private string _count_Pen4;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen4
        {
            get { return _count_Pen4; }
            set { _count_Pen4 = value; }
        }


        private string _count_Pen5;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen5
        {
            get { return _count_Pen5; }
            set { _count_Pen5 = value; }
        }


        private string _count_Pen6;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen6
        {
            get { return _count_Pen6; }
            set { _count_Pen6 = value; }
        }


        private string _count_Pen7;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen7
        {
            get { return _count_Pen7; }
            set { _count_Pen7 = value; }
        }


        private string _count_Pen8;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen8
        {
            get { return _count_Pen8; }
            set { _count_Pen8 = value; }
        }


        private string _count_Pen9;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen9
        {
            get { return _count_Pen9; }
            set { _count_Pen9 = value; }
        }


        private string _count_Pen10;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen10
        {
            get { return _count_Pen10; }
            set { _count_Pen10 = value; }
        }


        private string _count_Pen11;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen11
        {
            get { return _count_Pen11; }
            set { _count_Pen11 = value; }
        }


        private string _count_Pen12;

        /// <summary>
        /// 画笔类因子在选定时间段使用次数
        /// </summary>
        public string count_Pen12
        {
            get { return _count_Pen12; }
            set { _count_Pen12 = value; }
        }


        /// <summary>
        /// Eleven tool counters follow, count_Tool1 through count_Tool11, one fewer than the pen
        /// counters; like them, each holds its count as a string.
        /// </summary>
        private string _count_Tool1;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool1
        {
            get { return _count_Tool1; }
            set { _count_Tool1 = value; }
        }
        private string _count_Tool2;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool2
        {
            get { return _count_Tool2; }
            set { _count_Tool2 = value; }
        }
        private string _count_Tool3;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool3
        {
            get { return _count_Tool3; }
            set { _count_Tool3 = value; }
        }
        private string _count_Tool4;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool4
        {
            get { return _count_Tool4; }
            set { _count_Tool4 = value; }
        }
        private string _count_Tool5;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool5
        {
            get { return _count_Tool5; }
            set { _count_Tool5 = value; }
        }
        private string _count_Tool6;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool6
        {
            get { return _count_Tool6; }
            set { _count_Tool6 = value; }
        }
        private string _count_Tool7;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool7
        {
            get { return _count_Tool7; }
            set { _count_Tool7 = value; }
        }
        private string _count_Tool8;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool8
        {
            get { return _count_Tool8; }
            set { _count_Tool8 = value; }
        }
        private string _count_Tool9;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool9
        {
            get { return _count_Tool9; }
            set { _count_Tool9 = value; }
        }
        private string _count_Tool10;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool10
        {
            get { return _count_Tool10; }
            set { _count_Tool10 = value; }
        }
        private string _count_Tool11;

        /// <summary>
        /// 工具类因子在选定时间段使用次数
        /// </summary>
        public string count_Tool11
        {
            get { return _count_Tool11; }
            set { _count_Tool11 = value; }
        }


        /// <summary>
        /// The preparation-day and teaching-day totals are stored apart from the per-day fields
        /// above and are not computed from them. A caller that sets one must keep the other
        /// consistent if that matters.
        /// </summary>
        private string _Count_PrepareLessons;
        /// <summary>
        /// 备课日总数
        /// </summary>
        public string Count_PrepareLessons
        {
            get { return _Count_PrepareLessons; }
            set { _Count_PrepareLessons = value; }
        }

        /// <summary>
        /// As with Count_PrepareLessons, this total is supplied from outside rather than derived
        /// from StartTeachingLessons or TeachingTime.
        /// </summary>
        private string _Count_TeachingLessons;
        /// <summary>
        /// 上课日总数
        /// </summary>
        public string Count_TeachingLessons
        {
            get { return _Count_TeachingLessons; }
            set { _Count_TeachingLessons = value; }
        }

        /// <summary>
        /// Each vote and sign-in counter from here on is a separate string; none is derived from or
        /// checked against another.
        /// </summary>
        private string _Count_VoteMachine;
        /// <summary>
        /// 班级优化大师留堂投票数
        /// </summary>
        public string Count_VoteMachine
        {
            get { return _Count_VoteMachine; }
            set { _Count_VoteMachine = value; }
        }

        private string _count_VoteDM;
        /// <summary>
        /// 班级优化大师积分次数
        /// </summary>
        public string count_VoteDM
        {
            get { return _count_VoteDM; }
            set { _count_VoteDM = value; }
        }


        /// <summary>
        /// A sign-in count of "0" and an unset value of null are different states, and a consumer
        /// has to handle both.
        /// </summary>
        private string _count_VoteQD;
        /// <summary>
        /// 学生签到次数
        /// </summary>
        public string count_VoteQD
        {
            get { return _count_VoteQD; }
            set { _count_VoteQD = value; }
        }

        /// <summary>
        /// This is the last property; like the rest, reading it before it is set returns null.
        /// </summary>
        private string _count_VoteTP;
        /// <summary>
        /// 互动抢答次数
        /// </summary>
        public string count_VoteTP
        {
            get { return _count_VoteTP; }
            set { _count_VoteTP = value; }
        }
    }

}
