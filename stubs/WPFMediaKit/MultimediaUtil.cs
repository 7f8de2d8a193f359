// Stand-in for WPFMediaKit's device list (WPFMediaKit.DirectShow.Controls.MultimediaUtil), which
// enumerates the machine's DirectShow video inputs. No camera can be had here: the list is empty.
namespace WPFMediaKit.DirectShow.Controls
{
    public static class MultimediaUtil
    {
        /// <summary>Names of the video input devices present; none in this stand-in.</summary>
        public static string[] VideoInputNames
        {
            get { return new string[0]; }
        }
    }
}
