/*
 * Typed wrapper over a native engine object with no members of its own beyond a retyped Acquire
 * and an internal constructor.
 */
namespace com.gardetix.music {
    public class MusicAlphabetKnowledge : com.gardetix.engine.EngineObject {
        public new MusicAlphabetKnowledge Acquire() {
            return (MusicAlphabetKnowledge)base.Acquire();
        }
        internal unsafe MusicAlphabetKnowledge(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
