/*
 * Wraps a native note head element and fetches its Type through a static invoker that every head
 * shares.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicHead : MusicElement {
        private static readonly IMusicHeadInvoker iMusicHeadInvoker = new IMusicHeadInvoker();
        public MusicHeadType Type {
            get {
                return iMusicHeadInvoker.GetType(this);
            }
        }
        public new MusicHead Acquire() {
            return (MusicHead)base.Acquire();
        }
        internal unsafe MusicHead(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
