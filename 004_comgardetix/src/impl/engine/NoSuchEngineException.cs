/*
 * Exception for the engine's no-such-engine error, with four usual constructors; the cause-only
 * one passes a null message, so the default text applies.
 */
using System;

namespace com.gardetix.impl.engine
{
    public sealed class NoSuchEngineException : Exception
    {
        #region Constructors

        public NoSuchEngineException() { }

        public NoSuchEngineException(String message) : base(message) { }

        public NoSuchEngineException(Exception cause) : base(null, cause) { }

        public NoSuchEngineException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
