/*
 * Repeat direction of a bar: NONE is 0, FORWARD 1 and BACKWARD 2.
 */
namespace com.gardetix.music
{
    public enum MusicBarRepeatDirection
    {
        NONE = 0,
        FORWARD,
        BACKWARD
    }
}
