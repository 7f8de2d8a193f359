using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Lierda.WPFHelper
{
    /// <summary>
    /// Keeps the program's memory down while it runs: every few seconds it collects garbage and
    /// asks Windows to trim the process's working set, as DrawView.FlushMemory does once.
    /// </summary>
    public class LierdaCracker
    {
        private Timer timer;

        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        /// <summary>
        /// Starts the trimming, once every <paramref name="sleepSpan"/> seconds, on a background
        /// timer; a second call sets a new span.
        /// </summary>
        public void Cracker(int sleepSpan)
        {
            TimeSpan span = TimeSpan.FromSeconds(Math.Max(1, sleepSpan));
            if (timer == null)
                timer = new Timer(_ => Trim(), null, span, span);
            else
                timer.Change(span, span);
        }

        private static void Trim()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                using (Process process = Process.GetCurrentProcess())
                    SetProcessWorkingSetSize(process.Handle, -1, -1);
            }
        }
    }
}
