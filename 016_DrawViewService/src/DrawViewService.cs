/*
 * A Windows service that reports this machine's start and stop to the device-info API. The
 * constructor collects the MAC address, OS name, a start time and the public IP with province and
 * city once, then starts a ten-minute timer. Each timer tick reruns OnStart and sends another
 * state-1 report as a heartbeat. OnStop and OnShutdown send state-0 reports. Every report is built
 * by BuildInfo from the cached fields, serialized with Json.NET and posted through
 * CommonHttpWebRequest.InvokWetPost. Failures are appended to RunlogUpserver.txt in the temp
 * directory, which m_TempFilePath creates on first use.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.ServiceProcess;
using System.Text;
using System.IO;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DrawViewService
{
    public class DrawViewService : ServiceBase
    {
        /// <summary>
        /// DeviceMac
        /// </summary>
        private string m_mac;
        /// <summary>
        /// DeviceBootTime
        /// </summary>
        private string m_boottime;
        /// <summary>
        /// 操作系统版本
        /// </summary>
        private string m_versions;
        /// <summary>
        /// 获取临时文件目录
        /// </summary>
        public string m_TempFilePath
        {
            // Creates the directory when it is missing and returns the path in every case. A
            // failed creation is swallowed, so the StreamWriter that uses the path is what throws
            // afterwards.
            get
            {
                try
                {
                    if (!Directory.Exists(this.m_tempFilePath))
                    {
                        Directory.CreateDirectory(this.m_tempFilePath);
                        return this.m_tempFilePath;
                    }

                }
                catch (Exception)
                {
                    return this.m_tempFilePath;
                }
                return this.m_tempFilePath;
            }
        }
        /// <summary>
        /// Set to D:\temp in the constructor. Every log line in this class is appended to
        /// RunlogUpserver.txt inside it.
        /// </summary>
        private string m_tempFilePath;
        private string m_IP;//外网IP
        /// <summary>
        /// Province and city start as "*" and keep that value if GetIP fails before assigning them.
        /// </summary>
        private string m_Province;//省份
        private string m_City;//城市
        /// <summary>
        /// Set true once a state-1 report succeeds. Nothing in this class resets it.
        /// </summary>
        private bool m_IsSend;

        public DrawViewService()
        {
            m_mac = string.Empty;
            m_boottime = string.Empty;
            m_versions = string.Empty;
            m_tempFilePath = "D:\\temp";
            m_IP = string.Empty;
            m_Province = "*";
            m_City = "*";

            this.m_IsSend = false;
            InitializeComponent();
            // Any exception here is swallowed. Because GetOSystem runs before GetIP and the timer
            // setup, an exception from it leaves the IP fields at their defaults and no timer is
            // created.
            try
            {
                m_mac = GetMacByNetworkInterface();
                m_versions = GetOSystem();
                // This records the time the service object was constructed, in the current
                // culture's format, not the OS boot time.
                m_boottime = DateTime.Now.ToString();

                // Blocks the constructor on a network download. On failure the fields keep their
                // defaults.
                GetIP();

                if (timer == null)
                {
                    timer = new System.Timers.Timer();
                    timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);//到达时间的时候执行事件；   
                    timer.Interval = 10 * 60000;//设置计时间隔为10分钟；   
                    timer.AutoReset = true;//设置是执行一次（false）还是一直执行(true)；  
                    // The timer starts ticking in the constructor, before OnStart runs. Its
                    // Elapsed handler runs on a thread-pool thread.
                    timer.Enabled = true;//开始执行定时器

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 系统启动
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            try
            {
                // State 1 marks a start. Json.NET writes the Deviceinfo properties under their
                // declared names, so the MAC goes out as "mac" and the rest in Pascal case.
                string message = JsonConvert.SerializeObject(BuildInfo(1));
                CommonHttpWebRequest.JsonData res = new CommonHttpWebRequest.JsonData();

                res = CommonHttpWebRequest.InvokWetPost(CommonHttpWebRequest.EnumApiMethod.AddDeviceinfo,
                            CommonHttpWebRequest.EnumApiType.DatDeviceinfo, message);

                // A null result means InvokWetPost failed before sending, for example because the
                // API address was unusable. Two lines are logged.
                if (res == null)
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + "上传启动日志未返回参数");
                        sw.WriteLine("服务器连接异常");
                    }
                }
                else
                {
                    // IsSucceed false covers transport errors, HTTP error statuses and replies
                    // that could not be parsed. The message from InvokWetPost is logged as-is.
                    if (res.IsSucceed == false)
                    {
                        using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                        {
                            sw.WriteLine(System.DateTime.Now.ToString("d") + "上传启动日志发送出现异常错误");
                            sw.WriteLine(res.Message);
                        }
                    }
                    else
                    {
                        m_IsSend = true;//服务启动成功

                    }
                }



            }
            catch (Exception ex)
            {
                // The log write has its own catch so that a failing write, such as an unreachable
                // temp directory, cannot escape OnStart. An exception escaping OnStart would make
                // the service fail to start.
                try
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + ex.Message);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 系统关闭
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // State 0 marks a stop. The result is only logged on failure, and m_IsSend is not
                // touched.
                string message = JsonConvert.SerializeObject(BuildInfo(0));
                CommonHttpWebRequest.JsonData res = new CommonHttpWebRequest.JsonData();

                res = CommonHttpWebRequest.InvokWetPost(CommonHttpWebRequest.EnumApiMethod.AddDeviceinfo,
                           CommonHttpWebRequest.EnumApiType.DatDeviceinfo, message);

                if (res == null)
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + "上传关闭日志未返回参数");
                        sw.WriteLine("服务器连接异常");
                    }
                }
                else
                {
                    if (res.IsSucceed == false)
                    {
                        using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                        {
                            sw.WriteLine(System.DateTime.Now.ToString("d") + "上传关闭日志发送出现异常错误");
                            sw.WriteLine(res.Message);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + ex.Message);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 系统关机
        /// </summary>
        protected override void OnShutdown()
        {
            // The service controller calls this at OS shutdown only because InitializeComponent
            // sets CanShutdown. It sends the same state-0 report as OnStop, and both log under the
            // same close-log wording.
            try
            {
                string message = JsonConvert.SerializeObject(BuildInfo(0));
                CommonHttpWebRequest.JsonData res = new CommonHttpWebRequest.JsonData();

                res = CommonHttpWebRequest.InvokWetPost(CommonHttpWebRequest.EnumApiMethod.AddDeviceinfo,
                           CommonHttpWebRequest.EnumApiType.DatDeviceinfo, message);

                if (res == null)
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + "上传关闭日志未返回参数");
                        sw.WriteLine("服务器连接异常");
                    }
                }
                else
                {
                    if (res.IsSucceed == false)
                    {
                        using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                        {
                            sw.WriteLine(System.DateTime.Now.ToString("d") + "上传关闭日志发送出现异常错误");
                            sw.WriteLine(res.Message);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                    {
                        sw.WriteLine(System.DateTime.Now.ToString("d") + ex.Message);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// build Json参数
        /// </summary>
        /// <param name="state">1:启动 0：关闭</param>
        /// <returns></returns>
        public Deviceinfo BuildInfo(int state)
        {

            // Builds a snapshot from the fields cached in the constructor. Only State and
            // ShutdownTime vary between calls.
            Deviceinfo info = new Deviceinfo();

            info.mac = m_mac;
            info.State = state;
            info.BootTime = m_boottime;
            // Set to the current time on every report, including state-1 starts and heartbeats.
            info.ShutdownTime = System.DateTime.Now.ToString(); ;
            info.Versions = m_versions;
            // DeviceType and SchoolID are fixed literals rather than values read from the machine.
            info.DeviceType = "ZALTERIA";
            info.SchoolID = "ZALTERIA";
            info.UserIP = m_IP;
            info.Province = m_Province;
            info.City = m_City;
            return info;
        }

        /// <summary>
        /// 获取MAC
        /// </summary>
        /// <returns></returns>
        public string GetMacByNetworkInterface()
        {
            try
            {
                // Returns the address of the first interface in the enumeration as
                // hyphen-separated hex pairs; for example, bytes 00 1A 2B become "00-1A-2B". An
                // interface with no physical address gives an empty string.
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in interfaces)
                {
                    return BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                }
            }
            catch (Exception)
            {

            }

            // Returned when no interfaces exist or the enumeration throws, so the report then
            // carries this text instead of a MAC.
            return "获取网卡物理地址失败！";
        }
        /// <summary>
        /// 获取系统信息
        /// </summary>
        /// <returns></returns>
        public string GetOSystem()
        {

            Microsoft.VisualBasic.Devices.ComputerInfo pcInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
            // Takes the second and third space-separated words of the OS name; for example,
            // "Microsoft Windows 10 Pro" becomes "Windows/10". A name with fewer than three words
            // throws IndexOutOfRangeException, which is not caught here and reaches the
            // constructor's catch.
            string [] arrInfo= pcInfo.OSFullName.Split(' ');

            return string.Format("{0}/{1}", arrInfo[1], arrInfo[2]);
        }
        /// <summary>
        /// 获取网络IP
        /// </summary>
        public void GetIP()
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    try
                    {
                        wc.Credentials = CredentialCache.DefaultCredentials;

                        // Downloads the public IP lookup page synchronously, using the service
                        // account's default credentials.
                        var data = wc.DownloadData("http://whois.pconline.com.cn/jsfunc.jsp");
                        var str = Encoding.UTF8.GetString(data);

                        // Only the text from the first '{' through the first '}' is parsed as
                        // JSON, so the object must be flat. If either brace is missing, IndexOf
                        // returns -1, Substring throws, and the catch below logs the error.
                        var leftb = str.IndexOf('{'); var rightb = str.IndexOf('}');
                        str = str.Substring(leftb, rightb - leftb + 1);
                        JObject ipInfo = JObject.Parse(str);

                        // The "pro" value is split on the province character; for "A省B市" this
                        // gives ["A", "B市"]. The city is then read from the text after the
                        // province character, not from a separate field.
                        string[] arr = ipInfo["pro"].ToString().Split('省');

                        m_IP = ipInfo["ip"].ToString() ?? "";

                        // One part means there was no province character. Text like "X市" is
                        // treated as a municipality, so province and city are both "X市". Other
                        // text becomes the province, and the city is left empty.
                        if (arr.Length == 1)
                        {
                            //判断是直辖市
                            if (arr[0].IndexOf('市') > 0)
                            {
                                arr = ipInfo["pro"].ToString().Split('市');
                                m_Province = arr[0] + "市";
                                m_City = m_Province;
                            }
                            else
                            {
                                m_Province = arr[0];
                                m_City = "";
                            }
                        }
                        else
                        {
                            // Continuing "A省B市": the province becomes "A省", "B市" splits into ["B",
                            // ""], and the city becomes "B市". If there is no city character after
                            // the province, m_City keeps its previous value.
                            m_Province = arr[0] + "省";
                            string[] arrCity = arr[1].Split('市');
                            if (arrCity.Length > 1)
                                m_City = arrCity[0] + "市";
                        }

                        wc.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // This log write is inside the outer try, so a failure here is swallowed
                        // as well.
                        using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
                        {
                            sw.WriteLine("获取省市出现异常错误:" + System.DateTime.Now.ToString("d") + ex.Message);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 10分钟timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Calling OnStart with null args reposts a state-1 report each tick and logs failures
            // the same way as a real start.
            OnStart(null);

            // This write is outside any try, unlike the writes in the other handlers.
            using (StreamWriter sw = new StreamWriter(this.m_TempFilePath + @"\RunlogUpserver.txt", true))
            {
                sw.WriteLine("心跳包运行:" + System.DateTime.Now.ToString("d"));
            }
        }

        #region
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        System.Timers.Timer timer;  // 用来处理10分钟一次的timer
        int b;

        /// <summary>
        /// Disposes only the designer container before the base service cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName must match the name set in ProjectInstaller. CanShutdown is what makes
        /// OnShutdown get called.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "DrawViewService";
            this.CanShutdown = true;
        }
        #endregion
    }
}
