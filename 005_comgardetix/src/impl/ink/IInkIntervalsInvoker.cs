/*
 * Gives managed code access to the native ink-interval functions. Each public method receives an
 * EngineObject, whose engine and native reference address the call. Every method follows the same
 * path. It rejects a null target, resolves a Cdecl delegate from
 * Library.GetDelegateForInterfaceFunction using the interface id IFACE and a per-function index,
 * and invokes it with the native engine and target pointers. When the native result carries its
 * failure value, it calls Library.GetError on that engine. It then turns the raw result into a
 * managed object or value. The class holds only constants, so no state is shared between calls.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.ink;

namespace com.gardetix.impl.ink
{

	public class IInkIntervalsInvoker
	{
		/// <summary>
		/// Interface id sent with every delegate lookup; paired with one of the indices below, it
		/// selects the native function the delegate binds to.
		/// </summary>
		const int IFACE = 3127;

		const int TO_SEGMENT = 0;
		const int GET_INTERVAL_COUNT = 1;
		const int GET_INTERVAL_AT = 2;
		const int LOOKUP = 3;
		const int INTERSECTS = 4;

		public InkSegment ToSegment(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				// The result is a raw pointer to a native object; null is its failure value and is
				// reported through Library.GetError on the native engine.
				var f = Library.GetDelegateForInterfaceFunction<ToSegmentD>(nativeEngine, nativeTarget, IFACE, TO_SEGMENT);
				var result = f(nativeEngine, nativeTarget);
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				// Use the Factory instead of `new InkSegment(....)` to be sure
				// the created object is of the correct type (i.e. class).
				return (InkSegment) EngineObjectFactory.Create(engine, result);
			}
		}

		public int GetIntervalCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetIntervalCountD>(engine, nativeTarget, IFACE, GET_INTERVAL_COUNT);
				int result = f(engine, nativeTarget);
				// Only a negative count is treated as failure; zero is a valid result and is
				// returned unchanged.
				if (result < 0)
				{
					Library.GetError(engine);
				}
				return result;
			}
		}

		public InkInterval GetIntervalAt(EngineObject target, int index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetIntervalAtD>(nativeEngine, nativeTarget, IFACE, GET_INTERVAL_AT);
				// Zero-initialized local whose address is handed to the native call as the place
				// for the interval; it lives on the stack, so no pinning is needed.
				voInkInterval interval = new voInkInterval();
				var result = f(nativeEngine, nativeTarget, index, &interval);
				if (!result)
				{
					Library.GetError(nativeEngine);
				}
				// Native cursors carry included as a byte, so any nonzero value (1, or 255) reads
				// as true and only 0 reads as false.
				var begin = new InkCursor(interval.from.stroke, interval.from.point, interval.from.included != 0);
				var end = new InkCursor(interval.to.stroke, interval.to.point, interval.to.included != 0);
				return new InkInterval(begin, end);
			}
		}

		public unsafe Boolean Lookup(EngineObject target, InkCursor cursor, int* index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (index == null)
				throw new NullReferenceException("invalid index: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<LookupD>(nativeEngine, nativeTarget, IFACE, LOOKUP);
				// Copies the managed cursor into the native layout, encoding included as a byte:
				// true gives 1, false gives 0.
				voInkCursor c = new voInkCursor();
				c.stroke = cursor.stroke;
				c.point = cursor.point;
				c.included = (byte)(cursor.included ? 1 : 0);
				var result = f(nativeEngine, nativeTarget, &c, index);
				// The native result has three outcomes: 1 makes the method return true, -1 is
				// failure and goes to GetError, and any other value, such as 0, returns false.
				if (result == -1) {
					Library.GetError(nativeEngine);
				}
				return result == 1;
			}
		}

		public unsafe Boolean Intersects(EngineObject target, EngineObject other, byte* equals)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (other == null)
				throw new NullReferenceException("invalid other: null is not allowed");
			if (equals == null)
				throw new NullReferenceException("invalid other: equals is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;
				var nativeOther = other.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<IntersectsD>(nativeEngine, nativeTarget, IFACE, INTERSECTS);
				// equals is handed to the native function as given; the return value is read
				// exactly as in Lookup, where only 1 gives true and -1 calls GetError.
				var result = f(nativeEngine, nativeTarget, nativeOther, equals);
				if (result == -1) {
					Library.GetError(nativeEngine);
				}
				return result == 1;
			}
		}
        #region Native Bindings Interaction Declarations

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* ToSegmentD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetIntervalCountD(void* engine, void* target);
		/// <summary>
		/// U1 marshals the return as a one-byte bool instead of the default four-byte Win32 BOOL,
		/// so the managed side reads a single byte.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetIntervalAtD(void* engine, void* target, int index, voInkInterval* interval);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int LookupD(void* engine, void* target, voInkCursor* cursor, int* index);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int IntersectsD(void* engine, void* target, void* other, byte* equals);

        #endregion
    }

}
