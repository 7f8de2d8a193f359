/*
 * Durations led by UNKNOWN 0, so QUARTER is 3 here but 2 in MusicNoteType.
 */
namespace com.gardetix.music
{
    public enum MusicTimeModificationType
    {
        UNKNOWN = 0,
        WHOLE,
        HALF,
        QUARTER,
        EIGHTH,
        SIXTEENTH,
        THIRTY_SECOND,
        SIXTY_FOURTH
    }
}
