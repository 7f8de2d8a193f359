using System;
namespace com.gardetix.text {
  /// <summary>
  /// Flags that select the fuzzy pinyin pairs to accept.
  /// </summary>
  [Flags]
  public enum FuzzyPinyinFlags {
  	/// <summary>
  	/// Flags combine with OR; for example C_CH | S_SH is 5.
  	/// </summary>
  	NONE = 0,
  	C_CH = 1 << 0,
  	Z_ZH = 1 << 1,
  	S_SH = 1 << 2,
  	F_H = 1 << 3,
  	K_G = 1 << 4,
  	L_N = 1 << 5,
  	L_R = 1 << 6,
  	AN_ANG = 1 << 7,
  	EN_ENG = 1 << 8,
  	IN_ING = 1 << 9,
  	IAN_IANG = 1 << 10,
  	UAN_UANG = 1 << 11,
  }
}
