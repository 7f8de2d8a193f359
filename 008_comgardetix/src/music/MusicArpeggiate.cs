/*
 * Wraps a native arpeggiate element and reads its Type on demand through a static invoker shared
 * by all instances; nothing is cached in the wrapper.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicArpeggiate : MusicElement {
        private static readonly IMusicArpeggiateInvoker iMusicArpeggiateInvoker = new IMusicArpeggiateInvoker();
        public MusicArpeggiateType Type {
            get {
                return iMusicArpeggiateInvoker.GetType(this);
            }
        }
        public new MusicArpeggiate Acquire() {
            return (MusicArpeggiate)base.Acquire();
        }
        internal unsafe MusicArpeggiate(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
