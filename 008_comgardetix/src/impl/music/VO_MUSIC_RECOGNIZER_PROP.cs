/*
 * Identifier of the recognizer's scratch-out detection sensitivity property.
 */
namespace com.gardetix.impl.music
{
    public enum VO_MUSIC_RECOGNIZER_PROP
    {
        VO_MUSIC_RECOGNIZER_SCRATCH_OUT_DETECTION_SENSITIVITY = 590020608
    }
}
