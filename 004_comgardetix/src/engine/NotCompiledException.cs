using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x03010001, as registered in ServiceInitializer.
    /// </summary>
    public sealed class NotCompiledException : Exception
    {
        #region Constructors

        public NotCompiledException() { }

        public NotCompiledException(String message) : base(message) { }

        public NotCompiledException(Exception cause) : base(null, cause) { }

        public NotCompiledException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
