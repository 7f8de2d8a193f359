namespace com.gardetix.impl.io
{
    /// <summary>
    /// Initializer of the native string print formatter (type 206): the output charset (null for
    /// UTF-8) and the end-of-line style.
    /// </summary>
    public unsafe struct voStringPrintFormatterInitializer
    {
        public void* charset;
        public int eolType;
    }
}
