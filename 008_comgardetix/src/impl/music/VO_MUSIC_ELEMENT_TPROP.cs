/*
 * Property identifiers for user music elements, with limit 0 and count 1.
 */
namespace com.gardetix.impl.music
{
    public enum VO_MUSIC_ELEMENT_TPROP
    {
        VO_USER_MUSIC_ELEMENT_LIMIT = 0,
        VO_USER_MUSIC_ELEMENT_COUNT = 1
    }
}
