using System.Runtime.InteropServices;

namespace com.gardetix.music {
    /// <summary>
    /// A plain value copy of a key signature, filled in place by the engine: fifths counts sharps
    /// (positive) or flats (negative); cancel is the number of accidentals of the previous key that
    /// are cancelled, zero when none.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MusicKeySignatureData {
        public int fifths;
        public int cancel;
    }
}
