// Stand-in for the board maker's USB library (Calibration.AccessUSB), which talks to the pen
// board's calibration device. The device can't be had here: this stand-in opens no device and
// always reports that none is open.
namespace Calibration
{
    public class AccessUSB
    {
        public bool DeviceOpened { get; private set; }

        public void OpenDevice(ushort vid, ushort pid)
        {
            DeviceOpened = false;
        }

        public void CloseDevice()
        {
            DeviceOpened = false;
        }
    }
}
