namespace SymeRo
{
    /// <summary>
    /// One contact (or one menu command) that the SessionPC sends to DoubleClientSocket as a JSON
    /// list: position, contact id, touch event and contact size; a TouchOperate other than None
    /// makes the first element a menu command, and TouchTag names the page a NewPage command adds.
    /// </summary>
    public class TouchPointInfo
    {
        public double TouchPointX { get; set; }

        public double TouchPointY { get; set; }

        public int TouchID { get; set; }

        public TouchState TouchEvent { get; set; }

        public double TouchWidth { get; set; }

        public double TouchHeight { get; set; }

        public EnumOperate TouchOperate { get; set; }

        public string TouchTag { get; set; }
    }

    /// <summary>
    /// The command DoubleClientSocket.ClientSendOperate sends back to the SessionPC as JSON.
    /// </summary>
    public class SendOperate
    {
        public Operate Operate { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Names of the configuration files SymeRo reads beside its settings in CommonVariable.S_TempFilePath.
    /// </summary>
    public static class XmlNodeConst
    {
        /// <summary>
        /// The device configuration ("DeviceConfig.dll.config", appSettings key "hualandouble");
        /// DoubleClientSocket leaves double-board display off when it is absent.
        /// </summary>
        public const string CONFIGPATH = "DeviceConfig";
    }
}
