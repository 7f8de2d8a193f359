/*
 * Wraps the native score that MusicDocument.GetScore returns and exposes its parts as a count and
 * an indexed getter, each read through a shared static invoker.
 */
using com.gardetix.impl.music;

namespace com.gardetix.music {
    public class MusicScore : com.gardetix.engine.EngineObject {
        private static readonly IMusicScoreInvoker iMusicScoreInvoker = new IMusicScoreInvoker();
        public int PartCount {
            get {
                return iMusicScoreInvoker.GetPartCount(this);
            }
        }
        public MusicPart GetPartAt(int index) {
            return iMusicScoreInvoker.GetPartAt(this, index);
        }
        public new MusicScore Acquire() {
            return (MusicScore)base.Acquire();
        }
        internal unsafe MusicScore(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
