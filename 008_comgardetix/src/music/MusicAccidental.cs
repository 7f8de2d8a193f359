/*
 * Wraps a native accidental element; its Type is not cached here but fetched on each read through
 * one static invoker that every instance shares, passing itself as the target.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicAccidental : MusicElement {
        private static readonly IMusicAccidentalInvoker iMusicAccidentalInvoker = new IMusicAccidentalInvoker();
        public MusicAccidentalType Type {
            get {
                return iMusicAccidentalInvoker.GetType(this);
            }
        }
        public new MusicAccidental Acquire() {
            return (MusicAccidental)base.Acquire();
        }
        internal unsafe MusicAccidental(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
