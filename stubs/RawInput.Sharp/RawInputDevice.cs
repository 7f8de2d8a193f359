// Stand-in for RawInput.Sharp (namespace Linearstar.Windows.RawInput), the Win32 raw-input
// wrapper, which no registry here serves. Only the members HidService calls: registering a HID
// usage for WM_INPUT through user32's RegisterRawInputDevices.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Linearstar.Windows.RawInput
{
    public struct HidUsageAndPage
    {
        public HidUsageAndPage(ushort usagePage, ushort usage)
        {
            UsagePage = usagePage;
            Usage = usage;
        }

        public ushort UsagePage { get; }

        public ushort Usage { get; }
    }

    [Flags]
    public enum RawInputDeviceFlags
    {
        // RIDEV_INPUTSINK: reports reach the target window even when it is not in the foreground.
        InputSink = 0x100,
    }

    public static class RawInputDevice
    {
        [StructLayout(LayoutKind.Sequential)]
        struct RAWINPUTDEVICE
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public uint dwFlags;
            public IntPtr hwndTarget;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, uint count, uint size);

        public static void RegisterDevice(HidUsageAndPage usageAndPage, RawInputDeviceFlags flags, IntPtr hWndTarget)
        {
            var device = new RAWINPUTDEVICE
            {
                usUsagePage = usageAndPage.UsagePage,
                usUsage = usageAndPage.Usage,
                dwFlags = (uint)flags,
                hwndTarget = hWndTarget,
            };
            if (!RegisterRawInputDevices(new[] { device }, 1, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE))))
                throw new Win32Exception();
        }
    }
}
