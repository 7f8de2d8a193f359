using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x03010000, as registered in ServiceInitializer.
    /// </summary>
    public sealed class LimitExceededException : Exception
    {
        #region Constructors

        public LimitExceededException() { }

        public LimitExceededException(String message) : base(message) { }

        public LimitExceededException(Exception cause) : base(null, cause) { }

        public LimitExceededException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
