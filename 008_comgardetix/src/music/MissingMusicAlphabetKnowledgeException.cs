using System;

namespace com.gardetix.music
{
    /// <summary>
    /// Defines errors that occur during operation of the Engine.MusicGrammar instance.
    /// </summary>
    public sealed class MissingMusicAlphabetKnowledgeException : Exception
    {
        /// <summary>
        /// Constructs an instance of type MissingMusicAlphabetKnowledgeException.
        /// </summary>
        public MissingMusicAlphabetKnowledgeException() : base()
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicAlphabetKnowledgeException.
        /// </summary>
        /// <param name="message">Message string</param>
        public MissingMusicAlphabetKnowledgeException(String message) : base(message)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicAlphabetKnowledgeException.
        /// </summary>
        /// <param name="cause">Cause data</param>
        public MissingMusicAlphabetKnowledgeException(Exception cause) : base(null, cause)
        {
        }

        /// <summary>
        /// Constructs an instance of type MissingMusicAlphabetKnowledgeException.
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="cause">Cause data</param>
        public MissingMusicAlphabetKnowledgeException(String message, Exception cause) : base(message, cause)
        {
        }
    }
}
