using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01040000, as registered in ServiceInitializer.
    /// </summary>
    public sealed class NoSuchTypeException : Exception
    {
        #region Constructors

        public NoSuchTypeException() { }

        public NoSuchTypeException(String message) : base(message) { }

        public NoSuchTypeException(Exception cause) : base(null, cause) { }

        public NoSuchTypeException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
