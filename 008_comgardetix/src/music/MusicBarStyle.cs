/*
 * Bar styles, numbered implicitly from REGULAR 0 through HEAVY_LIGHT 4.
 */
namespace com.gardetix.music
{
    public enum MusicBarStyle
    {
        REGULAR = 0,
        DOTTED,
        LIGHT_LIGHT,
        LIGHT_HEAVY,
        HEAVY_LIGHT
    }
}
