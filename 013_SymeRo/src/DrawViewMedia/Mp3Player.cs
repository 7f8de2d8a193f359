/*
 * Gets an audio file's length through the Windows media control interface. Duration opens the file
 * under a fresh alias, asks for its length, parses the reply and closes the alias even when the
 * query or the parse fails. Send throws on any nonzero error code.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// Reads an audio file through the Windows media control interface; Duration (milliseconds)
    /// throws when the file can't be opened or read.
    /// </summary>
    public class Mp3Player
    {
        [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
        private static extern int mciSendString(string command, StringBuilder returnValue, int returnLength, IntPtr callback);

        public string FileName { get; set; }

        public int Duration
        {
            get
            {
                // A new GUID per read means no two reads ever share a device alias.
                string alias = "probe" + Guid.NewGuid().ToString("N");
                Send("open \"" + FileName + "\" type mpegvideo alias " + alias, null);
                try
                {
                    StringBuilder length = new StringBuilder(64);
                    Send("status " + alias + " length", length);
                    return int.Parse(length.ToString());
                }
                finally
                {
                    // Sent directly rather than through Send, so an error on close never throws
                    // and never replaces an exception already raised in the try.
                    mciSendString("close " + alias, null, 0, IntPtr.Zero);
                }
            }
        }

        private static void Send(string command, StringBuilder result)
        {
            // With no reply buffer, a length of 0 is passed.
            int error = mciSendString(command, result, result == null ? 0 : result.Capacity, IntPtr.Zero);
            if (error != 0)
                throw new InvalidOperationException("MCI error " + error + ": " + command);
        }
    }
}
