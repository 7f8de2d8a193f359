/*
 * Exposes a tuplet bracket end's type, read through a static invoker with this element as the
 * target.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    /// <summary>
    /// One end of a tuplet's bracket.
    /// </summary>
    public sealed class MusicTupletBracket : MusicElement {
        private static readonly IMusicTupletBracketInvoker iMusicTupletBracketInvoker = new IMusicTupletBracketInvoker();
        public MusicTupletBracketType Type {
            get {
                return iMusicTupletBracketInvoker.GetType(this);
            }
        }
        /// <summary>
        /// Hides the base Acquire to return this element typed as MusicTupletBracket.
        /// </summary>
        public new MusicTupletBracket Acquire() {
            return (MusicTupletBracket)base.Acquire();
        }
        internal unsafe MusicTupletBracket(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
