/*
 * Keeps screen-wide values in static fields: the DPI scale, the screen size in device-independent
 * units, a video name and a rotation angle that other code reads. GetScreenSize fills the DPI
 * fields through GetScreenDpi and then fills the bound size, so the bounds stay zero until it has
 * run. FindVisualParent is a separate helper that searches upward through the WPF visual tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using System.Windows.Interop;

namespace ViedoShow
{
    public class CommonMethod
    {
        private CommonMethod() { }

        static CommonMethod instance = null;
        static object _lock = new object();
        /// <summary>
        /// Creates the single instance on first use; the second null check inside the lock stops
        /// two threads that both passed the first check from each creating one.
        /// </summary>
        public static CommonMethod GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new CommonMethod();
                    }
                }
            }
            return instance;
        }
        /// <summary>
        /// 记录屏幕的dpiX
        /// </summary>
        public static double s_dpiX = 0;
        /// <summary>
        /// 记录屏幕的dpiY
        /// </summary>
        public static double s_dpiY = 0;

        /// <summary>
        /// 视频名称
        /// </summary>
        public static string s_VideoName = string.Empty;

        /// <summary>
        /// 摆托
        /// </summary>
        public static double s_angle = 0;

        /// <summary>
        /// 操作区域宽
        /// </summary>
        public static double s_boundWidth = 0;

        /// <summary>
        /// 操作区域高
        /// </summary>
        public static double s_boundHeight = 0;

        /// <summary>  
        /// 获取当前屏幕的dpi    
        /// </summary>  
        public static void GetScreenDpi(ref double dpiX, ref double dpiY)
        {
            // A Graphics for the zero window handle reads the desktop's DPI, and dividing by 96
            // turns it into a scale factor, so 144 DPI gives 1.5.
            using (System.Drawing.Graphics gp = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = gp.DpiX / 96;
                dpiY = gp.DpiY / 96;
                s_dpiX = dpiX;
                s_dpiY = dpiY;
            }
        }

        public static void GetScreenSize()
        {
            //工作区域
            System.Windows.Forms.Screen[] screen = System.Windows.Forms.Screen.AllScreens;
            double dpiX = 0;
            double dpiY = 0;
            // The pixel bounds of the first entry in AllScreens are divided by the scale, so a
            // 1920x1080 screen at scale 1.5 gives 1280x720 units.
            CommonMethod.GetScreenDpi(ref dpiX, ref dpiY);
            //获取DPI
            s_boundWidth = screen[0].Bounds.Width / dpiX;
            s_boundHeight = screen[0].Bounds.Height / dpiY;
        }

        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }
                // The start element itself is tested first; the as-cast gives null for a parent
                // that is not a UIElement, which ends the walk the same way as reaching the root.
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }
    }
}
