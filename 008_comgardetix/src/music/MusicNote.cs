/*
 * Views one native note and everything attached to it: pitch, type and line, its head, stem,
 * accidental and dots, beams, tie, slurs, ledger lines, decorations, tuplets and time
 * modification. Each member forwards to a static invoker shared by all notes, so nothing is cached
 * and every read asks the native object again. Lists use a count property plus an indexed getter,
 * and paired start and stop members give separate views of spanning marks.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicNote : MusicElement {
        private static readonly IMusicNoteInvoker iMusicNoteInvoker = new IMusicNoteInvoker();
        public MusicNoteType Type {
            get {
                return iMusicNoteInvoker.GetType(this);
            }
        }
        public MusicPitchData Pitch {
            get {
                return iMusicNoteInvoker.GetPitch(this);
            }
        }
        /// <summary>
        /// The caller passes divisions and the invoker returns the int duration; MusicChord and
        /// MusicRest expose the same call.
        /// </summary>
        public int GetDuration(int divisions) {
            return iMusicNoteInvoker.GetDuration(this, divisions);
        }
        public int Line {
            get {
                return iMusicNoteInvoker.GetLine(this);
            }
        }
        /// <summary>
        /// Head, Stem, Accidental and Dots each return a single element rather than a list.
        /// </summary>
        public MusicHead Head {
            get {
                return iMusicNoteInvoker.GetHead(this);
            }
        }
        public MusicStem Stem {
            get {
                return iMusicNoteInvoker.GetStem(this);
            }
        }
        public MusicAccidental Accidental {
            get {
                return iMusicNoteInvoker.GetAccidental(this);
            }
        }
        public MusicDots Dots {
            get {
                return iMusicNoteInvoker.GetDots(this);
            }
        }
        /// <summary>
        /// Beam types form a list per note, unlike the single start and stop beams below.
        /// </summary>
        public int BeamTypeCount {
            get {
                return iMusicNoteInvoker.GetBeamTypeCount(this);
            }
        }
        public MusicBeamType GetBeamTypeAt(int index) {
            return iMusicNoteInvoker.GetBeamTypeAt(this, index);
        }
        public MusicBeam StartBeam {
            get {
                return iMusicNoteInvoker.GetStartBeam(this);
            }
        }
        public MusicBeam StopBeam {
            get {
                return iMusicNoteInvoker.GetStopBeam(this);
            }
        }
        /// <summary>
        /// Only notes expose ties; chords and rests here have slurs but no tie members.
        /// </summary>
        public MusicTie StartTie {
            get {
                return iMusicNoteInvoker.GetStartTie(this);
            }
        }
        public MusicTie StopTie {
            get {
                return iMusicNoteInvoker.GetStopTie(this);
            }
        }
        public int StartSlurCount {
            get {
                return iMusicNoteInvoker.GetStartSlurCount(this);
            }
        }
        public MusicSlur GetStartSlurAt(int index) {
            return iMusicNoteInvoker.GetStartSlurAt(this, index);
        }
        public int StopSlurCount {
            get {
                return iMusicNoteInvoker.GetStopSlurCount(this);
            }
        }
        public MusicSlur GetStopSlurAt(int index) {
            return iMusicNoteInvoker.GetStopSlurAt(this, index);
        }
        public int LedgerLineCount {
            get {
                return iMusicNoteInvoker.GetLedgerLineCount(this);
            }
        }
        public MusicLedgerLine GetLedgerLineAt(int index) {
            return iMusicNoteInvoker.GetLedgerLineAt(this, index);
        }
        public int DecorationCount {
            get {
                return iMusicNoteInvoker.GetDecorationCount(this);
            }
        }
        public MusicDecoration GetDecorationAt(int index) {
            return iMusicNoteInvoker.GetDecorationAt(this, index);
        }
        public MusicTuplet StartTuplet {
            get {
                return iMusicNoteInvoker.GetStartTuplet(this);
            }
        }
        public MusicTuplet StopTuplet {
            get {
                return iMusicNoteInvoker.GetStopTuplet(this);
            }
        }
        /// <summary>
        /// Nullable, so check HasValue before reading the struct's type, actual, normal and dots
        /// fields.
        /// </summary>
        public MusicTimeModificationData? TimeModification {
            get {
                return iMusicNoteInvoker.GetTimeModification(this);
            }
        }
        /// <summary>
        /// Hides the base Acquire to give the result the MusicNote type; the cast throws if the
        /// base returns any other type.
        /// </summary>
        public new MusicNote Acquire() {
            return (MusicNote)base.Acquire();
        }
        internal unsafe MusicNote(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
