/*
 * Note head fill: BLACK is 0 and WHITE is 1.
 */
namespace com.gardetix.music
{
    public enum MusicHeadType
    {
        BLACK = 0,
        WHITE
    }
}
