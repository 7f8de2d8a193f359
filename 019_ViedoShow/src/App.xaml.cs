/*
 * Runs the application as a single instance. If another process with the same name is running,
 * that process's main window is maximized and this process exits. Otherwise the optional first
 * command-line argument goes to ViedoShowStart as the language id, and exception handlers are
 * installed. Dispatcher exceptions are shown in a message box and swallowed, and unobserved task
 * exceptions are marked observed. DoEvents lets callers flush pending UI work before continuing.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace ViedoShow
{
    public partial class App : Application
    {
        public const int SW_SHOWMAXIMIZED = 3;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        protected override void OnStartup(StartupEventArgs e)
        {
            string languageId = string.Empty;
            // With no arguments the id stays empty, so SetCurLanguage falls back to the
            // curLanguageID app setting.
            if (e.Args.Length != 0)
                languageId = e.Args[0];

            System.Diagnostics.Process existProcess = GetExistProcess();
            if (existProcess != null)
            {
                ShowWindow(existProcess.MainWindowHandle, SW_SHOWMAXIMIZED);
                // Exiting here means the rest of OnStartup never runs for a second launch, so only
                // the first instance builds a window.
                Environment.Exit(0);
            }

            ViedoShowStart.GetInstance().Start(languageId);

            this.Deactivated += new EventHandler(App_Deactivated);
            Application.Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            // The main window is created and shown inside Start above, so the application shuts
            // down once that window closes.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            e.SetObserved();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }

        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
            // Marking the exception handled keeps the dispatcher loop, and so the application,
            // running after the message is shown.
            e.Handled = true;
        }

        private void App_Deactivated(object sender, EventArgs e)
        {
        }

        #region
        /// <summary>
        /// 启动wpf防止界面卡死
        /// </summary>
        public static void DoEvents()
        {
            // The frame runs a nested message loop. The Background-priority callback runs only
            // after higher-priority queued work such as input and rendering, then sets Continue to
            // false so PushFrame returns.
            DispatcherFrame frame = new DispatcherFrame(true);
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate (object arg)
            {
                var f = arg as DispatcherFrame;
                f.Continue = false;
            }), frame);

            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
        #endregion

        /// <summary>  
        /// 获取已启动的另一个实例进程  
        /// </summary>  
        /// <returns>已启动的实例，没有则返回null</returns>  
        private static System.Diagnostics.Process GetExistProcess()
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();   //获取当前进程  
            // Only the part of the process name before the first dot is matched, so a process
            // named "A.B" searches for "A". The first match with a different Id is returned.
            var processes = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName.Split('.').First());//获取已启动的进程  
            foreach (var item in processes)
            {
                if (item.Id != currentProcess.Id)//不是自己，则返回  
                {
                    return item;
                }
            }
            return null;
        }
    }
}
