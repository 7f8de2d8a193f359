/*
 * Pairs each VO_MUSIC_T type code with a managed class in EngineObjectFactory, and each
 * VO_MUSIC_ERR code with an exception type in ExceptionFactory. All of this runs in the static
 * constructor. Calling the empty Initialize method is enough to trigger it, since the runtime runs
 * a static constructor before the first access to a static member. The private constructor means
 * no instances of the class are created.
 */
using com.gardetix.impl.engine;
using com.gardetix.music;

namespace com.gardetix.impl.music
{
    public sealed class ServiceInitializer
    {

        /// <summary>
        /// Has no body of its own; its first call makes the static constructor run, and later calls
        /// do nothing more.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Runs at most once, registering all 28 type codes and all three error codes in the order
        /// their enums declare them.
        /// </summary>
        static ServiceInitializer()
        {
            // Enum values are cast to int for the factory, so VO_MusicDocument is registered under
            // 9000 and VO_MusicTupletBracket under 9027.
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicDocument, typeof(MusicDocument));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicAlphabetKnowledge, typeof(MusicAlphabetKnowledge));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicGrammar, typeof(MusicGrammar));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicRecognizer, typeof(MusicRecognizer));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicScore, typeof(MusicScore));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicPart, typeof(MusicPart));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicElement, typeof(MusicElement));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicDecoration, typeof(MusicDecoration));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicBar, typeof(MusicBar));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicClef, typeof(MusicClef));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicAccidental, typeof(MusicAccidental));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicKeySignature, typeof(MusicKeySignature));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicAnnotation, typeof(MusicAnnotation));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicTimeSignature, typeof(MusicTimeSignature));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicNote, typeof(MusicNote));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicHead, typeof(MusicHead));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicStem, typeof(MusicStem));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicBeam, typeof(MusicBeam));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicDots, typeof(MusicDots));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicTie, typeof(MusicTie));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicSlur, typeof(MusicSlur));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicLedgerLine, typeof(MusicLedgerLine));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicRest, typeof(MusicRest));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicChord, typeof(MusicChord));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicScratchOut, typeof(MusicScratchOut));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicArpeggiate, typeof(MusicArpeggiate));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicTuplet, typeof(MusicTuplet));
            EngineObjectFactory.Register((int)VO_MUSIC_T.VO_MusicTupletBracket, typeof(MusicTupletBracket));
            // Error codes map to exception types the same way, for example 50790402 to
            // MissingMusicStaffException.
            ExceptionFactory.Register((int)VO_MUSIC_ERR.VO_MISSING_MUSIC_ALPHABET_KNOWLEDGE, typeof(MissingMusicAlphabetKnowledgeException));
            ExceptionFactory.Register((int)VO_MUSIC_ERR.VO_MISSING_MUSIC_GRAMMAR, typeof(MissingMusicGrammarException));
            ExceptionFactory.Register((int)VO_MUSIC_ERR.VO_MISSING_MUSIC_STAFF, typeof(MissingMusicStaffException));
        }

        /// <summary>
        /// Private, so no other code can create an instance; the class is reached only through its
        /// static members.
        /// </summary>
        private ServiceInitializer()
        {
        }
    }

}
