/*
 * Pitch letters; UNKNOWN takes 0, so A is 1 and G is 7.
 */
namespace com.gardetix.music
{
    public enum MusicPitchStep
    {
        UNKNOWN = 0,
        A,
        B,
        C,
        D,
        E,
        F,
        G
    }
}
