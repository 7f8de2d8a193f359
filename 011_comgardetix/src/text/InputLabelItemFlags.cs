/*
 * Bit flags for input label items: NONE is zero and SUBSTITUTED is bit zero.
 */
using System;

namespace com.gardetix.text
{
    [Flags]
    public enum InputLabelItemFlags
    {
        NONE = 0,
        SUBSTITUTED = 1 << 0,
    }
}
