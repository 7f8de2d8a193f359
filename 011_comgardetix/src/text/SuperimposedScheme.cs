/*
 * Chooses between cursive (0) and handprint (1) superimposed schemes.
 */
namespace com.gardetix.text
{
    public enum SuperimposedScheme
    {
        CURSIVE_SUPERIMPOSED = 0,
        HANDPRINT_SUPERIMPOSED = 1
    }
}
