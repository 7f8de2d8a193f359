/*
 * Native error codes for missing music resources; ServiceInitializer maps each one to an exception
 * type.
 */
namespace com.gardetix.impl.music
{
    public enum VO_MUSIC_ERR
    {
        VO_MISSING_MUSIC_ALPHABET_KNOWLEDGE = 50790400,
        VO_MISSING_MUSIC_GRAMMAR = 50790401,
        VO_MISSING_MUSIC_STAFF = 50790402
    }
}
