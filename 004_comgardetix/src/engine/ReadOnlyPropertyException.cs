using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01040005, as registered in ServiceInitializer.
    /// </summary>
    public sealed class ReadOnlyPropertyException : Exception
    {
        #region Constructors

        public ReadOnlyPropertyException() { }

        public ReadOnlyPropertyException(String message) : base(message) { }

        public ReadOnlyPropertyException(Exception cause) : base(null, cause) { }

        public ReadOnlyPropertyException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
