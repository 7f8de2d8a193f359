namespace com.gardetix.text {
  /// <summary>
  /// Accentuation schemes applied during recognition.
  /// </summary>
  public enum AccentuationScheme {
  	/// <summary>
  	/// These values mirror VO_ACCENTUATION_SCHEME, 0 and 1.
  	/// </summary>
  	STRICT_ACCENTUATION = 0,
  	LAX_ACCENTUATION = 1,
  }
}
