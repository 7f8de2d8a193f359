/*
 * Typed wrapper over a native engine object, adding only a retyped Acquire and an internal
 * constructor.
 */
namespace com.gardetix.music {
    public class MusicGrammar : com.gardetix.engine.EngineObject {
        public new MusicGrammar Acquire() {
            return (MusicGrammar)base.Acquire();
        }
        internal unsafe MusicGrammar(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) { }
    }
}
