/*
 * Exception for the engine's no-such-reference error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchReferenceException : Exception {
        #region Constructors

        public NoSuchReferenceException() { }

        public NoSuchReferenceException(String message) : base(message) { }

        public NoSuchReferenceException(Exception cause) : base(null, cause) { }

        public NoSuchReferenceException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
