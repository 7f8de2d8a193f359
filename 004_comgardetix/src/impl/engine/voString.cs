using System;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// A native string: its bytes (in the charset passed beside it, UTF-8 when none) and their
    /// count, with no terminator. Output calls read the needed count first, then fill the bytes.
    /// </summary>
    public unsafe struct voString
    {
        public byte* bytes;
        public UIntPtr byteCount;
    }
}
