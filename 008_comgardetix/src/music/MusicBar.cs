/*
 * Wraps a native bar element: its style and repeat direction are read on each access through a
 * shared static invoker, and its attached decorations are exposed as a count plus an indexed
 * getter.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicBar : MusicElement {
        private static readonly IMusicBarInvoker iMusicBarInvoker = new IMusicBarInvoker();
        public MusicBarStyle Style {
            get {
                return iMusicBarInvoker.GetStyle(this);
            }
        }
        public MusicBarRepeatDirection RepeatDirection {
            get {
                return iMusicBarInvoker.GetRepeatDirection(this);
            }
        }
        public int DecorationCount {
            get {
                return iMusicBarInvoker.GetDecorationCount(this);
            }
        }
        /// <summary>
        /// Each call goes back to the native side; pair it with DecorationCount to walk the
        /// decorations.
        /// </summary>
        public MusicDecoration GetDecorationAt(int index) {
            return iMusicBarInvoker.GetDecorationAt(this, index);
        }
        public new MusicBar Acquire() {
            return (MusicBar)base.Acquire();
        }
        internal unsafe MusicBar(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
