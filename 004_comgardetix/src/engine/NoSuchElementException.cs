using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01020006, as registered in ServiceInitializer.
    /// </summary>
    public sealed class NoSuchElementException : Exception
    {
        #region Constructors

        public NoSuchElementException() { }

        public NoSuchElementException(String message) : base(message) { }

        public NoSuchElementException(Exception cause) : base(null, cause) { }

        public NoSuchElementException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
