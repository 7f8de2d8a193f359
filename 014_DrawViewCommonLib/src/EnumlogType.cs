namespace DrawView_CommonLib
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum EnumlogType
    {
        /// <summary>
        /// Values are fixed explicitly, so reordering members keeps each level's number; the order
        /// is not by severity, fatal is 1 and warn 3.
        /// </summary>
        error = 0,
        fatal = 1,
        info = 2,
        warn = 3,
        // The spellings SymeRo uses: the three error names are the error level; Debug and System
        // are levels of their own.
        Error = error,
        ERROR = error,
        ErrorLog = error,
        Debug = 4,
        System = 5
    }
}
