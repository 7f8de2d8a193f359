/*
 * Decoration symbols: sixteen members numbered implicitly from NORMAL_FERMATA 0 up to DOWN_BOW 15,
 * each one higher than the last.
 */
namespace com.gardetix.music
{
    public enum MusicDecorationSymbol
    {
        NORMAL_FERMATA = 0,
        ANGLED_FERMATA,
        SQUARE_FERMATA,
        ACCENT,
        STACCATO,
        TENUTO,
        STACCATISSIMO,
        STRONG_ACCENT_UP,
        MORDENT,
        TRILL_MARK,
        INVERTED_MORDENT,
        INVERTED_TURN,
        TURN,
        UP_BOW,
        STOPPED,
        DOWN_BOW
    }
}
