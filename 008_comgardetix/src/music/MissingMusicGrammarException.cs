using System;

namespace com.gardetix.music
{
    /// <summary>
    /// Defines errors that occur during operation of the Engine.MusicGrammar instance.
    /// </summary>
    public sealed class MissingMusicGrammarException : Exception
    {
        /// <summary>
        /// Constructs an instance of type MissingMusicGrammarException.
        /// </summary>
        public MissingMusicGrammarException() : base()
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicGrammarException.
        /// </summary>
        /// <param name="message">Message string</param>
        public MissingMusicGrammarException(String message) : base(message)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicGrammarException.
        /// </summary>
        /// <param name="cause">Cause data</param>
        public MissingMusicGrammarException(Exception cause) : base(null, cause)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicGrammarException.
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="cause">Cause data</param>
        public MissingMusicGrammarException(String message, Exception cause) : base(message, cause)
        {
        }
    }
}
