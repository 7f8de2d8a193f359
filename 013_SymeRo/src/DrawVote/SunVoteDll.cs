/*
 * Exposes the native voting SDK to managed code through P/Invoke. Every native entry point except
 * VoteStart2 is declared private and is reached through a public virtual wrapper whose name ends
 * in A, so callers work through an instance and a subclass can override any wrapper. The enums
 * hold the integer codes passed as iMode for connection kinds, hardware parameters and vote types.
 * The delegate types describe the callbacks the native side invokes. A caller registers callbacks,
 * connects, reads or writes parameters, starts and stops votes, and finally disconnects.
 */
using System;
using System.Runtime.InteropServices;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// Holds no state: Is64Exe is static, and every wrapper forwards its arguments unchanged and
    /// returns the native result as it is.
    /// </summary>
    class SunVoteDll
    {

        /// <summary>
        /// All imports use Cdecl and give no CharSet, so string arguments are marshaled as ANSI
        /// strings. iMode takes a ConnectType code, and sParam is empty for the USB connection
        /// VoteManger makes.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int Connect(int iMode, string sParam);

        /// <summary>
        /// VoteManger passes the base ID it learned from the parameter callback, which is still 0
        /// if no such event has arrived.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int Disconnect(int baseId);



        /// <summary>
        /// iMode takes a ParamType code and sSetting the value as text, for example the
        /// index-prefixed white list chunks built in VoteManger.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int WriteHDParam(int BaseID, int iMode, string sSetting);



        /// <summary>
        /// Reads the parameter named by the ParamType code iMode from station BaseID; only an int
        /// status comes back, with no string output argument.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int ReadHDParam(int BaseID, int iMode);



        /// <summary>
        /// Starts a vote without a station ID; VoteManger uses this form only for sign-in and pairs
        /// it with VoteStop, not VoteStop2.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int VoteStart(int iMode, string sSetting);



        /// <summary>
        /// Unlike the other imports this one is public, so it can be called directly as well as
        /// through VoteStart2A.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        public static extern int VoteStart2(int iBaseID, int iMode, string sSetting);



        /// <summary>
        /// Takes no station argument and matches VoteStart, not VoteStart2.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int VoteStop();



        /// <summary>
        /// Station-specific stop that pairs with VoteStart2 for the same iBaseID.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int VoteStop2(int iBaseID);



        /// <summary>
        /// The flag is passed as an int, not a bool.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int SetLogOn(int isEnable);



        /// <summary>
        /// VoteManger calls this with Mode 1 and treats only a result of 0 as a valid license.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern int License(int Mode, string sInfo);

        /// <summary>
        /// The native side keeps the function pointer it receives, so the delegate passed in must
        /// stay referenced in managed code for as long as callbacks can arrive.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern void SetConnectEventCallBack(ConnectEventCallbackDelegate ConnectEventCallback);



        /// <summary>
        /// Same lifetime rule as the connect callback: the caller must keep the delegate alive.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern void SetHDParamEventCallBack(HDParamEventCallbackDelegate HDParamEventCallback);



        /// <summary>
        /// The vote callback has the same (base ID, mode, text) shape as the connect and parameter
        /// callbacks.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern void SetVoteEventCallBack(VoteEventCallbackDelegate VoteEventCallback);



        /// <summary>
        /// The key callback carries the key serial that VoteManger uses to find students.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern void SetKeyEventCallBack(KeyEventCallbackDelegate KeyEventCallback);



        /// <summary>
        /// Registers a callback that receives only a string.
        /// </summary>
        [DllImport("SunVoteSDK.dll", CallingConvention = CallingConvention.Cdecl)]

        private static extern void SetLogEventCallBack(LogEventCallbackDelegate VoteEventCallback);

        /// <summary>
        /// Connection mode codes passed as iMode to Connect; VoteManger uses conn_type_usb, value
        /// 1.
        /// </summary>
        public enum ConnectType

        {
            conn_type_usb = 1,  //有线  S2

            conn_type_tcpip = 2 //无线  G2， 预留该类型是为了让产品只留一个连接入口

        };

        /// <summary>

        ///参数类型

        /// </summary>

        public enum ParamType

        {
            /// <summary>
            /// ParamType codes are sent as iMode to ReadHDParam and WriteHDParam. The values run
            /// mostly in sequence from 0x01, with 0x31 skipped.
            /// </summary>
            BaseStation_RFPower = 0x01,

            /// <summary>
            /// 发射频段,0/1。0:2.4G，1:830M  只有2.4G可设置 0 单频 1 双频
            /// </summary>
            BaseStation_Channel = 0x02,

            /// <summary>
            /// 四频道无线（String ，结构为KCH_1,KCH_2,KCH_3,KCH_4）
            /// </summary>

            BaseStation_CommunicationChannels = 0x03,



            //EthernetParam参数

            BaseStation_IP = 0x04,

            BaseStation_MAC = 0x05,

            BaseStation_SubnetMask = 0x06,

            BaseStation_Gateway = 0x07,

            //BaseInfo

            BaseStation_Title = 0x08,

            BaseStation_ID = 0x09,

            BaseStation_SN = 0x0A,

            BaseStation_Version = 0x0B,

            BaseStation_PairCode = 0x0C,



            /// <summary>
            /// Has the same value as BaseStation_PairCode, so either name sends the same code.
            /// </summary>
            BaseStation_MatchCode = 0x0C,//(V1文档)

            //SoftwareDongle

            SoftwareDongle_VerifyPWD = 0x0D,

            SoftwareDongle_A_PWD = 0x0E,

            SoftwareDongle_A_Zone = 0x0F,

            SoftwareDongle_B_Zone = 0x10,

            //Keypad

            Keypad_Config = 0x11,

            Keypad_WorkingMode = 0x12,

            Keypad_IdentificationMode = 0x13,

            Keypad_ID = 0x14,

            Keypad_UserID = 0x15,

            Keypad_SN = 0x16,

            Keypad_Version = 0x17,

            Keypad_MatchCode = 0x18,  //(V2)

            //WiFi

            WiFi_SSID = 0x19,

            WiFi_WorkMode = 0x1A, //0-STA 1-AP

            WiFi_Password = 0x1B, //会话连接WEP加密，用于学生端连接 6位数字

            //Background

            Background_SignIn = 0x1C,

            //WiFi WhiteList

            Keypad_AuthorizeByID = 0x1D,  //按ID授权

            Keypad_AuthorizeBySN = 0x1E,  //按SN授权

            BaseStation_ChannelInterference = 0x1F,

            BaseStation_AutoChangeChannel = 0x20,

            //Model

            BaseStation_Model = 0x21,

            Keypad_Model = 0x22,

            Keypad_UserName = 0x23,

            //Keypad_Monitor

            Keypad_MonitorEnable = 0x24,

            Keypad_KeepPowerOn = 0x25,

            Keypad_SignalFrequence = 0x26,

            Keypad_SignalPower = 0x27,

            BaseStation_MatchPassword = 0x28,  //(V2)  设备匹配口令

            BaseStation_Time = 0x29,

            BaseStation_AttendanceRepeatFilter = 0x2A,

            SoftwareDongle_C_Zone = 0x2B, //野外定制

            SoftwareDongle_D_Zone = 0x2C, //野外定制
                                          //BaseInfo

            BaseStation_UID = 0x2D,//工作台语音交友ID

            BaseStation_OEM = 0x2E,

            Keypad_OEM = 0x2F,

            /// <summary>
            /// VoteManger writes the class white list through this code, in chunks of up to ten
            /// serials.
            /// </summary>
            BaseStation_WhiteList = 0x30,

            //FirmUpdate:

            Device_FirmUpdateMode = 0x32,

            Device_FirmSendProgress = 0x33,

            Device_firmUpdateError = 0x34,

            Device_FirmUpdateProgress = 0x35,

            //FirmUpdate:
            Keypad_FirmUpdateMode = 0x36,

            Keypad_FirmUpdateProgress = 0x37,

            Keypad_firmUpdateError = 0x38,

            //BaseInfo, ET应用相关
            Keypad_Shareholder = 0x39,


            Keypad_Shares = 0x3A,


            Keypad_SharesShow = 0x3B,

            Keypad_DataDownloadMode = 0x3C,

            Keypad_DataDownloadProgress = 0x3D,

            //遥控器（领显棒）按键是否作为答案：

            Keypad_HomewordEnable = 0x3E,

            ///<summary>
            ///设备未匹配的是否进行自动匹配<br/>
            ///值为：0-不需要自动匹配，1-await待匹配，2-不在白名单
            /// </summary>
            BaseStation_FreeMatchSnModeConfig = 0x3F,

            ///<summary>
            /// 白名单添加<br/>
            /// 成功则广播【1029】设置成功，格式ssss|string.A@11111111
            ///</summary>
            BaseStation_WhiteListAdd = 0x40,

            ///<summary>
            ///白名单删除<br/>
            ///成功则广播【1029】设置成功，格式ssss|string.A@11111111
            ///</summary>
            BaseStation_WhiteListRemove = 0x41,

            //KeyPad信息：

            KeyPad_PowerOff = 0xDE,

            /// <summary>
            /// From here to KeyPad_UserName, each KeyPad_ name repeats the value of a Keypad_
            /// member above; for example, KeyPad_ConnectionMode equals Keypad_WorkingMode at 0x12.
            /// Enum.ToString on such a value may return either name.
            /// </summary>
            KeyPad_Config = 0x11,

            KeyPad_ConnectionMode = 0x12,

            KeyPad_IdentificationMode = 0x13,

            KeyPad_ID = 0x14,

            KeyPad_UserID = 0x15,

            KeyPad_SN = 0x16,

            KeyPad_Version = 0x17,

            KeyPad_PairCode = 0x18,

            KeyPad_UserName = 0x23,


            /// <summary>
            /// param_End has no explicit value, so it takes the previous member plus one: 0x23 + 1
            /// = 0x24. That is the same value as Keypad_MonitorEnable and is not above every code,
            /// since KeyPad_PowerOff is 0xDE.
            /// </summary>
            param_End
        };



        /// <summary>

        /// 投票类型

        /// </summary>

        public enum VoteType

        {
            /// <summary>
            /// VoteType values are passed as iMode to VoteStart and VoteStart2. The numbering has
            /// gaps, with 3, 6 to 8 and 16 to 21 among the unused values.
            /// </summary>
            VoteType_Free = 0,    //自由答题

            VoteType_Signin = 1,  //签到

            VoteType_Vote = 2,    //Vote 投票

            VoteType_Number = 4,  //数字

            VoteType_TrueFalse = 5,    //判断

            VoteType_KeyPadTest = 9,   //自检

            VoteType_Choice = 10,      //单选（A, B, C, D, ...）

            VoteType_Sequence = 11,    //排序：ACBD, ... 从A..J为止，无重复

            VoteType_FillBlanks = 12,  //填空：1357942.58，可多空，空之间用点隔开。

            VoteType_Quiz = 13,        //抢答

            VoteType_Examination = 14, //考试

            VoteType_Homework = 15,    //家庭作业

            VoteType_Election = 22,    //开关类型，用遥控器的上下键选择。

            VoteType_KeyPadPair = 40,  //配对

            VoteType_continue = 100,    //多轮继续作答 

            VoteType_submitAndContinue = 101,//多轮作答提交还能继续提交

            VoteType_End = 102          //多轮作答结束。
        };



        /// <summary>

        /// 按键返回类型

        /// </summary>

        public enum KeypadResultType

        {
            /// <summary>
            /// KeypadResultType values run without gaps from 1 to 7.
            /// </summary>
            KeyResult_info = 1,          //按键数据

            KeyResult_status = 2,        //按键状态

            KeyResult_loginInfo = 3,     //按键登陆信息

            KeyResult_remoteControl = 4,  //遥控器按键

            KeyResult_match = 5,         //遥控器匹配

            KeyResult_attendance = 6    ,//遥控器考勤

            KeyResult_end = 7
        };



        
        /// <summary>

        /// 连接事件回调函数类型

        /// </summary>

        /// <param name="iBaseID"></param>

        /// <param name="iMode"></param>

        /// <param name="sInfo"></param>

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void ConnectEventCallbackDelegate(int iBaseID, int iMode, string sInfo);



        /// <summary>

        /// HDParam事件回调函数类型

        /// </summary>

        /// <param name="iBaseID"></param>

        /// <param name="iMode"></param>

        /// <param name="sInfo"></param>

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void HDParamEventCallbackDelegate(int iBaseID, int iMode, string sInfo);



        /// <summary>
        /// Cdecl here has to agree with how the native code calls the pointer; a mismatch
        /// unbalances the stack on every callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void VoteEventCallbackDelegate(int iBaseID, int iMode, string sInfo);



        /// <summary>

        /// 按键事件回调函数类型

        /// </summary>

        /// <param name="iBaseID"></param>

        /// <param name="KeyID"></param>

        /// <param name="keySN"></param>

        /// <param name="iMode"></param>

        /// <param name="Time"></param>

        /// <param name="sInfo"></param>

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void KeyEventCallbackDelegate(

               int iBaseID,

               int KeyID,

               string keySN,

               int iMode,

               float Time,

               string sInfo);



        /// <summary>

        /// 日志事件回调函数类型

        /// </summary>

        /// <param name="sInfo"></param>

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void LogEventCallbackDelegate(string sInfo);

        /// <summary>

        /// 支持使用32位和64位的Exe
        /// </summary>
        /// <returns></returns>

        public static bool Is64Exe()
        {
            // Reflects the bitness of the running process, not of the OS, so a 32-bit process on
            // 64-bit Windows gets false. VoteManger uses this to choose between SunVoteDll and
            // SunVoteDll64.
            return Environment.Is64BitProcess;
        }

        /// <summary>

        /// 连接

        /// </summary>

        /// <param name="iMode"></param>

        /// <param name="sParam"></param>

        /// <returns></returns>

        public virtual int ConnectA(int iMode, string sParam)

        {

            // Nothing is checked or translated in managed code; the native int is the only result.
            return Connect(iMode, sParam);

        }



        /// <summary>

        /// 断开连接

        /// </summary>

        /// <param name="baseId"></param>

        /// <returns></returns>

        public virtual int DisconnectA(int baseId)

        {

            // baseId 0 is forwarded like any other value; the wrapper does not check whether a
            // connection exists.
            return Disconnect(baseId);

        }



        /// <summary>

        /// 写基站参数

        /// </summary>

        /// <param name="BaseID"></param>

        /// <param name="iMode"></param>

        /// <param name="sSetting"></param>

        /// <returns></returns>

        public virtual int WriteHDParamA(int BaseID, int iMode, string sSetting)

        {

            // sSetting is marshaled as an ANSI string, and a null string becomes a null pointer.
            return WriteHDParam(BaseID, iMode, sSetting);

        }



        /// <summary>

        /// 读取基站参数

        /// </summary>

        /// <param name="BaseID"></param>

        /// <param name="iMode"></param>

        /// <returns></returns>

        public virtual int ReadHDParamA(int BaseID, int iMode)

        {

            return ReadHDParam(BaseID, iMode);

        }



        /// <summary>

        /// 投票开始

        /// </summary>

        /// <param name="iMode"></param>

        /// <param name="sSetting"></param>

        /// <returns></returns>

        public virtual int VoteStartA(int iMode, string sSetting)

        {

            // VoteManger.StartSignin reaches the native call through this virtual, so an override
            // changes how sign-in starts.
            return VoteStart(iMode, sSetting);

        }



        /// <summary>

        /// 投票开始2

        /// </summary>

        /// <param name="iBaseID"></param>

        /// <param name="iMode"></param>

        /// <param name="sSetting"></param>

        /// <returns></returns>

        public virtual int VoteStart2A(int iBaseID, int iMode, string sSetting)

        {

            // VoteManger.StartVote calls this with its stored base ID and forwards mode and
            // settings unchanged.
            return VoteStart2(iBaseID, iMode, sSetting);

        }



        /// <summary>

        /// 停止投票

        /// </summary>

        /// <returns></returns>

        public virtual int VoteStopA()

        {

            return VoteStop();

        }



        /// <summary>

        /// 停止投票2

        /// </summary>

        /// <param name="iBaseID"></param>

        /// <returns></returns>

        public virtual int VoteStop2A(int iBaseID)

        {

            // Must receive the same station ID that was given to VoteStart2A.
            return VoteStop2(iBaseID);

        }



        public virtual int SetLogOnA(int isEnable)



        {

            return SetLogOn(isEnable);

        }



        /// <summary>
        /// VoteManger compares the string form of this result with "0".
        /// </summary>
        public virtual int LicenseA(int Mode, string sInfo)

        {

            return License(Mode, sInfo);

        }



        /// <summary>

        /// 设置连接事件回调

        /// </summary>

        /// <param name="ConnectEventCallback"></param>

        /// <returns></returns>

        public virtual void SetConnectEventCallBackA(ConnectEventCallbackDelegate ConnectEventCallback)

        {

            // The native library only gets the delegate; the caller must keep its own reference,
            // as VoteManger does in its cecd, hdpecd and kecd fields.
            SetConnectEventCallBack(ConnectEventCallback);

        }



        /// <summary>

        /// 设置HDParam事件回调

        /// </summary>

        /// <param name="HDParamEventCallback"></param>

        /// <returns></returns>

        public virtual void SetHDParamEventCallBackA(HDParamEventCallbackDelegate HDParamEventCallback)

        {

            SetHDParamEventCallBack(HDParamEventCallback);

        }



        public virtual void SetVoteEventCallBackA(VoteEventCallbackDelegate VoteEventCallback)

        {

            SetVoteEventCallBack(VoteEventCallback);

        }



        /// <summary>

        /// 设置按键事件回调

        /// </summary>

        /// <param name="KeyEventCallback"></param>

        /// <returns></returns>

        public virtual void SetKeyEventCallBackA(KeyEventCallbackDelegate KeyEventCallback)

        {

            // The callback receives the base ID, key ID, key serial, mode, a float time and the
            // answer text. VoteManger matches students by keySN.
            SetKeyEventCallBack(KeyEventCallback);

        }



        public virtual void SetLogEventCallBackA(LogEventCallbackDelegate LogEventCallback)

        {

            SetLogEventCallBack(LogEventCallback);

        }



    }

}
