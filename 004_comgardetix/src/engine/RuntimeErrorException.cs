using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x04000000, as registered in ServiceInitializer.
    /// </summary>
    public sealed class RuntimeErrorException : Exception
    {
        #region Constructors

        public RuntimeErrorException() { }

        public RuntimeErrorException(String message) : base(message) { }

        public RuntimeErrorException(Exception cause) : base(null, cause) { }

        public RuntimeErrorException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
