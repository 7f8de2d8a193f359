/*
 * Placement values: ABOVE is 0 and BELOW is 1.
 */
namespace com.gardetix.music
{
    public enum MusicPlacement
    {
        ABOVE = 0,
        BELOW
    }
}
