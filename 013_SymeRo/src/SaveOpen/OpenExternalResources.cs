/*
 * Binds the native DocConvert export of EnumDevices.dll, taking a source path and a destination
 * path.
 */
using System.Runtime.InteropServices;

namespace SymeRo.SaveOpen
{
    public class OpenExternalResources
    {
        [DllImport("EnumDevices.dll", EntryPoint = "DocConvert", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DocConvert(string openAddress, string DepositAddress);



    }
}
