/*
 * Wraps a native beam element and reads its placement and its left and right counts through a
 * static invoker, so every property access is a fresh native query rather than a stored value.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public sealed class MusicBeam : MusicElement {
        private static readonly IMusicBeamInvoker iMusicBeamInvoker = new IMusicBeamInvoker();
        public MusicPlacement Placement {
            get {
                return iMusicBeamInvoker.GetPlacement(this);
            }
        }
        public int LeftCount {
            get {
                return iMusicBeamInvoker.GetLeftCount(this);
            }
        }
        public int RightCount {
            get {
                return iMusicBeamInvoker.GetRightCount(this);
            }
        }
        public new MusicBeam Acquire() {
            return (MusicBeam)base.Acquire();
        }
        internal unsafe MusicBeam(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
