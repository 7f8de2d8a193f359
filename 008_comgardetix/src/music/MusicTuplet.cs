using com.gardetix.impl.music;

namespace com.gardetix.music {
    /// <summary>
    /// A tuplet over notes, rests or chords: where it is drawn, its brackets and its number.
    /// </summary>
    public sealed class MusicTuplet : MusicElement {
        private static readonly IMusicTupletInvoker iMusicTupletInvoker = new IMusicTupletInvoker();
        public MusicPlacement Placement {
            get {
                return iMusicTupletInvoker.GetPlacement(this);
            }
        }
        /// <summary>
        /// Zero when the tuplet is written without a bracket.
        /// </summary>
        public int BracketCount {
            get {
                return iMusicTupletInvoker.GetBracketCount(this);
            }
        }
        public MusicTupletBracket GetBracketAt(int index) {
            return iMusicTupletInvoker.GetBracketAt(this, index);
        }
        /// <summary>
        /// The tuplet's number as an annotation, whose label is for example "3" or "3:2".
        /// </summary>
        public MusicAnnotation Number {
            get {
                return iMusicTupletInvoker.GetNumber(this);
            }
        }
        public new MusicTuplet Acquire() {
            return (MusicTuplet)base.Acquire();
        }
        internal unsafe MusicTuplet(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
