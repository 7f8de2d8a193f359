using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x04000004, as registered in ServiceInitializer.
    /// </summary>
    public sealed class InternalErrorException : Exception
    {
        #region Constructors

        public InternalErrorException() { }

        public InternalErrorException(String message) : base(message) { }

        public InternalErrorException(Exception cause) : base(null, cause) { }

        public InternalErrorException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
