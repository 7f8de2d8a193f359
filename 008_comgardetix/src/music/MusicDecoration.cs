/*
 * Wraps a native decoration and fetches its symbol and placement on each access through a shared
 * static invoker.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicDecoration : MusicElement {
        private static readonly IMusicDecorationInvoker iMusicDecorationInvoker = new IMusicDecorationInvoker();
        public MusicDecorationSymbol Symbol {
            get {
                return iMusicDecorationInvoker.GetSymbol(this);
            }
        }
        public MusicPlacement Placement {
            get {
                return iMusicDecorationInvoker.GetPlacement(this);
            }
        }
        /// <summary>
        /// Hides the base Acquire only to return the result typed as MusicDecoration; the cast
        /// throws if the base returns another type.
        /// </summary>
        public new MusicDecoration Acquire() {
            return (MusicDecoration)base.Acquire();
        }
        internal unsafe MusicDecoration(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
