/*
 * Time signature styles: NORMAL is 0, COMMON 1 and ALLA_BREVE 2.
 */
namespace com.gardetix.music
{
    public enum MusicTimeSignatureType
    {
        NORMAL = 0,
        COMMON,
        ALLA_BREVE
    }
}
