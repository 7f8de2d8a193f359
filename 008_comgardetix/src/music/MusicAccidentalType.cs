/*
 * Accidental kinds, whose implicit values run from NATURAL 0 to FLAT_FLAT 4.
 */
namespace com.gardetix.music
{
    public enum MusicAccidentalType
    {
        NATURAL = 0,
        SHARP,
        DOUBLE_SHARP,
        FLAT,
        FLAT_FLAT
    }
}
