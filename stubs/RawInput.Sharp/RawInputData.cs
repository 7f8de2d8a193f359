// Stand-in for RawInput.Sharp (namespace Linearstar.Windows.RawInput): reading the report that a
// WM_INPUT message's lParam points at, through user32's GetRawInputData. Only the members
// HidService calls: the header's device type and, for a HID device, the raw report bytes.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Linearstar.Windows.RawInput
{
    public enum RawInputDeviceType
    {
        Hid = 2,
    }

    public struct RawInputHeader
    {
        public RawInputHeader(RawInputDeviceType type)
        {
            Type = type;
        }

        public RawInputDeviceType Type { get; }
    }

    public class RawInputData
    {
        const uint RID_INPUT = 0x10000003;

        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetRawInputData(IntPtr hRawInput, uint command, byte[] data, ref uint size, uint headerSize);

        protected RawInputData(RawInputHeader header)
        {
            Header = header;
        }

        public RawInputHeader Header { get; }

        public static RawInputData FromHandle(IntPtr lParam)
        {
            // RAWINPUTHEADER: dwType, dwSize, then two pointer-sized handles (hDevice, wParam).
            uint headerSize = (uint)(8 + 2 * IntPtr.Size);
            uint size = 0;
            GetRawInputData(lParam, RID_INPUT, null, ref size, headerSize);
            var buffer = new byte[size];
            if (GetRawInputData(lParam, RID_INPUT, buffer, ref size, headerSize) != size)
                throw new Win32Exception();

            var header = new RawInputHeader((RawInputDeviceType)BitConverter.ToInt32(buffer, 0));
            if (header.Type != RawInputDeviceType.Hid)
                return new RawInputData(header);

            // RAWHID: dwSizeHid (bytes per report), dwCount (reports), then the reports themselves.
            int offset = (int)headerSize;
            int reportSize = BitConverter.ToInt32(buffer, offset);
            int count = BitConverter.ToInt32(buffer, offset + 4);
            var raw = new byte[reportSize * count];
            Array.Copy(buffer, offset + 8, raw, 0, raw.Length);
            return new RawInputHidData(header, new RawHid(raw));
        }
    }

    public class RawInputHidData : RawInputData
    {
        public RawInputHidData(RawInputHeader header, RawHid hid) : base(header)
        {
            Hid = hid;
        }

        public RawHid Hid { get; }
    }

    public class RawHid
    {
        public RawHid(byte[] rawData)
        {
            RawData = rawData;
        }

        // Every report of the message, one after another.
        public byte[] RawData { get; }
    }
}
