/*
 * Beam slope directions: HORIZONTAL is 0, UP 1 and DOWN 2.
 */
namespace com.gardetix.music
{
    public enum MusicBeamSlope
    {
        HORIZONTAL = 0,
        UP,
        DOWN
    }
}
