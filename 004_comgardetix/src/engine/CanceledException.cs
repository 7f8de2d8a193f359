using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x04000005, as registered in ServiceInitializer.
    /// </summary>
    public sealed class CanceledException : Exception
    {
        #region Constructors

        public CanceledException() { }

        public CanceledException(String message) : base(message) { }

        public CanceledException(Exception cause) : base(null, cause) { }

        public CanceledException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
