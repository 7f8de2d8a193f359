using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.music;
using System;

namespace com.gardetix.music {
    /// <summary>
    /// Recognizes the staves and strokes of a MusicDocument into its score. A MusicAlphabetKnowledge
    /// and a MusicGrammar must be attached first, or Process throws
    /// MissingMusicAlphabetKnowledgeException or MissingMusicGrammarException.
    /// </summary>
    public class MusicRecognizer : EngineObject {
        private static readonly IMusicRecognizerInvoker iMusicRecognizerInvoker;
        private static readonly IAttachTargetInvoker iAttachTargetInvoker;
        public static unsafe MusicRecognizer Create(Engine engine) {
            if (engine == null) {
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            }
            return new MusicRecognizer(engine, Library.CreateObject(engine.NativeReference, (int)VO_MUSIC_T.VO_MusicRecognizer));
        }
        /// <summary>
        /// Attaches a resource (alphabet knowledge, grammar); the recognizer keeps its own reference.
        /// </summary>
        public void Attach(EngineObject resource) {
            iAttachTargetInvoker.Attach(this, resource);
        }
        public void Detach(EngineObject resource) {
            iAttachTargetInvoker.Detach(this, resource);
        }
        public void Process(MusicDocument document) {
            iMusicRecognizerInvoker.Process(this, document, null);
        }
        public void Process(MusicDocument document, Progress progress) {
            iMusicRecognizerInvoker.Process(this, document, progress);
        }
        public new MusicRecognizer Acquire() {
            return (MusicRecognizer)base.Acquire();
        }
        internal unsafe MusicRecognizer(Engine engine, void* reference) : base(engine, reference) { }
        static MusicRecognizer() {
            iMusicRecognizerInvoker = new IMusicRecognizerInvoker();
            iAttachTargetInvoker = new IAttachTargetInvoker();
            com.gardetix.impl.music.ServiceInitializer.Initialize();
        }
    }
}
