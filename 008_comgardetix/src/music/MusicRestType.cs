/*
 * Rest durations numbered from WHOLE 0 to SIXTY_FOURTH 6, like MusicNoteType.
 */
namespace com.gardetix.music
{
    public enum MusicRestType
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
