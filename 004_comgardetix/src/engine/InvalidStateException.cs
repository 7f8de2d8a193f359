using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x03000000, as registered in ServiceInitializer.
    /// </summary>
    public sealed class InvalidStateException : Exception
    {
        #region Constructors

        public InvalidStateException() { }

        public InvalidStateException(String message) : base(message) { }

        public InvalidStateException(Exception cause) : base(null, cause) { }

        public InvalidStateException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
