/*
 * Arpeggio kinds, numbered implicitly from NORMAL 0 to NON_ARPEGGIATE 3.
 */
namespace com.gardetix.music
{
    public enum MusicArpeggiateType
    {
        NORMAL = 0,
        UP,
        DOWN,
        NON_ARPEGGIATE
    }
}
