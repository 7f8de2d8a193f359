namespace com.gardetix.text {
  /// <summary>
  /// Half width / full width schemes applied during recognition.
  /// </summary>
  public enum HalfWidthFullWidthScheme {
  	/// <summary>
  	/// The values 0 to 3 are what get passed to the native side for this scheme.
  	/// </summary>
  	VO_DEFAULT_HALF_WIDTH_FULL_WIDTH = 0,
  	VO_AUTO_HALF_WIDTH_FULL_WIDTH = 1,
  	VO_FORCE_HALF_WIDTH = 2,
  	VO_FORCE_FULL_WIDTH = 3,
  }
}
