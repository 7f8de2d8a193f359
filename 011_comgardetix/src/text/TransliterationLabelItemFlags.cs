/*
 * Flags for transliteration label items, with NONE (zero) as the only member.
 */
namespace com.gardetix.text
{
    public enum TransliterationLabelItemFlags
    {
        NONE = 0,
    }
}
