/*
 * Wraps a native dots element and reads its Count through a shared static invoker on each access.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicDots : MusicElement {
        private static readonly IMusicDotsInvoker iMusicDotsInvoker = new IMusicDotsInvoker();
        public int Count {
            get {
                return iMusicDotsInvoker.GetCount(this);
            }
        }
        public new MusicDots Acquire() {
            return (MusicDots)base.Acquire();
        }
        internal unsafe MusicDots(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
