using System;
using System.Runtime.InteropServices;

namespace DrawView_CommonLib
{
    /// <summary>
    /// communication
    /// </summary>
    public class Communication
    {
        /// <summary>
        /// send window message
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        //寻找指定名称类窗口。
        /// <summary>
        /// find window by name  
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
    }
}
