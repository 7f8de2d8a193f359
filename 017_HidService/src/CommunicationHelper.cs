/*
 * Declares platform-invoke bindings to user32 functions and keeps no state, so each call goes
 * straight to the operating system. The IntPtr handles that FindWindowEx and GetForegroundWindow
 * return are what IsWindowVisible, SendMessage, SetForegroundWindow, SetWindowLong and ShowWindow
 * take.
 */
using System;
using System.Runtime.InteropServices;

namespace HidService
{
    /// <summary>
    /// user32 calls the service uses to find, show and message other programs' windows.
    /// </summary>
    public static class CommunicationHelper
    {
        /// <summary>
        /// CharSet.Auto binds the Unicode entry points on current Windows; a null class or title
        /// matches any window.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Synthesizes one key event, so a full keystroke takes two calls: a press and then a
        /// release, chosen by dwFlags.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
    }
}
