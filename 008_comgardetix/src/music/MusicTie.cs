/*
 * Wraps a native tie element; its placement is fetched on each access through one static invoker
 * shared by all ties.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicTie : MusicElement {
        private static readonly IMusicTieInvoker iMusicTieInvoker = new IMusicTieInvoker();
        public MusicPlacement Placement {
            get {
                return iMusicTieInvoker.GetPlacement(this);
            }
        }
        public new MusicTie Acquire() {
            return (MusicTie)base.Acquire();
        }
        internal unsafe MusicTie(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
