/*
 * Holds two 16-bit unsigned values, PID and VID, each starting at 0 and stored as set, without
 * checks.
 */
using System.Windows;

namespace DrawView_CommonLib
{
    public class PIDVID
    {
        private ushort _PID = 0;
        private ushort _VID = 0;
        public ushort PID
        {
          get { return _PID; }
          set { _PID = value; }
        }
        public ushort VID
        {
          get { return _VID; }
          set { _VID = value; }
        }
    }

}
