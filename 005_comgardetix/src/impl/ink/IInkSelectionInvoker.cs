/*
 * Wraps a native ink-selection interface. Each public method checks its managed arguments for null
 * and reads the engine and target pointers. It then looks up one function of interface IFACE
 * through Library.GetDelegateForInterfaceFunction, marshals its arguments into native structs or
 * length-delimited UTF-8 buffers, and calls that function. A false or null native result is handed
 * to Library.GetError with the engine pointer. The class keeps no state and fetches a fresh
 * delegate on every call, so its methods can be called in any order; selection changes pass the
 * SelectionModifier as its integer value.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;
using com.gardetix.ink;
using com.gardetix.geometry;
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.ink
{
  /// <summary>
  /// Holds no fields besides constants, so one instance can serve any number of targets and
  /// engines.
  /// </summary>
  public class IInkSelectionInvoker
  {
    /// <summary>
    /// Interface id passed together with a function index each time a native entry point is looked
    /// up.
    /// </summary>
    private const int IFACE = 3129;

    /// <summary>
    /// Function indexes within IFACE. Each method passes exactly one of them, and the delegate type
    /// it requests must match the signature of that native function.
    /// </summary>
    private const int GET_INK = 0;
    private const int PARSE = 1;
    private const int SELECT_INTERVAL = 2;
    private const int SELECT_TAG = 3;
    private const int SELECT_STROKE = 4;
    private const int SELECT_INTERVALS = 5;
    private const int ADJUST_TO_STROKE_BOUNDARIES = 6;
    private const int ADJUST_TO_TAG_BOUNDARIES = 7;
    private const int HIT_STROKE = 8;
    private const int HIT_TAG = 9;


    /// <summary>
    /// Calls the GET_INK function and wraps the returned native pointer in a new managed Ink bound
    /// to the target's engine. A null pointer is first reported through Library.GetError.
    /// </summary>
    public unsafe global::com.gardetix.ink.Ink GetInk(EngineObject target)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      // The engine pointer is read once and used three ways: for the lookup, as the first call
      // argument, and for error reporting. The engine always comes from target, never from another
      // argument.
      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      GetInkD getInk = Library.GetDelegateForInterfaceFunction<GetInkD>(c_engine, c_target, IFACE, GET_INK);
      void* ret = getInk(c_engine, c_target);
      if (ret == null)
      {
        Library.GetError(c_engine);
      }
      return new global::com.gardetix.ink.Ink(engine, ret);
    }

    /// <summary>
    /// Sends s to native code as a UTF-8 buffer along with the modifier. Nothing is returned, and a
    /// false result goes to Library.GetError.
    /// </summary>
    public unsafe void Parse(EngineObject target, string s, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (s == null)
      {
        throw new NullReferenceException("invalid s: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      ParseD parse = Library.GetDelegateForInterfaceFunction<ParseD>(c_engine, c_target, IFACE, PARSE);
      voString c_s = new voString();
      // The count is in bytes, not chars: "é" encodes to 2 bytes, so byteCount is 2 while s.Length
      // is 1.
      byte[] utf8_s = Encoding.UTF8.GetBytes(s);
      // Pins the array so the garbage collector cannot move it while native code reads through
      // bytes_1. The call has to stay inside this block because the pointer is not valid after it.
      fixed(byte* bytes_1 = utf8_s)
      {
        c_s.bytes = bytes_1;
        c_s.byteCount = (UIntPtr)utf8_s.Length;
        // The third argument, charset, is passed as null. The modifier is passed as its underlying
        // integer enum value.
        bool ret = parse(c_engine, c_target, null, &c_s, (int)modifier);
        if (!ret)
        {
          Library.GetError(c_engine);
        }
      }
    }

    /// <summary>
    /// Copies both endpoints of the interval field by field into a voInkInterval on the stack and
    /// passes its address. Stack locals do not move, so no fixed block is needed.
    /// </summary>
    public unsafe void SelectInterval(EngineObject target, InkInterval interval, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (interval == null)
      {
        throw new NullReferenceException("invalid interval: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectIntervalD selectInterval = Library.GetDelegateForInterfaceFunction<SelectIntervalD>(c_engine, c_target, IFACE, SELECT_INTERVAL);
      voInkInterval c_interval = new voInkInterval();
      c_interval.from.stroke = interval.from.stroke;
      c_interval.from.point = interval.from.point;
      // The native struct keeps this flag as a byte, so true becomes 1 and false becomes 0; the
      // same is done for the other endpoint.
      c_interval.from.included = interval.from.included ? (byte)1 : (byte)0;
      c_interval.to.stroke = interval.to.stroke;
      c_interval.to.point = interval.to.point;
      c_interval.to.included = interval.to.included ? (byte)1 : (byte)0;
      bool ret = selectInterval(c_engine, c_target, &c_interval, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Only the tag id and the integer modifier cross to native code, with no struct or string
    /// marshaling.
    /// </summary>
    public unsafe void SelectTag(EngineObject target, long tagId, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      SelectTagD selectTag = Library.GetDelegateForInterfaceFunction<SelectTagD>(c_engine, c_target, IFACE, SELECT_TAG);
      bool ret = selectTag(c_engine, c_target, tagId, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// The stroke is passed by its existing native reference rather than copied, so it has to be a
    /// live engine object when the call runs.
    /// </summary>
    public unsafe void SelectStroke(EngineObject target, EngineObject stroke, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (stroke == null)
      {
        throw new NullReferenceException("invalid stroke: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;
      void* c_stroke = stroke.NativeReference;

      SelectStrokeD selectStroke = Library.GetDelegateForInterfaceFunction<SelectStrokeD>(c_engine, c_target, IFACE, SELECT_STROKE);
      bool ret = selectStroke(c_engine, c_target, c_stroke, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Unlike SelectInterval, the intervals argument is passed as an opaque native object pointer,
    /// not copied into a struct.
    /// </summary>
    public unsafe void SelectIntervals(EngineObject target, EngineObject intervals, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (intervals == null)
      {
        throw new NullReferenceException("invalid intervals: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;
      void* c_intervals = intervals.NativeReference;

      SelectIntervalsD selectIntervals = Library.GetDelegateForInterfaceFunction<SelectIntervalsD>(c_engine, c_target, IFACE, SELECT_INTERVALS);
      bool ret = selectIntervals(c_engine, c_target, c_intervals, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// lengthRatio is passed unchanged as a float. No range check is done here, so any value,
    /// including a negative one, reaches native code as given.
    /// </summary>
    public unsafe void AdjustToStrokeBoundaries(EngineObject target, float lengthRatio)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      AdjustToStrokeBoundariesD adjustToStrokeBoundaries = Library.GetDelegateForInterfaceFunction<AdjustToStrokeBoundariesD>(c_engine, c_target, IFACE, ADJUST_TO_STROKE_BOUNDARIES);
      bool ret = adjustToStrokeBoundaries(c_engine, c_target, lengthRatio);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Encodes name and pins it the same way Parse does, then passes null for charset and
    /// overlapRatio unchanged.
    /// </summary>
    public unsafe void AdjustToTagBoundaries(EngineObject target, string name, float overlapRatio)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (name == null)
      {
        throw new NullReferenceException("invalid name: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      AdjustToTagBoundariesD adjustToTagBoundaries = Library.GetDelegateForInterfaceFunction<AdjustToTagBoundariesD>(c_engine, c_target, IFACE, ADJUST_TO_TAG_BOUNDARIES);
      voString c_name = new voString();
      byte[] utf8_name = Encoding.UTF8.GetBytes(name);
      fixed(byte* bytes_2 = utf8_name)
      {
        c_name.bytes = bytes_2;
        c_name.byteCount = (UIntPtr)utf8_name.Length;
        bool ret = adjustToTagBoundaries(c_engine, c_target, null, &c_name, overlapRatio);
        if (!ret)
        {
          Library.GetError(c_engine);
        }
      }
    }

    /// <summary>
    /// Copies the circle's centre and radius into a voCircle on the stack and passes its address
    /// with the modifier. Unlike HitTag, it returns nothing.
    /// </summary>
    public unsafe void HitStroke(EngineObject target, global::com.gardetix.geometry.Circle circle, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (circle == null)
      {
        throw new NullReferenceException("invalid circle: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      HitStrokeD hitStroke = Library.GetDelegateForInterfaceFunction<HitStrokeD>(c_engine, c_target, IFACE, HIT_STROKE);
      voCircle c_circle = new voCircle();
      c_circle.cx = circle.cx;
      c_circle.cy = circle.cy;
      c_circle.r = circle.r;
      bool ret = hitStroke(c_engine, c_target, &c_circle, (int)modifier);
      if (!ret)
      {
        Library.GetError(c_engine);
      }
    }

    /// <summary>
    /// Runs the tag hit test with name, circle and modifier, and returns the tag id that native
    /// code writes through a pointer out-parameter.
    /// </summary>
    public unsafe long HitTag(EngineObject target, string name, global::com.gardetix.geometry.Circle circle, global::com.gardetix.ink.SelectionModifier modifier)
    {
      if (target == null)
      {
        throw new NullReferenceException("invalid target: null is not allowed");
      }
      if (name == null)
      {
        throw new NullReferenceException("invalid name: null is not allowed");
      }
      if (circle == null)
      {
        throw new NullReferenceException("invalid circle: null is not allowed");
      }

      Engine engine = target.Engine;
      void* c_engine = engine.NativeReference;
      void* c_target = target.NativeReference;

      HitTagD hitTag = Library.GetDelegateForInterfaceFunction<HitTagD>(c_engine, c_target, IFACE, HIT_TAG);
      voString c_name = new voString();
      byte[] utf8_name = Encoding.UTF8.GetBytes(name);
      fixed(byte* bytes_3 = utf8_name)
      {
        c_name.bytes = bytes_3;
        c_name.byteCount = (UIntPtr)utf8_name.Length;
        voCircle c_circle = new voCircle();
        c_circle.cx = circle.cx;
        c_circle.cy = circle.cy;
        c_circle.r = circle.r;
        // Starts at -1, which is the value returned if the native call does not write it. It is
        // returned even after Library.GetError runs, if that call returns.
        long tagId = -1L;
        bool ret = hitTag(c_engine, c_target, null, &c_name, &c_circle, &tagId, (int)modifier);
        if (!ret)
        {
          Library.GetError(c_engine);
        }
        return tagId;
      }
    }


    /// <summary>
    /// Native entry-point signatures, all cdecl. U1 return marshaling reads the result as a
    /// one-byte bool, so a native 0 becomes false and any nonzero byte becomes true.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool AdjustToStrokeBoundariesD(void* engine, void* target, float lengthRatio);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool AdjustToTagBoundariesD(void* engine, void* target, void* charset, voString* name, float overlapRatio);

    /// <summary>
    /// Returns a raw pointer rather than a bool, so GetInk treats null as the failure signal.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private unsafe delegate void* GetInkD(void* engine, void* target);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool HitStrokeD(void* engine, void* target, voCircle* circle, int modifier);

    /// <summary>
    /// ptr_tagId is the out slot that HitTag reads after the call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool HitTagD(void* engine, void* target, void* charset, voString* name, voCircle* circle, long* ptr_tagId, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool ParseD(void* engine, void* target, void* charset, voString* str, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectIntervalD(void* engine, void* target, voInkInterval* interval, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectIntervalsD(void* engine, void* target, void* intervals, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectStrokeD(void* engine, void* target, void* stroke, int modifier);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return:MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool SelectTagD(void* engine, void* target, long tagId, int modifier);
  }
}
