/*
 * Declares an exception with the four usual constructors, each passing its message and cause
 * straight to Exception.
 */
using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01040006, as registered in ServiceInitializer.
    /// </summary>
    public sealed class UnsupportedSerializationException : Exception
    {
        #region Constructors

        public UnsupportedSerializationException() { }

        public UnsupportedSerializationException(String message) : base(message) { }

        /// <summary>
        /// A null message lets Exception supply its default text while the cause is still kept as
        /// InnerException.
        /// </summary>
        public UnsupportedSerializationException(Exception cause) : base(null, cause) { }

        public UnsupportedSerializationException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
