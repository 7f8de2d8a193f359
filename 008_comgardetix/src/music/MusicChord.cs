/*
 * Views a native chord element as the link between its notes and the notation around them: stem,
 * beams, slurs, ledger lines, decorations, arpeggiate and tuplets. Every member forwards to one
 * static invoker, passing this chord, so nothing is cached and each read queries the native object
 * again. Collections are exposed as a count property paired with an index getter, to be read
 * together when iterating.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicChord : MusicElement {
        private static readonly IMusicChordInvoker iMusicChordInvoker = new IMusicChordInvoker();
        /// <summary>
        /// The caller supplies divisions and the invoker computes the int duration from it;
        /// MusicNote and MusicRest offer the same call shape.
        /// </summary>
        public int GetDuration(int divisions) {
            return iMusicChordInvoker.GetDuration(this, divisions);
        }
        public MusicStem Stem {
            get {
                return iMusicChordInvoker.GetStem(this);
            }
        }
        public int BeamTypeCount {
            get {
                return iMusicChordInvoker.GetBeamTypeCount(this);
            }
        }
        public MusicBeamType GetBeamTypeAt(int index) {
            return iMusicChordInvoker.GetBeamTypeAt(this, index);
        }
        public MusicBeam StartBeam {
            get {
                return iMusicChordInvoker.GetStartBeam(this);
            }
        }
        public MusicBeam StopBeam {
            get {
                return iMusicChordInvoker.GetStopBeam(this);
            }
        }
        public int StartSlurCount {
            get {
                return iMusicChordInvoker.GetStartSlurCount(this);
            }
        }
        /// <summary>
        /// Slurs are split into those starting and those stopping at this chord; each side has its
        /// own count and indexed getter.
        /// </summary>
        public MusicSlur GetStartSlurAt(int index) {
            return iMusicChordInvoker.GetStartSlurAt(this, index);
        }
        public int StopSlurCount {
            get {
                return iMusicChordInvoker.GetStopSlurCount(this);
            }
        }
        public MusicSlur GetStopSlurAt(int index) {
            return iMusicChordInvoker.GetStopSlurAt(this, index);
        }
        public int LedgerLineCount {
            get {
                return iMusicChordInvoker.GetLedgerLineCount(this);
            }
        }
        public MusicLedgerLine GetLedgerLineAt(int index) {
            return iMusicChordInvoker.GetLedgerLineAt(this, index);
        }
        public int DecorationCount {
            get {
                return iMusicChordInvoker.GetDecorationCount(this);
            }
        }
        public MusicDecoration GetDecorationAt(int index) {
            return iMusicChordInvoker.GetDecorationAt(this, index);
        }
        public int NoteCount {
            get {
                return iMusicChordInvoker.GetNoteCount(this);
            }
        }
        public MusicNote GetNoteAt(int index) {
            return iMusicChordInvoker.GetNoteAt(this, index);
        }
        public MusicArpeggiate Arpeggiate {
            get {
                return iMusicChordInvoker.GetArpeggiate(this);
            }
        }
        /// <summary>
        /// Tuplet start and stop are read separately, in the same way as the beam pair above.
        /// </summary>
        public MusicTuplet StartTuplet {
            get {
                return iMusicChordInvoker.GetStartTuplet(this);
            }
        }
        public MusicTuplet StopTuplet {
            get {
                return iMusicChordInvoker.GetStopTuplet(this);
            }
        }
        public new MusicChord Acquire() {
            return (MusicChord)base.Acquire();
        }
        internal unsafe MusicChord(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
