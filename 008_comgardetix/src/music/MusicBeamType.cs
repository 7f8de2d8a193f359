/*
 * Beam segment roles, numbered implicitly from BEGIN 0 to BACKWARD_HOOK 4.
 */
namespace com.gardetix.music
{
    public enum MusicBeamType
    {
        BEGIN = 0,
        CONTINUE,
        END,
        FORWARD_HOOK,
        BACKWARD_HOOK
    }
}
