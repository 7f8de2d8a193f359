/*
 * Declares a sealed exception for an invalid configuration with the four usual constructors; the
 * cause-only constructor passes a null message to the base along with the inner exception.
 */
using System;

namespace com.gardetix.configurationmanager
{
	/// <summary>
	/// Exception indicating that a configuration is invalid.
	/// </summary>
	public sealed class InvalidConfigurationException : Exception
	{
		public InvalidConfigurationException ()
		{
		}
		public InvalidConfigurationException (string message) : base (message)
		{
		}
		public InvalidConfigurationException (Exception cause) : base (null, cause)
		{
		}
		public InvalidConfigurationException (string message, Exception cause) : base (message, cause)
		{
		}
	}
}
