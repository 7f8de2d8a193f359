using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x04000003, as registered in ServiceInitializer.
    /// </summary>
    public sealed class PrematureEndOfDataException : Exception
    {
        #region Constructors

        public PrematureEndOfDataException() { }

        public PrematureEndOfDataException(String message) : base(message) { }

        public PrematureEndOfDataException(Exception cause) : base(null, cause) { }

        public PrematureEndOfDataException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
