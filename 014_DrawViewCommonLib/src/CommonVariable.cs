using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace DrawView_CommonLib
{
    /// <summary>
    /// public variable 
    /// </summary>
    public class CommonVariable
    {
        /// <summary>
        /// flag
        /// </summary>
        public static bool s_RightPause = false;
        /// <summary>
        /// diaplay area width
        /// </summary>
        public static double s_areaWidth = 0;
        /// <summary>
        /// diaplay area height
        /// </summary>
        public static double s_areaHeight = 0;
        /// <summary>
        /// Screen actual size width
        /// </summary>
        public static int s_oriScreenWidth = 0;
        /// <summary>
        /// Screen actual size height
        /// </summary>
        public static int s_oriScreenHeight = 0;
        /// <summary>
        /// dpi x
        /// </summary>
        public static double s_dpiX = 0;
        /// <summary>
        /// dpi y
        /// </summary>
        public static double s_dpiY = 0;
        /// <summary>
        /// bound width
        /// </summary>
        public static double s_boundWidth = 0;
        /// <summary>
        /// bound height
        /// </summary>
        public static double s_boundHeight = 0;
        /// <summary>
        /// element min size
        /// </summary>
        public static double s_MinSize = 30;
        /// <summary>
        /// paste count
        /// </summary>
        public static double s_curPasteCount = 1;
        /// <summary>
        /// copy elements
        /// </summary>
        public static List<FrameworkElement> copyElements = new List<FrameworkElement>();
        /// <summary>
        /// IsHighVersion
        /// </summary>
        public static bool s_IsHighVersion = true;
        /// <summary>
        /// screen height is short.
        /// </summary>
        public static bool s_IsShortScreen = false;
        /// <summary>
        /// temp label
        /// </summary>
        public static Label lbltool = null;
        /// <summary>
        /// temp icon
        /// </summary>
        public static Rectangle icontool = null;
        /// <summary>
        /// temp label text
        /// </summary>
        public static string lbltext = string.Empty;
        /// <summary>
        /// temp icon source
        /// </summary>
        public static ImageSource iconsource = null;
        /// <summary>
        /// cpu id
        /// </summary>
        public static string s_CpuID = string.Empty;
        /// <summary>
        /// mac id
        /// </summary>
        public static string s_MacID = string.Empty;
        /// <summary>
        /// language id
        /// </summary>
        public static string s_languageId = "zh-CN";
        /// <summary>
        /// the file path of temp
        /// </summary>
        public static string S_TempFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim() + "\\DrawView\\.temp\\";
        /// <summary>
        /// my document file path 
        /// </summary>
        public static string S_MyDocumentFilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal).Trim() + "\\DrawView\\.temp\\";
        /// <summary>
        /// Gets the temporary file path.
        /// </summary>
        public static string s_TempFilePath 
        {
            // Creates the folder on first read, so callers can write files under it straight away;
            // reading the raw S_TempFilePath field does not create it.
            get 
            {
                // If the path exists as a file, or the folder cannot be made, CreateDirectory
                // throws and the getter fails.
                if(!Directory.Exists(S_TempFilePath))
                {
                    Directory.CreateDirectory(S_TempFilePath);
                }
                // The path ends with a backslash, so callers can append a file name directly.
                return S_TempFilePath; 
            }
        }
        /// <summary>
        /// engine count
        /// </summary>
        public static int s_EngineCount =0;
        /// <summary>
        /// isopendevice
        /// </summary>
        public static bool s_IsOpenDevice = false;
        /// <summary>
        /// isactivate
        /// </summary>
        public static bool s_IsActivate = false;
        /// <summary>
        /// preview flag
        /// </summary>
        public static bool s_PreviewFlag = false;
        /// <summary>
        /// High transmission speed dual board mode
        /// </summary>
        public static bool s_HLdoubleboard = false;
        /// <summary>
        /// Page number
        /// </summary>
        public static int S_PageTagFlag = 0;
        /// <summary>
        /// Registration information
        /// </summary>
        public static Register registerInfo = null;
        /// <summary>
        /// Page background music color
        /// </summary>
        public static string Page_Bgm_Color = "Green";
        /// <summary>
        /// Page number
        /// </summary>
        public static int saveindex = 0;
        /// <summary>
        /// Name of the printer that documents are printed to when they are imported as pages
        /// </summary>
        public static string PDFPrinterName = string.Empty;
        /// <summary>
        /// Key between the parts of a share request
        /// </summary>
        public static string gs_InterUrlSplit = string.Empty;
        /// <summary>
        /// Signed-in user name
        /// </summary>
        public static string gs_userName = string.Empty;
        /// <summary>
        /// Current lesson id
        /// </summary>
        public static string m_sLessonID = string.Empty;
        /// <summary>
        /// Separator between a courseware's temp folder and its file names
        /// </summary>
        public static string mstrFileSeperator = "\\";
        /// <summary>
        /// Device information (names the device picture)
        /// </summary>
        public static string s_DeviceInfo = string.Empty;
        /// <summary>
        /// Resource key of the tip shown when a media file can't be added (the one MediaManager shows)
        /// </summary>
        public static string s_TipKey = "str_ImportTime";
    }
}
