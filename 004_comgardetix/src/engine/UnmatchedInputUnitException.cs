using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x03010003, as registered in ServiceInitializer.
    /// </summary>
    public sealed class UnmatchedInputUnitException : Exception
    {
        #region Constructors

        public UnmatchedInputUnitException() { }

        public UnmatchedInputUnitException(String message) : base(message) { }

        public UnmatchedInputUnitException(Exception cause) : base(null, cause) { }

        public UnmatchedInputUnitException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
