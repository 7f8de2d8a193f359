using System;

namespace HidService
{
    /// <summary>
    /// Shared with SymeRo: where SymeRo's SetWindow saves its Setting (CommonVariable.S_TempFilePath
    /// + "Setting.xml"), the settings last read from there on message 6074, and the codes that
    /// SymeRo's teaching window (FullScreenWin.WndProc, then ShortCutCommand.ExcuteShortCut) acts on.
    /// </summary>
    public static class DoubleBoardHelpher
    {
        public static string setting_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim() + "\\DrawView\\.temp\\Setting.xml";

        public static Setting setting;

        public enum EnumMSGType
        {
            // SymeRo's HidComm.MsgShortCutId; wParam 1026 (HidComm.MyWM_But) carries a code below.
            MsgShortCutId = 17185,
        }

        /// <summary>
        /// Codes 1xx are FullScreenWin's own; 40xx are ShortCutCommand's defaults in ShortCut.json.
        /// None and the 4046-4051 keys match nothing there, so SymeRo ignores them unless
        /// ShortCut.json maps them.
        /// </summary>
        public enum EnumOperate
        {
            None = 0,
            SHORTCUT_BLUEPENRACK = 121,
            SHORTCUT_REDPENRACK = 122,
            SHORTCUT_BLACKPEN = 123,
            SHORTCUT_YELLOW = 125,
            SHORTCUT_UNDO = 150,
            SHORTCUT_REDO = 151,
            SHORTCUT_SELECT_2 = 152,
            SHORTCUT_ALLCLEAR = 153,
            SHORTCUT_BLUEPEN = 154,
            SHORTCUT_WHITEPENRACK = 155,
            SHORTCUT_RED = 157,
            SHORTCUT_SMARTPEN = 159,
            SHORTCUT_SELFDEFINE = 160,
            SHORTCUT_VIDEOPLATEFORM = 161,
            SHORTCUT_RECORD = 162,
            SHORTCUT_BOARDINBOARD = 164,
            SHORTCUT_MINIMUN = 165,
            SHORTCUT_TOOLKIT = 166,
            SHORTCUT_CALIBRATION = 4023,
            SHORTCUT_RESOURCE_2 = 4025,
            SHORTCUT_ROAM_2 = 4026,
            SHORTCUT_ROAM_GESTURE = 4026,
            SHORTCUT_ROAMRETUREN_2 = 4027,
            SHORTCUT_ZOOMOUT = 4028,
            SHORTCUT_ZOOMOUT_2 = 4028,
            SHORTCUT_ZOOMIN = 4029,
            SHORTCUT_ZOOMIN_2 = 4029,
            SHORTCUT_NEXT = 4030,
            SHORTCUT_NEXTPAGE = 4030,
            SHORTCUT_PREVIROUS = 4031,
            SHORTCUT_FRONTPAGE = 4031,
            SHORTCUT_GREENBOARD_2 = 4032,
            SHORTCUT_BLACKBOARD_2 = 4033,
            SHORTCUT_NEWWHITEBOARD = 4034,
            SHORTCUT_DESKTOP = 4035,
            SHORTCUT_ERASE = 4036,
            SHORTCUT_PENCIL = 4037,
            SHORTCUT_SOFTPEN_2 = 4038,
            SHORTCUT_BRUSH = 4039,
            SHORTCUT_FLUOR = 4040,
            SHORTCUT_BLACKPEN_2 = 4041,
            SHORTCUT_BLUEPEN_2 = 4042,
            SHORTCUT_NARROWPEN = 4043,
            SHORTCUT_WILDEPEN = 4044,
            SHORTCUT_TEXTINPUT = 4045,
            SHORTCUT_OPENSOFTWARE = 4046,
            SHORTCUT_CUSTOMKEY1 = 4047,
            SHORTCUT_CUSTOMKEY2 = 4048,
            SHORTCUT_CUSTOMKEY3 = 4049,
            SHORTCUT_LEFTROTATE = 4050,
            SHORTCUT_RIGHTROTATE = 4051,
        }
    }
}
