using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.configurationmanager
{
    /// <summary>
    /// Native callback called once per listed string; returning false stops the list.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe delegate bool voStringListCallback(void* engine, void* charset, voString* item, void* userParam);
}
