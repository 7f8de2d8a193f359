/*
 * Native object type codes, running from 9000 through 9027 without a gap. ServiceInitializer
 * registers every member with EngineObjectFactory against the managed class of the matching name.
 * VO_MusicLedgerLine, 9021, has a type code here but no entry in VO_MUSIC_I.
 */
namespace com.gardetix.impl.music
{
    public enum VO_MUSIC_T
    {
        VO_MusicDocument = 9000,
        VO_MusicAlphabetKnowledge = 9001,
        VO_MusicGrammar = 9002,
        VO_MusicRecognizer = 9003,
        VO_MusicScore = 9004,
        VO_MusicPart = 9005,
        VO_MusicElement = 9006,
        VO_MusicDecoration = 9007,
        VO_MusicBar = 9008,
        VO_MusicClef = 9009,
        VO_MusicAccidental = 9010,
        VO_MusicKeySignature = 9011,
        VO_MusicAnnotation = 9012,
        VO_MusicTimeSignature = 9013,
        VO_MusicNote = 9014,
        VO_MusicHead = 9015,
        VO_MusicStem = 9016,
        VO_MusicBeam = 9017,
        VO_MusicDots = 9018,
        VO_MusicTie = 9019,
        VO_MusicSlur = 9020,
        VO_MusicLedgerLine = 9021,
        VO_MusicRest = 9022,
        VO_MusicChord = 9023,
        VO_MusicScratchOut = 9024,
        VO_MusicArpeggiate = 9025,
        VO_MusicTuplet = 9026,
        VO_MusicTupletBracket = 9027
    }
}
