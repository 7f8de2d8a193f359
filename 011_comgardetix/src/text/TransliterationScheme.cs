/*
 * Four transliteration schemes numbered 0 to 3. DEFAULT_TRANSLITERATION is zero, so it is the
 * enum's default value.
 */
namespace com.gardetix.text
{
    public enum TransliterationScheme
    {
        DEFAULT_TRANSLITERATION = 0,
        INITIAL_AND_SMART_TRANSLITERATION = 1,
        INITIAL_TRANSLITERATION = 2,
        FULL_SYLLABLE_TRANSLITERATION = 3
    }
}
