/*
 * Wraps a native scratch-out record from a document and reports two lists, its input ranges and
 * its erased input ranges, each as a uint count plus a uint-indexed getter. Unlike the element
 * classes it derives from EngineObject directly, so it has none of MusicElement's static limit
 * helpers.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public class MusicScratchOut : com.gardetix.engine.EngineObject {
        private static readonly IMusicScratchOutInvoker iMusicScratchOutInvoker = new IMusicScratchOutInvoker();
        public uint InputRangeCount {
            get {
                return iMusicScratchOutInvoker.GetInputRangeCount(this);
            }
        }
        /// <summary>
        /// Each getter converts the native struct into a fresh MusicInputRange, so two calls give
        /// distinct objects; compare them with Equals.
        /// </summary>
        public MusicInputRange GetInputRangeAt(uint index) {
            voMusicInputRange v = iMusicScratchOutInvoker.GetInputRangeAt(this, index);
            return new MusicInputRange(v.component, v.firstItem, v.lastItem);
        }
        public uint ErasedInputRangeCount {
            get {
                return iMusicScratchOutInvoker.GetErasedInputRangeCount(this);
            }
        }
        public MusicInputRange GetErasedInputRangeAt(uint index) {
            voMusicInputRange v = iMusicScratchOutInvoker.GetErasedInputRangeAt(this, index);
            return new MusicInputRange(v.component, v.firstItem, v.lastItem);
        }
        public new MusicScratchOut Acquire() {
            return (MusicScratchOut)base.Acquire();
        }
        internal unsafe MusicScratchOut(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
