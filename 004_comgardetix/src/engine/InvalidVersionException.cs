using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01020000, as registered in ServiceInitializer.
    /// </summary>
    public sealed class InvalidVersionException : Exception
    {
        #region Constructors

        public InvalidVersionException() { }

        public InvalidVersionException(String message) : base(message) { }

        public InvalidVersionException(Exception cause) : base(null, cause) { }

        public InvalidVersionException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
