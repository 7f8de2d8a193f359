// Stand-in for the smart pen maker's SDK (TQLComm): one sample of the pen on a page, and the
// pen's LED colours.
namespace TQLComm
{
    public enum DotType
    {
        PEN_DOWN,
        PEN_MOVE,
        PEN_UP,
    }

    public class Dot
    {
        // Position in whole page units, with hundredths in fx and fy.
        public int x;
        public int y;
        public int fx;
        public int fy;
        // Pressure, 0 to 1023.
        public int force;
        public DotType type;
        public int pageId;
        public int sectionId;
        public int ownerId;
        public int noteId;

        public Dot()
        {
        }

        public Dot(Dot dot)
        {
            x = dot.x;
            y = dot.y;
            fx = dot.fx;
            fy = dot.fy;
            force = dot.force;
            type = dot.type;
            pageId = dot.pageId;
            sectionId = dot.sectionId;
            ownerId = dot.ownerId;
            noteId = dot.noteId;
        }
    }

    public static class PenColor
    {
        public const short Black = 0;
        public const short Red = 1;
        public const short Green = 2;
        public const short Blue = 3;
        public const short Yellow = 4;
        public const short Magenta = 5;
        public const short Cyan = 6;
    }
}
