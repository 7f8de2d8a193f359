/*
 * Wraps a native clef element and reads its symbol, line and octave through a static invoker
 * shared by all clefs; the values are not stored in the wrapper, so each read queries the native
 * object.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicClef : MusicElement {
        private static readonly IMusicClefInvoker iMusicClefInvoker = new IMusicClefInvoker();
        public MusicClefSymbol Symbol {
            get {
                return iMusicClefInvoker.GetSymbol(this);
            }
        }
        public int Line {
            get {
                return iMusicClefInvoker.GetLine(this);
            }
        }
        public int Octave {
            get {
                return iMusicClefInvoker.GetOctave(this);
            }
        }
        public new MusicClef Acquire() {
            return (MusicClef)base.Acquire();
        }
        internal unsafe MusicClef(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
