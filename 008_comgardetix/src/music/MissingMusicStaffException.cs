using System;

namespace com.gardetix.music
{
    /// <summary>
    /// Defines errors that occur during operation of the Engine.MusicGrammar instance.
    /// </summary>
    public sealed class MissingMusicStaffException : Exception
    {
        /// <summary>
        /// Constructs an instance of type MissingMusicStaffException.
        /// </summary>
        public MissingMusicStaffException() : base()
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicStaffException.
        /// </summary>
        /// <param name="message">Message string</param>
        public MissingMusicStaffException(String message) : base(message)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicStaffException.
        /// </summary>
        /// <param name="cause">Cause data</param>
        public MissingMusicStaffException(Exception cause) : base(null, cause)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicStaffException.
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="cause">Cause data</param>
        public MissingMusicStaffException(String message, Exception cause) : base(message, cause)
        {
        }
    }
}
