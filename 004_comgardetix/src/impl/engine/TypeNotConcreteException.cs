/*
 * Exception for the engine's type-not-concrete error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class TypeNotConcreteException : Exception {
        #region Constructors

        public TypeNotConcreteException() { }

        public TypeNotConcreteException(String message) : base(message) { }

        public TypeNotConcreteException(Exception cause) : base(null, cause) { }

        public TypeNotConcreteException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
