/*
 * Clef symbols with implicit values G 0, F 1 and C 2.
 */
namespace com.gardetix.music
{
    public enum MusicClefSymbol
    {
        G = 0,
        F,
        C
    }
}
