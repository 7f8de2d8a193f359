/*
 * Wraps one native read-only interface to query a stroke format's channels (count, name, unit,
 * quantization, minimum, maximum) and its sample rate. Every method gets the engine and target
 * handles, resolves the native function by interface id and index, and then reads back a result.
 * Failure is signalled in several ways: false, a negative count or rate, or -1 for the uniform
 * flag. Each of these is passed to Library.GetError. String getters call native code twice, once
 * for the byte length and once to fill a managed buffer of that size. LookupChannel returns the
 * raw native result and makes no error check.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.ink {

  public class IInkStrokeFormatInvoker {
    /// <summary>
    /// IFACE is the interface id for every lookup here, and the constants after it are function
    /// indexes that must match the native slot order.
    /// </summary>
    private const int IFACE = 3122;
    private const int GET_CHANNEL_COUNT = 0;
    private const int GET_CHANNEL_NAME_AT = 1;
    private const int GET_CHANNEL_UNIT_AT = 2;
    private const int GET_CHANNEL_QUANTIZATION_AT = 3;
    private const int GET_CHANNEL_MIN_AT = 4;
    private const int GET_CHANNEL_MAX_AT = 5;
    private const int GET_SAMPLE_RATE = 6;
    private const int IS_SAMPLE_RATE_UNIFORM = 7;
    private const int LOOKUP_CHANNEL = 8;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int GetChannelCountD(void* engine, void* target);

    /// <summary>
    /// A negative native result counts as failure and goes to GetError; zero or more is returned as
    /// the channel count.
    /// </summary>
    public unsafe int GetChannelCount(com.gardetix.engine.EngineObject target) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      void* nativePlatform = target.Engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelCountD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelCountD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_COUNT);
       int nativeReturnCode = nativeFunction(nativePlatform, nativeTarget);
       if (nativeReturnCode < 0) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return nativeReturnCode;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool GetChannelNameAtD(void* engine, void* target, int index, void* charset, voString* name);

    /// <summary>
    /// Reads a channel name in two passes: for example, a first call reports byteCount 5, a 5-byte
    /// array is allocated and pinned, a second call fills it, and the bytes are decoded as UTF-8.
    /// </summary>
    public unsafe string GetChannelNameAt(com.gardetix.engine.EngineObject target, int index) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelNameAtD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelNameAtD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_NAME_AT);
      voString name = new voString();
      // With byteCount at 0 and bytes left at the struct default, the first call only reports how
      // many bytes the name needs.
      name.byteCount = (UIntPtr) 0;
      bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, null, &name);
      if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      // An empty name returns "" straight away and skips the second call and the allocation.
      if (name.byteCount == (UIntPtr) 0) {
        return "";
      } else {
        // The UIntPtr length is cast to int to size the array, so the buffer matches exactly what
        // the first call reported.
        byte[] nameBytes = new byte[(int)name.byteCount];
        fixed (byte* p_cName = nameBytes) {
          name.bytes = p_cName;
          // The second call writes into the pinned buffer, and the whole buffer is decoded without
          // searching for a terminator.
          nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, null, &name);
          if (!nativeReturnCode) {
            com.gardetix.impl.engine.Library.GetError(nativePlatform);
          }
          return System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool GetChannelUnitAtD(void* engine, void* target, int index, void* charset, voString* unit);

    /// <summary>
    /// Same two-pass length-then-fill pattern as GetChannelNameAt, applied to the channel's unit
    /// string.
    /// </summary>
    public unsafe string GetChannelUnitAt(com.gardetix.engine.EngineObject target, int index) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelUnitAtD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelUnitAtD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_UNIT_AT);
      voString unit = new voString();
      unit.byteCount = (UIntPtr) 0;
      bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, null, &unit);
      if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      if (unit.byteCount == (UIntPtr) 0) {
        return "";
      } else {
        byte[] unitBytes = new byte[(int)unit.byteCount];
        fixed (byte* p_cUnit = unitBytes) {
          unit.bytes = p_cUnit;
          nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, null, &unit);
          if (!nativeReturnCode) {
            com.gardetix.impl.engine.Library.GetError(nativePlatform);
          }
          return System.Text.Encoding.UTF8.GetString(unitBytes, 0, unitBytes.Length);
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool GetChannelQuantizationAtD(void* engine, void* target, int index, float* quantization);

    /// <summary>
    /// The value comes back through a pointer to a local, and 0f is what stays there if native code
    /// does not write it.
    /// </summary>
    public unsafe float GetChannelQuantizationAt(com.gardetix.engine.EngineObject target, int index) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelQuantizationAtD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelQuantizationAtD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_QUANTIZATION_AT);
      float quantization = 0f;
       bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, &quantization);
       if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return quantization;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool GetChannelMinAtD(void* engine, void* target, int index, float* min);

    /// <summary>
    /// Same out-pointer pattern as GetChannelQuantizationAt, for the channel's minimum.
    /// </summary>
    public unsafe float GetChannelMinAt(com.gardetix.engine.EngineObject target, int index) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelMinAtD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelMinAtD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_MIN_AT);
      float min = 0f;
       bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, &min);
       if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return min;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool GetChannelMaxAtD(void* engine, void* target, int index, float* max);

    /// <summary>
    /// Same out-pointer pattern, for the channel's maximum.
    /// </summary>
    public unsafe float GetChannelMaxAt(com.gardetix.engine.EngineObject target, int index) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetChannelMaxAtD nativeFunction = Library.GetDelegateForInterfaceFunction<GetChannelMaxAtD>(nativePlatform, nativeTarget, IFACE, GET_CHANNEL_MAX_AT);
      float max = 0f;
       bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, index, &max);
       if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return max;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate float GetSampleRateD(void* engine, void* target);

    /// <summary>
    /// The rate is returned directly as a float, and any negative value is treated as failure.
    /// </summary>
    public unsafe float GetSampleRate(com.gardetix.engine.EngineObject target) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      void* nativePlatform = target.Engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      GetSampleRateD nativeFunction = Library.GetDelegateForInterfaceFunction<GetSampleRateD>(nativePlatform, nativeTarget, IFACE, GET_SAMPLE_RATE);
       float nativeReturnCode = nativeFunction(nativePlatform, nativeTarget);
       if (nativeReturnCode < 0) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return nativeReturnCode;
    }

    /// <summary>
    /// The return is declared as int, not bool, so three states can be told apart: -1, 1 and
    /// everything else.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int IsSampleRateUniformD(void* engine, void* target);
    public unsafe bool IsSampleRateUniform(com.gardetix.engine.EngineObject target) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      void* nativePlatform = target.Engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      IsSampleRateUniformD nativeFunction = Library.GetDelegateForInterfaceFunction<IsSampleRateUniformD>(nativePlatform, nativeTarget, IFACE, IS_SAMPLE_RATE_UNIFORM);
       int nativeReturnCode = nativeFunction(nativePlatform, nativeTarget);
       // Only -1 goes to GetError; 1 gives true, and any other value such as 0 gives false.
       if (nativeReturnCode == -1) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      return nativeReturnCode == 1;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate int LookupChannelD(void* engine, void* target, void* charset, voString* name);
    /// <summary>
    /// Unlike the builder methods, a null name is rejected here with an explicit exception before
    /// encoding.
    /// </summary>
    public unsafe int LookupChannel(com.gardetix.engine.EngineObject target, string name) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
        if (name == null) {
          throw new NullReferenceException("invalid name: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      LookupChannelD nativeFunction = Library.GetDelegateForInterfaceFunction<LookupChannelD>(nativePlatform, nativeTarget, IFACE, LOOKUP_CHANNEL);
      voString cName = new voString();
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        // The native index is returned as is, and no result of this call is passed to GetError.
        int nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName);
        return nativeReturnCode;
      }
    }

    #pragma warning restore
  }

}
