/*
 * Note durations from WHOLE 0 to SIXTY_FOURTH 6, matching the numbering of MusicRestType.
 */
namespace com.gardetix.music
{
    public enum MusicNoteType
    {
        WHOLE = 0,
        HALF,
        QUARTER,
        EIGHTH,
        SIXTEENTH,
        THIRTY_SECOND,
        SIXTY_FOURTH
    }
}
