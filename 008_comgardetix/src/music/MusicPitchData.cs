using System.Runtime.InteropServices;

namespace com.gardetix.music {
    /// <summary>
    /// A plain value copy of a note's pitch, filled in place by the engine: the step (UNKNOWN for
    /// a note without pitch), the alteration in semitones and the octave.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MusicPitchData {
        public MusicPitchStep step;
        public int alteration;
        public int octave;
    }
}
