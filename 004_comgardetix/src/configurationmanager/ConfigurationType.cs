namespace com.gardetix.configurationmanager
{
	/// <summary>
	/// Type of a configuration.
	/// </summary>
	public enum ConfigurationType
	{
		/// <summary>
		/// UNTYPED comes first, so it is zero and the default value.
		/// </summary>
		UNTYPED, TEXT, SHAPE, MATH, MUSIC, ANALYZER, GESTURE
	}
}
