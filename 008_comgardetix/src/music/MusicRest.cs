/*
 * Defines the time modification data that notes and rests report, and wraps a native rest element.
 * The struct is a plain mutable value with a readable ToString; the rest exposes type, duration,
 * dots, slurs, decorations, tuplets and time modification, each read on access through one static
 * invoker shared by all rests.
 */
using com.gardetix.impl.music;
using System.Text;

namespace com.gardetix.music {
    /// <summary>
    /// Public mutable fields in a struct, so copies are independent and changing one does not
    /// affect the value it was read from.
    /// </summary>
    public struct MusicTimeModificationData {
        public MusicTimeModificationType type;
        public int actual;
        public int normal;
        public int dots;

        /// <summary>
        /// Formats as labelled fields, for example type T with actual 3, normal 2 and dots 0 gives
        /// "type: T, actual: 3, normal: 2, dots: 0", where T is the enum's text.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("type: ");
            sb.Append(type);
            sb.Append(", actual: ");
            sb.Append(actual);
            sb.Append(", normal: ");
            sb.Append(normal);
            sb.Append(", dots: ");
            sb.Append(dots);
            return sb.ToString();
        }
    }

    public sealed class MusicRest : MusicElement {
        private static readonly IMusicRestInvoker iMusicRestInvoker = new IMusicRestInvoker();
        public MusicRestType Type {
            get {
                return iMusicRestInvoker.GetType(this);
            }
        }
        public int GetDuration(int divisions) {
            return iMusicRestInvoker.GetDuration(this, divisions);
        }
        public MusicDots Dots {
            get {
                return iMusicRestInvoker.GetDots(this);
            }
        }
        /// <summary>
        /// Rests can start and stop slurs like notes and chords, with separate counts and indexed
        /// getters for each side.
        /// </summary>
        public int StartSlurCount {
            get {
                return iMusicRestInvoker.GetStartSlurCount(this);
            }
        }
        public MusicSlur GetStartSlurAt(int index) {
            return iMusicRestInvoker.GetStartSlurAt(this, index);
        }
        public int StopSlurCount {
            get {
                return iMusicRestInvoker.GetStopSlurCount(this);
            }
        }
        public MusicSlur GetStopSlurAt(int index) {
            return iMusicRestInvoker.GetStopSlurAt(this, index);
        }
        public int DecorationCount {
            get {
                return iMusicRestInvoker.GetDecorationCount(this);
            }
        }
        public MusicDecoration GetDecorationAt(int index) {
            return iMusicRestInvoker.GetDecorationAt(this, index);
        }
        public MusicTuplet StartTuplet {
            get {
                return iMusicRestInvoker.GetStartTuplet(this);
            }
        }
        public MusicTuplet StopTuplet {
            get {
                return iMusicRestInvoker.GetStopTuplet(this);
            }
        }
        /// <summary>
        /// Nullable result; test HasValue before reading the fields.
        /// </summary>
        public MusicTimeModificationData? TimeModification {
            get {
                return iMusicRestInvoker.GetTimeModification(this);
            }
        }
        public new MusicRest Acquire() {
            return (MusicRest)base.Acquire();
        }
        internal unsafe MusicRest(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
