/*
 * Stem kinds: UP through UP_FLAG4 take 0 to 4, and DOWN through DOWN_FLAG4 take 5 to 9.
 */
namespace com.gardetix.music
{
    public enum MusicStemType
    {
        UP = 0,
        UP_FLAG1,
        UP_FLAG2,
        UP_FLAG3,
        UP_FLAG4,
        DOWN,
        DOWN_FLAG1,
        DOWN_FLAG2,
        DOWN_FLAG3,
        DOWN_FLAG4
    }
}
