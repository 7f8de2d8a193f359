/*
 * Reads strokes out of a native stroke set: first a count, then strokes by index. Both methods
 * reject a null target, resolve a Cdecl delegate from the interface id IFACE and a function index,
 * and call Library.GetError on the native engine when the result is negative or null.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.ink;

namespace com.gardetix.impl.ink
{

	public class IInkStrokeSetInvoker
	{
		const int IFACE = 3128;

		const int GET_STROKE_COUNT = 0;
		const int GET_STROKE_AT = 1;

		public int GetStrokeCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetStrokeCountD>(engine, nativeTarget, IFACE, GET_STROKE_COUNT);
				int result = f(engine, nativeTarget);
				// Only a negative count is treated as failure; 0 is a valid result and is returned
				// unchanged.
				if (result < 0)
				{
					Library.GetError(engine);
				}
				return result;
			}
		}

		public InkStroke GetStrokeAt(EngineObject target, int index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetStrokeAtD>(nativeEngine, nativeTarget, IFACE, GET_STROKE_AT);

				// index is not range-checked here and is passed to the native call as given; a
				// null pointer back is the failure value.
				var result = f(nativeEngine, nativeTarget, index);
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				// Use the Factory instead of `new InkStroke(....)` to be sure
				// the created object is of the correct type (i.e. class).
				return (InkStroke)EngineObjectFactory.Create(engine, result);
			}
		}
        #region Native Bindings Interaction Declarations

		/// <summary>
		/// Both delegates take the native engine, then the stroke set; the count returns as int and
		/// the stroke as a raw native pointer.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetStrokeCountD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetStrokeAtD(void* engine, void* target, int index);

        #endregion
    }

}
