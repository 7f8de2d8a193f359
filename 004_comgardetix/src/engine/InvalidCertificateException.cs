using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x01020001, as registered in ServiceInitializer.
    /// </summary>
    public sealed class InvalidCertificateException : Exception
    {
        #region Constructors

        public InvalidCertificateException() { }

        public InvalidCertificateException(String message) : base(message) { }

        public InvalidCertificateException(Exception cause) : base(null, cause) { }

        public InvalidCertificateException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
