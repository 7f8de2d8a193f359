/*
 * Wraps a native key signature element: its signature data and its accidentals, exposed as a count
 * plus an indexed getter, are all read through one shared static invoker on each access.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicKeySignature : MusicElement {
        private static readonly IMusicKeySignatureInvoker iMusicKeySignatureInvoker = new IMusicKeySignatureInvoker();
        public MusicKeySignatureData Signature {
            get {
                return iMusicKeySignatureInvoker.GetSignature(this);
            }
        }
        public int AccidentalCount {
            get {
                return iMusicKeySignatureInvoker.GetAccidentalCount(this);
            }
        }
        /// <summary>
        /// Returns MusicAccidental wrappers, the same type used for a note's accidental.
        /// </summary>
        public MusicAccidental GetAccidentalAt(int index) {
            return iMusicKeySignatureInvoker.GetAccidentalAt(this, index);
        }
        public new MusicKeySignature Acquire() {
            return (MusicKeySignature)base.Acquire();
        }
        internal unsafe MusicKeySignature(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
