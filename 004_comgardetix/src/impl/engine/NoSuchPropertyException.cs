/*
 * Exception for the engine's no-such-property error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchPropertyException : Exception
    {
        #region Constructors

        public NoSuchPropertyException() { }

        public NoSuchPropertyException(String message) : base(message) { }

        public NoSuchPropertyException(Exception cause) : base(null, cause) { }

        public NoSuchPropertyException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
