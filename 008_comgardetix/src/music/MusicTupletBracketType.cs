/*
 * Tuplet bracket ends, numbered implicitly from START_ABOVE 0 through STOP_BELOW 3.
 */
namespace com.gardetix.music
{
    public enum MusicTupletBracketType
    {
        START_ABOVE = 0,
        STOP_ABOVE,
        START_BELOW,
        STOP_BELOW
    }
}
