/*
 * Exposes five native functions of one engine interface as managed calls on an EngineObject. Each
 * public method first rejects a null target. It then reads the native references of the target's
 * engine and of the target, asks Library for a cdecl delegate bound to IFACE and a function index,
 * and calls it. Results come back in one of two shapes. One is a bool success flag, with any value
 * written through a pointer. The other is an int that is cast to DecorationType. A false flag or a
 * negative int is passed to Library.GetError together with the engine reference. The class keeps
 * no state beyond constants, so calls can happen in any order.
 */
namespace com.gardetix.impl.ink
{
  using System;
  using System.Runtime.InteropServices;

  using com.gardetix.engine;
  using com.gardetix.impl.engine;

  using com.gardetix.geometry;
  using com.gardetix.ink;


  public class IPrimitiveInvoker
  {
    /// <summary>
    /// IFACE together with one of the indices below selects the native function that
    /// GetDelegateForInterfaceFunction returns; each public method uses exactly one index.
    /// </summary>
    private const int IFACE = 3134;
    private const int GET_DATA = 0;
    private const int GET_FIRST_DECORATION = 1;
    private const int GET_FIRST_TANGENT_ANGLE = 2;
    private const int GET_LAST_DECORATION = 3;
    private const int GET_LAST_TANGENT_ANGLE = 4;

    public IPrimitiveInvoker()
    {
    }

    /// <summary>
    /// I1 marshals the native return as a one-byte bool instead of the default four-byte BOOL, so
    /// the native function must return a single byte.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private unsafe delegate bool GetDataD(void* engine, void* target, void* data, UIntPtr sizeOfData);

    /// <summary>
    /// The caller owns data and must supply a buffer of at least sizeOfData bytes; the pointer and
    /// size are passed through unchanged.
    /// </summary>
    public unsafe void GetData(EngineObject target, void* data, int sizeOfData)
    {
      // Checked before target.Engine is read, so a null target fails here with a clear message
      // rather than inside the property access.
      if (target == null) { throw new NullReferenceException("invalid target: null is not allowed"); }

      Engine engine = target.Engine;

      void* engineReference = engine.NativeReference;
      void* targetReference = target.NativeReference;

      // The delegate is looked up again on every call, using both the engine and target
      // references.
      GetDataD invoker =
        Library.GetDelegateForInterfaceFunction<GetDataD>(engineReference,
                                                          targetReference,
                                                          IFACE,
                                                          GET_DATA);

      // sizeOfData is widened to UIntPtr to match the delegate's size parameter.
      bool result = invoker(engineReference, targetReference, data, (UIntPtr)sizeOfData);
      if (!result)
      {
        Library.GetError(engineReference);
      }
    }

    /// <summary>
    /// Signals failure with a negative return, while a non-negative return carries the decoration
    /// value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate int GetFirstDecorationD(void* engine,
                                          void* target);

    public unsafe DecorationType GetFirstDecoration(EngineObject target)
    {
      if (target == null) { throw new NullReferenceException("invalid target: null is not allowed"); }

      Engine engine = target.Engine;

      void* engineReference = engine.NativeReference;
      void* targetReference = target.NativeReference;

      GetFirstDecorationD invoker =
        Library.GetDelegateForInterfaceFunction<GetFirstDecorationD>(engineReference,
                                                                     targetReference,
                                                                     IFACE,
                                                                     GET_FIRST_DECORATION);

      int result = invoker(engineReference,
                           targetReference);
      // For example, -1 is routed to GetError, while 0 falls through and becomes
      // (DecorationType)0.
      if (result < 0)
      {
        Library.GetError(engineReference);
      }

      return (DecorationType)result;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private unsafe delegate bool GetFirstTangentAngleD(void* engine,
                                        void* target,
                                        float* angle);

    /// <summary>
    /// Works like GetLastTangentAngle but calls the function at GET_FIRST_TANGENT_ANGLE.
    /// </summary>
    public unsafe float GetFirstTangentAngle(EngineObject target)
    {
      if (target == null) { throw new NullReferenceException("invalid target: null is not allowed"); }

      Engine engine = target.Engine;

      void* engineReference = engine.NativeReference;
      void* targetReference = target.NativeReference;

      GetFirstTangentAngleD invoker =
        Library.GetDelegateForInterfaceFunction<GetFirstTangentAngleD>(engineReference,
                                                                       targetReference,
                                                                       IFACE,
                                                                       GET_FIRST_TANGENT_ANGLE);

      // angle is a stack local, so its address can be taken without fixed; if the native call
      // leaves it untouched, 0 is returned.
      float angle = 0;
      bool result = invoker(engineReference, targetReference, &angle);
      if (!result)
      {
        Library.GetError(engineReference);
      }

      return angle;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate int GetLastDecorationD(void* engine, void* target);

    /// <summary>
    /// Mirrors GetFirstDecoration, but uses the GET_LAST_DECORATION index.
    /// </summary>
    public unsafe DecorationType GetLastDecoration(EngineObject target)
    {
      if (target == null) { throw new NullReferenceException("invalid target: null is not allowed"); }

      Engine engine = target.Engine;

      void* engineReference = engine.NativeReference;
      void* targetReference = target.NativeReference;

      GetLastDecorationD invoker =
        Library.GetDelegateForInterfaceFunction<GetLastDecorationD>(engineReference,
                                                                    targetReference,
                                                                    IFACE,
                                                                    GET_LAST_DECORATION);

      int result = invoker(engineReference, targetReference);
      if (result < 0)
      {
        Library.GetError(engineReference);
      }

      return (DecorationType)result;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private unsafe delegate bool GetLastTangentAngleD(void* engine, void* target, float* angle);

    public unsafe float GetLastTangentAngle(EngineObject target)
    {
      if (target == null) { throw new NullReferenceException("invalid target: null is not allowed"); }

      Engine engine = target.Engine;

      void* engineReference = engine.NativeReference;
      void* targetReference = target.NativeReference;

      GetLastTangentAngleD invoker =
        Library.GetDelegateForInterfaceFunction<GetLastTangentAngleD>(engineReference,
                                                                      targetReference,
                                                                      IFACE,
                                                                      GET_LAST_TANGENT_ANGLE);

      float angle = 0;
      // The native function writes the angle through the pointer and returns a success flag.
      bool result = invoker(engineReference, targetReference, &angle);
      if (!result)
      {
        Library.GetError(engineReference);
      }

      return angle;
    }
  }
}
