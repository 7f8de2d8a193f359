/*
 * Wraps a native stem element and fetches its Type on each read through a static invoker that
 * every stem shares.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicStem : MusicElement {
        private static readonly IMusicStemInvoker iMusicStemInvoker = new IMusicStemInvoker();
        public MusicStemType Type {
            get {
                return iMusicStemInvoker.GetType(this);
            }
        }
        public new MusicStem Acquire() {
            return (MusicStem)base.Acquire();
        }
        internal unsafe MusicStem(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
