/*
 * Exception for the engine's no-such-constructor error, with four usual constructors; the
 * cause-only one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchConstructorException : Exception
    {
        #region Constructors

        public NoSuchConstructorException() { }

        public NoSuchConstructorException(String message) : base(message) { }

        public NoSuchConstructorException(Exception cause) : base(null, cause) { }

        public NoSuchConstructorException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
