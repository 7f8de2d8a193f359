/*
 * Exception for the engine's no-such-interface error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchInterfaceException : Exception
    {
        #region Constructors

        public NoSuchInterfaceException() { }

        public NoSuchInterfaceException(String message) : base(message) { }

        public NoSuchInterfaceException(Exception cause) : base(null, cause) { }

        public NoSuchInterfaceException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
