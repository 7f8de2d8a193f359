/*
 * Starts the WPF application. OnStartup takes an optional first command-line argument as the start
 * path, attaches logging to exceptions from the dispatcher, the app domain and unobserved tasks,
 * loads configuration and registration data, and ends the process if DrawView.GetExistProcess
 * returns a process. It then reads Setting.xml from the temp path if that file exists, starts
 * DrawView, and may launch a separate executable on a new thread. Exit is forced through
 * Environment.Exit, and DoEvents lets queued dispatcher work run during long synchronous UI work.
 */
using Lierda.WPFHelper;
using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using SymeRo;
using SymeRo.CustomControl;
using System.Diagnostics;
using System.Windows.Threading;
using DrawView_CommonLib;

using static DrawView_CommonLib.CommonMethod;
using static DrawView_CommonLib.CommonVariable;

using System.IO;
namespace SymeRo
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        LierdaCracker cracker = new LierdaCracker();
        protected override void OnStartup(StartupEventArgs e)
        {
            // Only the first argument is used, and any further arguments are ignored.
            if (e.Args.Length != 0)
                DrawView.GetInstance().startPath = e.Args[0].ToString();
            Deactivated += App_Deactivated;
            //-------以下用于捕获全局异常-------
            App.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            App.Current.Exit += new ExitEventHandler(Current_Exit);
            //同步使UI线程和非UI线程抛出的异常一致
            AppDomain currentdomain = AppDomain.CurrentDomain;
            currentdomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            // Closing the main window ends the application even if other windows are still open.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            GetOSystem();
            cracker.Cracker(100);
            //读取本地配置文件信息
            DrawView.GetInstance().LoadConfig();
            CommonVariable.registerInfo = GetRegisterInfo();
            GetMacID();
            Process tmpProc = DrawView.GetExistProcess();
            // This check runs after the configuration and registration data have been read, but
            // before the settings load and DrawView.Start.
            if (tmpProc != null)
            {
                Environment.Exit(0);
            }

            string strFilePath = CommonVariable.S_TempFilePath +"Setting.xml";
            // When Setting.xml is missing, SetWindow.setting keeps its earlier value and
            // Page_Bgm_Color is not assigned here.
            if (File.Exists(strFilePath))
            {
                SetWindow.setting = new Setting();
                SetWindow.trueSetting = new Setting();
                XmlSerializer serializer = new XmlSerializer(SetWindow.setting.GetType());
                using (Stream sr = new FileStream(strFilePath, FileMode.Open))
                {
                    SetWindow.setting = (Setting)serializer.Deserialize(sr);
                    SetWindow.trueSetting = SetWindow.setting.ShallowCopy();
                    sr.Close();
                    sr.Dispose();
                    CommonVariable.Page_Bgm_Color = SetWindow.setting.Page_Bgm_Color;
                }
            }
            DrawView.GetInstance().Start();

            // The comparison is exact and case-sensitive, so a value such as "True" does not start
            // the launch.
            if (CommonMethod.GetConfigValue("AutoLaunchEnvironment") == "true")
            {
                ParameterizedThreadStart ParStart = new ParameterizedThreadStart(StartProcess);
                System.Threading.Thread StartThread = new System.Threading.Thread(ParStart);
                // The path is built from the application's base directory. A separate thread is
                // used so that OnStartup does not wait for the launch.
                StartThread.Start(AppDomain.CurrentDomain.BaseDirectory + @"DrawViewLab\ILQDemo.exe");
            }


        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Environment.Exit ends the process even while foreground threads, such as the launch
            // thread, are still running.
            Environment.Exit(0);
        }


        void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            DrawView_CommonLib.DrawViewLog.WriteLog(e.Exception, e.Exception.ToString());
            // Marking the exception as observed keeps the runtime's unobserved-task policy from
            // escalating it after it is logged.
            e.SetObserved();
        }
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DrawView_CommonLib.DrawViewLog.WriteLog(e.ExceptionObject, e.ExceptionObject.ToString());
        }

        /// <summary>
        /// Handled is not set here, so WPF's default handling of the exception goes on after it is
        /// logged.
        /// </summary>
        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            DrawView_CommonLib.DrawViewLog.WriteLog(e.Exception, e.Exception.Message);
        }

        void App_Deactivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// WPF进度条刷新，本框架同步执行，放在后台THREAD无效，放在UI上会堵塞
        /// </summary>
        public static void DoEvents()
        {
            // A nested frame is pushed, and a Background-priority callback clears Continue.
            // Because of that, PushFrame returns only after pending work with a higher priority,
            // such as input and rendering, has been processed.
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(arg =>
            {
                DispatcherFrame fr = arg as DispatcherFrame;
                fr.Continue = false;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
