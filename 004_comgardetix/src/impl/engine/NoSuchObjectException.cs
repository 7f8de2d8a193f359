/*
 * Exception for the engine's no-such-object error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchObjectException : Exception
    {
        #region Constructors

        public NoSuchObjectException() { }

        public NoSuchObjectException(String message) : base(message) { }

        public NoSuchObjectException(Exception cause) : base(null, cause) { }

        public NoSuchObjectException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
