using System.Runtime.InteropServices;

namespace com.gardetix.engine
{
    /// <summary>
    /// Called by the engine during a long operation (run, compile, process) with the work done so
    /// far and the total; returning false cancels the operation (CanceledException).
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe delegate bool Progress(int amountDone, int amountToDo, void* userParam);

    /// <summary>
    /// Number of points of a stroke read through GetFloatX and GetFloatY.
    /// </summary>
    public delegate uint GetPointCount();

    public delegate float GetFloatX(uint index);

    public delegate float GetFloatY(uint index);
}
