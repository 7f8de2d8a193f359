namespace DrawViewService
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class Deviceinfo
    {
        /// <summary>
        /// mac
        /// </summary>
        private string Mac;
        /// <summary>
        /// mac
        /// </summary>
        public string mac { get => Mac; set => Mac = value; }
        /// <summary>
        /// state
        /// </summary>
        private int state;
        /// <summary>
        /// state
        /// </summary>
        public int State { get => state; set => state = value; }
        /// <summary>
        /// bootTime
        /// </summary>
        private string bootTime;
        /// <summary>
        /// bootTime
        /// </summary>
        public string BootTime { get => bootTime; set => bootTime = value; }
        /// <summary>
        /// shutdownTime
        /// </summary>
        private string shutdownTime;
        /// <summary>
        /// shutdownTime
        /// </summary>
        public string ShutdownTime { get => shutdownTime; set => shutdownTime = value; }
        /// <summary>
        /// versions
        /// </summary>
        private string versions;
        /// <summary>
        /// versions
        /// </summary>
        public string Versions { get => versions; set => versions = value; }
        /// <summary>
        /// deviceType
        /// </summary>
        private string deviceType;
        /// <summary>
        /// deviceType
        /// </summary>
        public string DeviceType { get => deviceType; set => deviceType = value; }
        /// <summary>
        /// schoolID
        /// </summary>
        private string schoolID;
        /// <summary>
        /// schoolID
        /// </summary>
        public string SchoolID { get => schoolID; set => schoolID = value; }
        /// <summary>
        /// 用户IP
        /// </summary>
        private string userIP;
        /// <summary>
        /// 用户IP
        /// </summary>
        public string UserIP { get => userIP; set => userIP = value; }
        /// <summary>
        /// 省份
        /// </summary>
        private string province;
        /// <summary>
        /// 省份
        /// </summary>
        public string Province { get => province; set => province = value; }
        /// <summary>
        /// 城市
        /// </summary>
        private string city;
        /// <summary>
        /// 城市
        /// </summary>
        public string City { get => city; set => city = value; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public Deviceinfo()
        {
            // Starts as empty text rather than null, so an unset shutdown time still serializes as
            // a string.
            shutdownTime = string.Empty;
        }
    }
    
}
