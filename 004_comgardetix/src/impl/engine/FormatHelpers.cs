namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Sizes in bytes of the values passed through Library.GetProperty and SetProperty and of the
    /// UTF-16 characters some native strings hold.
    /// </summary>
    public static class FormatHelpers
    {
        public const uint SizeofChar = sizeof(char);
        public const uint SizeofFloat = sizeof(float);
        public const uint SizeofUInt32 = sizeof(uint);
    }
}
