/*
 * A speed-versus-quality setting whose two named ends, 0 and 255, fit in one byte.
 */
namespace com.gardetix.text
{
    public enum SpeedQualityCompromise
    {
        MAXIMIZE_SPEED = 0,
        MAXIMIZE_QUALITY = 255
    }
}
