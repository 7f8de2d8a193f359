/*
 * Receives the callbacks of the pen communication manager and turns them into log lines, renderer
 * calls and flag changes on the main window. The constructor creates the PenCommManager with this
 * object as its callback target and initialises it. Live and offline dots share the last-page
 * fields, so a page change is logged once whichever path delivers it. Both paths then set
 * DrawingBox.DrawType and pass the dot to MainWindow.Drawing. Offline download state lives in the
 * window's StartDownload, ContinueDownload and DrawOffType, which the end, count and remove
 * callbacks reset. Many callbacks are left empty.
 */
using System;
using TQLComm;


using System.IO.Compression;

using System.Timers;

using System.Threading;

using System.Windows;

namespace WpfNoteBook
{
    public class PenEvents : PenEvent
    {
        public PenCommManager Manager;
        /// <summary>
        /// These hold the last reported element code values. onGetOID4ElementCode compares against
        /// them so it logs only changes.
        /// </summary>
        int SA = 0;
        int SB = 0;
        int SC = 0;
        int SD = 0;
        int Sindex = 0;
        /// <summary>
        /// These hold the page identity of the previous dot and are shared by the live and offline
        /// dot handlers.
        /// </summary>
        int lastSectionId = 0;
        int lastOwnerId = 0;
        int lastNoteId = 0;
        int lastPageId = 0;

        MainWindow form = null;

        /// <summary>
        /// ConnectPen mirrors the connection state and is also set true by replies that can only
        /// come from a connected pen. DrawIngend is false while the one-second timer from
        /// StartRecvDataTimer1 is pending.
        /// </summary>
        public static bool ConnectPen = false;
        public static bool DrawIngend = true;
        public PenEvents(MainWindow form)
        {
            this.form = form;
            // The manager gets this object as its callback target before Init runs.
            Manager = new PenCommManager(this);
            Manager.Init();
        }
        public void StartRecvDataTimer1()
        {
            DrawIngend = false;
            // AutoReset false makes this a one-shot timer: timerCall runs once, after 1000 ms, on
            // a thread-pool thread and sets DrawIngend back to true. The timer is not kept in a
            // field.
            System.Timers.Timer aTimer = new System.Timers.Timer(1000);
            aTimer.Elapsed += new ElapsedEventHandler(timerCall);
            aTimer.AutoReset = false;
            aTimer.Enabled = true;
        }
        private void timerCall(object source, ElapsedEventArgs e)
        {
            DrawIngend = true;
        }

        public void OnGetOIDType(uint oType)
        {

        }
        public void OnSetOIDType(bool bSuccess)
        {

        }
        public void onConfirmReceiveOfflineData(bool bSuccess)
        {


        }
        public void onGetMCUFCode(string code)
        {


        }

        public void OnGetPenCodeType(uint codetype)
        {

        }

        public void onConnectionStatus(bool bConnected)
        {
            // On disconnect, the window's download flags are reset before the log line is queued.
            ConnectPen = bConnected;
            if (bConnected)
            {
                form.AddLog("智能笔已连接！");
            }
            else
            {
                form.DisConnect();
                form.AddLog("智能笔已断开连接！");
            }
        }
        public void onContinueOfflineData(bool bSuccess)
        {

        }
        public void onEndOfDownloadOfflineData(bool bEnd)
        {
            // A true value means the download finished, so StartDownload clears and DrawOffType
            // returns to -1. A false value sets StartDownload, so later offline dots are still
            // accepted.
            if (bEnd)
            {
                if (form.StartDownload)
                    form.StartDownload = false;
                form.DrawOffType = -1;
                form.AddLog("下载离线数据成功！");
            }
            else
            {
                if (!form.StartDownload)
                    form.StartDownload = true;
                form.AddLog("下载离线数据失败！");
            }
        }

        public void onGetAutoPowerOffTime(short Data)
        {

        }

        public void onGetAutoPowerOnMode(bool bSetOn)
        {

        }
        public void onGetBatteryPower(short Data)
        {

        }
        public void onGetBeepStatus(bool bSetOn)
        {

        }
        public void onGetCustomerID(uint ID1, uint ID2)
        {


        }
        public void onGetElementCode(uint OID, uint SID, int Size)
        {

        }
        public void onGetFWVersion(string strData)
        {

        }
        public void onGetMCUFWVersion(string strData)
        {

        }
        public void onGetMacAddress(string macAddress)
        {


        }
        public void onGetOID4ElementCode(int SA, int SB, int SC, int SD, int index)
        {
            // Repeated reports of the same five values are ignored. For example, the same code
            // reported twice logs once, and a different index logs again.
            if (this.SA == SA && this.SB == SB && this.SC == SC && this.SD == SD && this.Sindex == index)
                return;
            else
            {
                this.SA = SA;
                this.SB = SB;
                this.SC = SC;
                this.SD = SD;
                Sindex = index;
                form.AddLog("SA:" + SA + ",SB:" + SB + ",SC:" + SC + ",SD:" + SD + ",index:" + index);

            }
        }
        public void onGetOfflineDataNo(int Data)
        {
            // A reply here implies a connected pen. A value of zero while a download is running
            // ends the download and logs success, and nonzero values change nothing.
            ConnectPen = true;
            if (Data == 0)
            {
                if (form.StartDownload)
                {
                    form.StartDownload = false;
                    form.AddLog("下载离线数据成功！");
                }

            }
        }
        public void onGetPenColor(short Data)
        {
            // A value that matches none of the listed PenColor constants leaves the colour
            // unchanged. Only the live renderer timing is recoloured, not timoff.
            switch (Data)
            {
                case PenColor.Blue:
                    form.timing.SetPenColor(System.Drawing.Color.Blue);
                    break;
                case PenColor.Green:
                    form.timing.SetPenColor(System.Drawing.Color.Green);
                    break;
                case PenColor.Cyan:
                    form.timing.SetPenColor(System.Drawing.Color.Cyan);
                    break;
                case PenColor.Red:
                    form.timing.SetPenColor(System.Drawing.Color.Red);
                    break;
                case PenColor.Magenta:
                    form.timing.SetPenColor(System.Drawing.Color.Magenta);
                    break;
                case PenColor.Yellow:
                    form.timing.SetPenColor(System.Drawing.Color.Yellow);
                    break;
                case PenColor.Black:
                    form.timing.SetPenColor(System.Drawing.Color.Black);
                    break;
            }
            
            

        }
        public void onGetPenLocalName(string localName)
        {
            form.AddLog("当前笔名:" + localName + "!");
        }
        public void onGetPressureCalibrationData(uint LData, uint HData)
        {

        }
        /// <summary>
        /// The value d is treated as seconds after 1970-01-01 00:00, with no time-zone adjustment.
        /// For example, 86400 gives 1970-01-02 00:00:00.
        /// </summary>
        private DateTime ConvertLongToDateTime(long d)
        {
            DateTime time = System.Convert.ToDateTime("1970-1-1");
            long lTime = long.Parse(d.ToString());
            TimeSpan toNow = new TimeSpan(lTime);
            time = time.AddSeconds(d);
            return time;
        }
        public void onGetRTC(long Data)
        {
            DateTime dt = ConvertLongToDateTime(Data);
            form.AddLog("当前RTC:" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "!");
        }
        public void onGetSensitivityLevel(short Data)
        {
            // This reply also marks the pen as connected.
            ConnectPen = true;
            form.AddLog("当前压力敏感度:" + Data+"!");
        }
        public void onGetUsedMemory(short Data)
        {
            form.AddLog("当前使用内存为:" + Data + "!");
        }
        public void onHIDGetReady(bool bReady)
        {

            if (bReady)
            {
                form.AddLog("蓝牙适配器已连接！");
            }
            else
            {
                form.AddLog("蓝牙适配器已断开连接！");
            }

        }

        public void onPauseOfflineData(bool bSuccess)
        {

        }

        public void onReceiveDot(Dot dot, int count)
        {
            // The section/owner/note/page identity is logged only when it differs from the
            // previous dot's.
            if (lastSectionId != dot.sectionId || lastOwnerId != dot.ownerId || lastNoteId != dot.noteId || lastPageId != dot.pageId)
            {
                lastSectionId = dot.sectionId;
                lastOwnerId = dot.ownerId;
                lastNoteId = dot.noteId;
                lastPageId = dot.pageId;
                form.AddLog("Dot_S:" + lastSectionId + ", Dot_O:" + lastOwnerId + ", Dot_B:" + lastNoteId + ", Dot_P:" + lastPageId );
            }
                
            // DrawType 2 is left alone, so dots keep being collected without drawing. Otherwise
            // DrawType 1 routes the dot to the live renderer in MainWindow.Drawing.
            if (DrawingBox.DrawType != 2)
                DrawingBox.DrawType = 1;
            form.Drawing(dot);
            // The one-second timer is started only when none is pending. DrawIngend therefore
            // turns true again one second after the first dot of a burst, not after the last.
            if (DrawIngend)
            {
                StartRecvDataTimer1();
            }
        }
        public void onReceiveOfflineData(Dot dot, int count)
        {
            // Offline dots that arrive after the download was stopped or finished make the manager
            // stop the transfer and are then discarded.
            if (!form.StartDownload)
            {
                Manager.StopDownloadOfflineData();
                return;
            }
            if (lastSectionId != dot.sectionId || lastOwnerId != dot.ownerId || lastNoteId != dot.noteId || lastPageId != dot.pageId)
            {
                lastSectionId = dot.sectionId;
                lastOwnerId = dot.ownerId;
                lastNoteId = dot.noteId;
                lastPageId = dot.pageId;
                form.AddLog("Dot_S:" + lastSectionId + ", Dot_O:" + lastOwnerId + ", Dot_B:" + lastNoteId + ", Dot_P:" + lastPageId);
            }
            // Unless DrawType is 2, setting it to 3 makes MainWindow.Drawing send the dot to the
            // offline renderer timoff.
            if (DrawingBox.DrawType != 2)
                DrawingBox.DrawType = 3;
            form.Drawing(dot);
        }

        public void onReceiveOriginalDot(Dot dot, int count)
        {

        }
        public void onRemoveOfflineData(bool bRemoved)
        {
            // After removal, the download state returns to idle with the same values DisConnect
            // sets, and DrawOffType goes back to -1.
            if (bRemoved)
            {
                form.AddLog("删除离线数据成功！");
                form.StartDownload = false;
                form.ContinueDownload = true;
                form.DrawOffType = -1;
            }   
            else
                form.AddLog("删除离线数据失败！");
        }
        public void onSetAutoPowerOffTime(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置自动休眠时间成功！");
            else
                form.AddLog("设置自动休眠时间失败！");
        }

        public void onSetAutoPowerOnMode(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置笔的唤醒模式成功！");
            else
                form.AddLog("设置笔的唤醒模式失败！");
        }
        public void onSetBeepStatus(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置蜂鸣器成功！");
            else
                form.AddLog("设置蜂鸣器失败！");
        }
        public void onSetCustomerID(bool bsuccess)
        {

        }
        public void onSetElementCode(bool bSuccess)
        {

        }

        public void onSetPenColor(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置笔LED灯颜色成功！");
            else
                form.AddLog("设置笔LED灯颜色失败！");
        }
        public void onSetPenLocalName(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置笔名成功！");
            else
                form.AddLog("设置笔名失败！");
        }
        public void onSetSensitivityLevel(bool bsuccess)
        {
            if (bsuccess)
                form.AddLog("设置压力敏感度成功！");
            else
                form.AddLog("设置压力敏感度失败！");
        }
        public void onStartDownloadOfflineData(bool bStart)
        {

        }
        public void onStopDownloadOfflineData(bool bStart)
        {

        }
        public void onWriteRTC(bool bsuccess)
        {
            // After a successful write, the clock is read back. The answer arrives in onGetRTC,
            // which logs it.
            if (bsuccess)
            {
                form.AddLog("设置RTC成功！");
                Manager.GetRTC();
            }
            else
                form.AddLog("设置RTC失败！");
        }
        //下载离线数据进度
        public void DownloadOfflineDataRate(float Rate)
        {
            
        }

    }
}
