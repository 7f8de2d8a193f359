/*
 * Gives numeric identifiers to engine interfaces; the values skip some numbers, as 155 to 158,
 * 161, 162, 165 and 170 are unused.
 */
namespace com.gardetix.impl.engine
{
    public enum VO_ENGINE_I
    {
        VO_IIterator = 150,
        VO_ICharset = 151,
        VO_IAttachTarget = 152,
        VO_ICompilable = 153,
        VO_IInput = 154,
        VO_IStructuredInput = 159,
        VO_IFloatStructuredInput = 160,
        VO_IInputConsumer = 163,
        VO_IRunnable = 164,
        VO_IInputCharacter = 166,
        VO_IHistoryManager = 167,
        VO_IVersionable = 168,
        VO_IUserObject = 169,
        VO_IInputString = 171
    }
}
