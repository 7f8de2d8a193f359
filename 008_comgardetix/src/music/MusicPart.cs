/*
 * Wraps a native part and exposes its elements as a count plus an indexed getter; elements come
 * back typed as the abstract MusicElement, so callers cast to the concrete kind.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public class MusicPart : com.gardetix.engine.EngineObject {
        private static readonly IMusicPartInvoker iMusicPartInvoker = new IMusicPartInvoker();
        public int ElementCount {
            get {
                return iMusicPartInvoker.GetElementCount(this);
            }
        }
        public MusicElement GetElementAt(int index) {
            return iMusicPartInvoker.GetElementAt(this, index);
        }
        public new MusicPart Acquire() {
            return (MusicPart)base.Acquire();
        }
        internal unsafe MusicPart(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
