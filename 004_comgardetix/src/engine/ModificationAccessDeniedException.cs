/*
 * Plain exception type with the four usual constructors, each passing its message and cause
 * straight to Exception.
 */
using System;

namespace com.gardetix.engine
{
    /// <summary>
    /// Thrown for native error 0x03010002, as registered in ServiceInitializer.
    /// </summary>
    public sealed class ModificationAccessDeniedException : Exception
    {
        #region Constructors

        public ModificationAccessDeniedException() { }

        public ModificationAccessDeniedException(String message) : base(message) { }

        /// <summary>
        /// With a null message, Exception supplies its default text.
        /// </summary>
        public ModificationAccessDeniedException(Exception cause) : base(null, cause) { }

        public ModificationAccessDeniedException(String message, Exception cause) : base(message, cause) { }

        #endregion
    }
}
