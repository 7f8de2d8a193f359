/*
 * Wraps one native builder interface so managed code can define a stroke format channel by channel
 * and then produce or parse an InkStrokeFormat. Each wrapper takes the native engine handle and
 * the target's handle from the managed EngineObject, then resolves a Cdecl function pointer by
 * interface id and function index through Library.GetDelegateForInterfaceFunction. Strings go to
 * native code as UTF-8 byte spans in a voString, with the bytes pinned only for the length of the
 * call. A false or null native result is passed to Library.GetError with the engine handle.
 * ParseStrokeFormat needs only an engine and no existing target.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.ink {

  public class IInkStrokeFormatBuilderInvoker {
    /// <summary>
    /// IFACE is the interface id passed to every function lookup in this class, and the constants
    /// after it are function indexes within that interface, so each must match the slot the native
    /// side exposes for that operation.
    /// </summary>
    private const int IFACE = 3123;
    private const int CLEAR = 0;
    private const int ADD_CHANNEL = 1;
    private const int SET_CHANNEL_UNIT = 2;
    private const int SET_CHANNEL_QUANTIZATION = 3;
    private const int SET_CHANNEL_MIN = 4;
    private const int SET_CHANNEL_MAX = 5;
    private const int SET_SAMPLE_RATE = 6;
    private const int CREATE_STROKE_FORMAT = 7;
    private const int PARSE_STROKE_FORMAT = 8;

    /// <summary>
    /// The native return is marshalled as a one-byte bool (U1); true means success.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool ClearD(void* engine, void* target);
    public unsafe void Clear(com.gardetix.engine.EngineObject target) {
        // Null is rejected here before target.Engine is read, so a null target fails with this
        // message and not a bare dereference error.
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      void* nativePlatform = target.Engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      // The delegate is resolved again on every call; this class keeps no cache and no state of
      // its own.
      ClearD nativeFunction = Library.GetDelegateForInterfaceFunction<ClearD>(nativePlatform, nativeTarget, IFACE, CLEAR);
       bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget);
       if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool AddChannelD(void* engine, void* target, void* charset, voString* name);

    /// <summary>
    /// Adds a channel under the given name; the name crosses to native code as UTF-8 bytes with an
    /// explicit length and no terminator.
    /// </summary>
    public unsafe void AddChannel(com.gardetix.engine.EngineObject target, string name) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      AddChannelD nativeFunction = Library.GetDelegateForInterfaceFunction<AddChannelD>(nativePlatform, nativeTarget, IFACE, ADD_CHANNEL);
      voString cName = new voString();
      // A null name makes Encoding.UTF8.GetBytes throw ArgumentNullException, so that case never
      // reaches native code.
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      // Pinning keeps the array from moving while native code reads through the pointer, so the
      // call must stay inside this block; for an empty name C# gives a null pointer, and the byte
      // count of 0 goes with it.
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        // The count is in bytes, not characters: "pressure" gives 8, while a name with non-ASCII
        // letters gives more bytes than characters.
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        // The charset argument is passed as null in every string call in this class.
        bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName);
        if (!nativeReturnCode) {
          com.gardetix.impl.engine.Library.GetError(nativePlatform);
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool SetChannelUnitD(void* engine, void* target, void* charset, voString* name, voString* unit);

    /// <summary>
    /// Sets the unit of a named channel; the name and the unit are each encoded separately, so a
    /// unit of "µm" is 3 bytes because 'µ' takes 2 bytes in UTF-8.
    /// </summary>
    public unsafe void SetChannelUnit(com.gardetix.engine.EngineObject target, string name, string unit) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      SetChannelUnitD nativeFunction = Library.GetDelegateForInterfaceFunction<SetChannelUnitD>(nativePlatform, nativeTarget, IFACE, SET_CHANNEL_UNIT);
      voString cName = new voString();
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      voString cUnit = new voString();
      byte[] cUnitBytes = System.Text.Encoding.UTF8.GetBytes(unit);
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        // The fixed blocks are nested so that both buffers stay pinned during the single native
        // call that reads them.
        fixed (byte* p_cUnit = cUnitBytes) {
          cUnit.bytes = p_cUnit;
          cUnit.byteCount = (UIntPtr) cUnitBytes.Length;
          bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName, &cUnit);
          if (!nativeReturnCode) {
            com.gardetix.impl.engine.Library.GetError(nativePlatform);
          }
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool SetChannelQuantizationD(void* engine, void* target, void* charset, voString* name, float value);

    /// <summary>
    /// Passes the quantization as a plain float by value, with the channel chosen by name.
    /// </summary>
    public unsafe void SetChannelQuantization(com.gardetix.engine.EngineObject target, string name, float value) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      SetChannelQuantizationD nativeFunction = Library.GetDelegateForInterfaceFunction<SetChannelQuantizationD>(nativePlatform, nativeTarget, IFACE, SET_CHANNEL_QUANTIZATION);
      voString cName = new voString();
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName, value);
        if (!nativeReturnCode) {
          com.gardetix.impl.engine.Library.GetError(nativePlatform);
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool SetChannelMinD(void* engine, void* target, void* charset, voString* name, float value);

    /// <summary>
    /// Same pattern as SetChannelQuantization, with the value taken as the channel's minimum.
    /// </summary>
    public unsafe void SetChannelMin(com.gardetix.engine.EngineObject target, string name, float value) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      SetChannelMinD nativeFunction = Library.GetDelegateForInterfaceFunction<SetChannelMinD>(nativePlatform, nativeTarget, IFACE, SET_CHANNEL_MIN);
      voString cName = new voString();
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName, value);
        if (!nativeReturnCode) {
          com.gardetix.impl.engine.Library.GetError(nativePlatform);
        }
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool SetChannelMaxD(void* engine, void* target, void* charset, voString* name, float value);

    /// <summary>
    /// Same pattern again, with the value taken as the channel's maximum.
    /// </summary>
    public unsafe void SetChannelMax(com.gardetix.engine.EngineObject target, string name, float value) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      SetChannelMaxD nativeFunction = Library.GetDelegateForInterfaceFunction<SetChannelMaxD>(nativePlatform, nativeTarget, IFACE, SET_CHANNEL_MAX);
      voString cName = new voString();
      byte[] cNameBytes = System.Text.Encoding.UTF8.GetBytes(name);
      fixed (byte* p_cName = cNameBytes) {
        cName.bytes = p_cName;
        cName.byteCount = (UIntPtr) cNameBytes.Length;
        bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, null, &cName, value);
        if (!nativeReturnCode) {
          com.gardetix.impl.engine.Library.GetError(nativePlatform);
        }
      }
    }

    /// <summary>
    /// The uniform parameter has no MarshalAs attribute, so it uses the default bool marshalling, a
    /// 4-byte value, unlike the 1-byte return.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe delegate bool SetSampleRateD(void* engine, void* target, float rate, bool uniform);
    /// <summary>
    /// Sends the rate and the uniform flag together in a single call, with no string marshalling.
    /// </summary>
    public unsafe void SetSampleRate(com.gardetix.engine.EngineObject target, float rate, bool uniform) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      SetSampleRateD nativeFunction = Library.GetDelegateForInterfaceFunction<SetSampleRateD>(nativePlatform, nativeTarget, IFACE, SET_SAMPLE_RATE);
       bool nativeReturnCode = nativeFunction(nativePlatform, nativeTarget, rate, uniform);
       if (!nativeReturnCode) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void* CreateStrokeFormatD(void* engine, void* target);

    /// <summary>
    /// Builds a format from the settings made so far on the target; the native call returns a
    /// pointer instead of a bool.
    /// </summary>
    public unsafe com.gardetix.ink.InkStrokeFormat CreateStrokeFormat(com.gardetix.engine.EngineObject target) {
        if (target == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      com.gardetix.engine.Engine engine = target.Engine;
      void* nativePlatform = engine.NativeReference;
      void* nativeTarget = target.NativeReference;
      CreateStrokeFormatD nativeFunction = Library.GetDelegateForInterfaceFunction<CreateStrokeFormatD>(nativePlatform, nativeTarget, IFACE, CREATE_STROKE_FORMAT);
       void* nativeReturnCode = nativeFunction(nativePlatform, nativeTarget);
       // A null pointer is the failure signal for this call.
       if ((nativeReturnCode == null)) {
        com.gardetix.impl.engine.Library.GetError(nativePlatform);
      }
      // The new wrapper gets the target's engine, so it shares the same engine as the builder.
      return new com.gardetix.ink.InkStrokeFormat(engine, (void*) nativeReturnCode);
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void* ParseStrokeFormatD(void* engine, void* charset, voString* str);

    /// <summary>
    /// Parses a format from text, so it takes an engine rather than a builder target; the null
    /// check covers the engine, although its message says target.
    /// </summary>
    public unsafe com.gardetix.ink.InkStrokeFormat ParseStrokeFormat(com.gardetix.engine.Engine engine, string s) {
        if (engine == null) {
          throw new NullReferenceException("invalid target: null is not allowed");
        }
      void* nativePlatform = engine.NativeReference;
      // This lookup overload takes no target handle, and the native function is called with only
      // the engine, the charset and the string.
      ParseStrokeFormatD nativeFunction = Library.GetDelegateForInterfaceFunction<ParseStrokeFormatD>(nativePlatform, IFACE, PARSE_STROKE_FORMAT);
      voString cs = new voString();
      byte[] csBytes = System.Text.Encoding.UTF8.GetBytes(s);
      fixed (byte* p_cs = csBytes) {
        cs.bytes = p_cs;
        cs.byteCount = (UIntPtr) csBytes.Length;
        void* nativeReturnCode = nativeFunction(nativePlatform, null, &cs);
        if ((nativeReturnCode == null)) {
          com.gardetix.impl.engine.Library.GetError(nativePlatform);
        }
        // The wrapper is built from the returned handle while still inside the fixed block; the
        // pinned text is only needed for the call itself.
        return new com.gardetix.ink.InkStrokeFormat(engine, (void*) nativeReturnCode);
      }
    }

    #pragma warning restore
  }

}
