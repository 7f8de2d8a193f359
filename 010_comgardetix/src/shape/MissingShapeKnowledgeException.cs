using System;

namespace com.gardetix.shape
{
  /// <summary>
  /// Signals that a shape knowledge was missing when trying to initialize the engine.
  ///
  /// This exception is raised either when the shape knowledge was detected by the engine
  /// but failed to be unpackaged on platforms where unpackaging is required, or no shape knowledge
  /// was found at all.
  /// </summary>
  public sealed class MissingShapeKnowledgeException : Exception
  {
    public MissingShapeKnowledgeException()
    {
    }

    public MissingShapeKnowledgeException(string message) : base(message)
    {
    }

    /// <summary>
    /// Passes a null message, so Message shows the framework's default text instead of the cause's
    /// message; the cause stays reachable through InnerException.
    /// </summary>
    public MissingShapeKnowledgeException(Exception cause) : base(null, cause)
    {
    }

    public MissingShapeKnowledgeException(string message, Exception cause) : base(message, cause)
    {
    }
  }
}
