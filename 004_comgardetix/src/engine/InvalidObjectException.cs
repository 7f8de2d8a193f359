using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01020003, as registered in ServiceInitializer.
    /// </summary>
    public sealed class InvalidObjectException : Exception
    {
        #region Constructors

        public InvalidObjectException() { }

        public InvalidObjectException(String message) : base(message) { }

        public InvalidObjectException(Exception cause) : base(null, cause) { }

        public InvalidObjectException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
