/*
 * Native interface identifiers, which the invokers pass as the interface argument to
 * Library.GetDelegateForInterfaceFunction. They start at 9050, apart from the type codes in
 * VO_MUSIC_T that start at 9000. No member takes 9051.
 */
namespace com.gardetix.impl.music
{
    public enum VO_MUSIC_I
    {
        VO_IMusicDocument = 9050,
        VO_IMusicRecognizer = 9052,
        VO_IMusicScore = 9053,
        VO_IMusicPart = 9054,
        VO_IMusicElement = 9055,
        VO_IMusicDecoration = 9056,
        VO_IMusicBar = 9057,
        VO_IMusicClef = 9058,
        VO_IMusicAccidental = 9059,
        VO_IMusicKeySignature = 9060,
        VO_IMusicAnnotation = 9061,
        VO_IMusicTimeSignature = 9062,
        VO_IMusicNote = 9063,
        VO_IMusicHead = 9064,
        VO_IMusicStem = 9065,
        VO_IMusicBeam = 9066,
        VO_IMusicDots = 9067,
        VO_IMusicTie = 9068,
        VO_IMusicSlur = 9069,
        VO_IMusicRest = 9070,
        VO_IMusicChord = 9071,
        VO_IMusicScratchOut = 9072,
        VO_IMusicArpeggiate = 9073,
        VO_IMusicTuplet = 9074,
        VO_IMusicTupletBracket = 9075
    }
}
