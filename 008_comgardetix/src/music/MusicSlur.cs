/*
 * Wraps a native slur element and reads its placement through a static invoker shared by every
 * slur, with no value kept in the wrapper.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicSlur : MusicElement {
        private static readonly IMusicSlurInvoker iMusicSlurInvoker = new IMusicSlurInvoker();
        public MusicPlacement Placement {
            get {
                return iMusicSlurInvoker.GetPlacement(this);
            }
        }
        public new MusicSlur Acquire() {
            return (MusicSlur)base.Acquire();
        }
        internal unsafe MusicSlur(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
