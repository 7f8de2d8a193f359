namespace com.gardetix.text {
  /// <summary>
  /// Casing schemes applied during recognition.
  /// </summary>
  public enum CasingScheme {
  	/// <summary>
  	/// These values mirror VO_CASING_SCHEME from 0 to 2.
  	/// </summary>
  	STRICT_CASE = 0,
  	LEGACY_CASE = 1,
  	LAX_CASE = 2,
  }
}
