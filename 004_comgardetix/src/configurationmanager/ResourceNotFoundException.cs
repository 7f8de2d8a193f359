using System;

namespace com.gardetix.configurationmanager
{
	/// <summary>
	/// Exception indicating that a resource does not exist.
	/// </summary>
	public sealed class ResourceNotFoundException : Exception
	{
		public ResourceNotFoundException ()
		{
		}
		public ResourceNotFoundException (string message) : base (message)
		{
		}
		/// <summary>
		/// A null message gives Exception's default text; the cause becomes InnerException.
		/// </summary>
		public ResourceNotFoundException (Exception cause) : base (null, cause)
		{
		}
		public ResourceNotFoundException (string message, Exception cause) : base (message, cause)
		{
		}
	}
}
