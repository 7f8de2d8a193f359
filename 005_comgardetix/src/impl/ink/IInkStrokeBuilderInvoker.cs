/*
 * Feeds input samples to a native stroke builder and asks it for the finished stroke, through
 * delegates found by this class's interface identifier and a function index. The untyped AddSample
 * inspects the runtime type of each value. When the pattern matches exactly, it calls one of three
 * fixed-signature native functions; otherwise it falls back to a float-array function. The float[]
 * overload always uses that array function. Clear and CreateStroke act on whatever the native
 * builder holds; nothing is kept on the managed side.
 */
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.ink;
using System.Runtime.InteropServices;
using System;

namespace com.gardetix.impl.ink
{
	public class IInkStrokeBuilderInvoker
	{
		private const int IFACE = 0xC35;

		private const int CLEAR = 0x0;

		private const int ADD_SAMPLE = 0x1;

		private const int ADD_SAMPLE_A_F = 0x3;

		private const int CREATE_STROKE = 0x4;

		private const int ADD_SAMPLE_XY = 0x5;

		private const int ADD_SAMPLE_XYT = 0x6;

		private const int ADD_SAMPLE_XYFT = 0x7;

		public IInkStrokeBuilderInvoker()
		{
		}

		public unsafe void Clear(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
		
			void* engineNativeReference = target.Engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			ClearD clearD = Library.GetDelegateForInterfaceFunction<ClearD>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.CLEAR);

			bool success = clearD(engineNativeReference, targetNativeReference);
			if (!success)
				Library.GetError(engineNativeReference);
		}

		/// <summary>
		/// Every element is checked before any native call: a null element throws
		/// NullReferenceException, and any type other than float, int or long throws
		/// ArgumentException, so a double or a short is rejected even though it is numeric.
		/// </summary>
		public unsafe void AddSample(EngineObject target, object[] values)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (values == null)
				throw new NullReferenceException("invalid values: null is not allowed");
		
			string s = "";
			int i = 0;
			for (; i < values.Length; i++)
			{
				if (values[i] == null)
					throw new NullReferenceException("invalid values[" + i + "]: null is not allowed");
				if (values[i] is float)
					s += "F";
				else if (values[i] is int)
					s += "I";
				else if (values[i] is long)
					s += "J";
				else
					throw new ArgumentException("invalid values[" + i + "]: allowed float, int, or long");
			}

			// Only exact signatures take the typed paths: "FF" is x and y, "FFJ" adds a long, and
			// "FFFJ" adds a float and a long. Anything else, such as "FFI", "IF" or the empty
			// string from an empty array, falls through to the array function.
			if (s.Equals("FF")) {
				void* engineNativeReference = target.Engine.NativeReference;
				void* targetNativeReference = target.NativeReference;

				AddSampleXY addSampleD = Library.GetDelegateForInterfaceFunction<AddSampleXY>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.ADD_SAMPLE_XY);

				// The typed overloads check their bool result, so their failures are
				// reported through GetError.
				bool success = addSampleD(engineNativeReference, targetNativeReference, (float) (values[0]), (float) (values[1]));
				if (!success)
					Library.GetError(engineNativeReference);
			} else if (s.Equals("FFJ")) {
				void* engineNativeReference = target.Engine.NativeReference;
				void* targetNativeReference = target.NativeReference;

				AddSampleXYT addSampleD = Library.GetDelegateForInterfaceFunction<AddSampleXYT>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.ADD_SAMPLE_XYT);

				bool success = addSampleD(engineNativeReference, targetNativeReference, (float) (values[0]), (float) (values[1]), (long) (values[2]));
				if (!success)
					Library.GetError(engineNativeReference);
			} else if (s.Equals("FFFJ")) {
				void* engineNativeReference = target.Engine.NativeReference;
				void* targetNativeReference = target.NativeReference;

				AddSampleXYFT addSampleD = Library.GetDelegateForInterfaceFunction<AddSampleXYFT>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.ADD_SAMPLE_XYFT);

				bool success = addSampleD(engineNativeReference, targetNativeReference, (float) (values[0]), (float) (values[1]), (float) (values[2]), (long) (values[3]));
				if (!success)
					Library.GetError(engineNativeReference);
			} else {
				// Fallback path: every value is converted to float, e.g. {1, 2f, 3L} becomes {1f,
				// 2f, 3f}, and sent with values.Length as the count, which is 0 for an empty
				// array.
				void* engineNativeReference = target.Engine.NativeReference;
				void* targetNativeReference = target.NativeReference;

				AddSampleA_fD addSampleD = Library.GetDelegateForInterfaceFunction<AddSampleA_fD>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.ADD_SAMPLE_A_F);

				float[] f = new float[values.Length];
				// The counter from the signature pass is reused; since that pass admitted only
				// float, int and long, the final else only ever sees a long.
				for (i = 0; i < values.Length; i++)
				{
					if (values[i] is float)
						f[i] = (float) (values[i]);
					else if (values[i] is int)
						f[i] = (int) (values[i]);
					else
						f[i] = (long) (values[i]);
				}
				// The float array is pinned so native code can read it in place for the duration
				// of the call.
				fixed (float* pinned = f) {
					bool success = addSampleD(engineNativeReference, targetNativeReference, pinned, values.Length);
					if (!success)
						Library.GetError(engineNativeReference);
				}
			}
		}

		/// <summary>
		/// Sends the caller's array as is through the array function, with no check on its length;
		/// an empty array goes out with count 0.
		/// </summary>
		public unsafe void AddSample(EngineObject target, float[] values)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (values == null)
				throw new NullReferenceException("invalid values: null is not allowed");
		
			void* engineNativeReference = target.Engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			AddSampleA_fD addSampleD = Library.GetDelegateForInterfaceFunction<AddSampleA_fD>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.ADD_SAMPLE_A_F);

			fixed (float* pinned = values) {
				bool success = addSampleD(engineNativeReference, targetNativeReference, pinned, values.Length);
				if (!success)
					Library.GetError(engineNativeReference);
			}
		}

		/// <summary>
		/// A zero native pointer is reported through GetError, and the returned pointer is wrapped
		/// in an InkStroke bound to the target's engine.
		/// </summary>
		public unsafe com.gardetix.ink.InkStroke CreateStroke(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			CreateStrokeD createStrokeD = Library.GetDelegateForInterfaceFunction<CreateStrokeD>(engineNativeReference, targetNativeReference, IInkStrokeBuilderInvoker.IFACE, IInkStrokeBuilderInvoker.CREATE_STROKE);

			var stroke = createStrokeD(engineNativeReference, targetNativeReference);
			if (stroke == (void*) 0)
				Library.GetError(engineNativeReference);
			return new com.gardetix.ink.InkStroke(engine, stroke);
		}

		/// <summary>
		/// Each delegate mirrors one native signature; bool results marshal as one byte, and t is a
		/// 64-bit long, matching the J letter of the signature string.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool AddSampleA_fD(void* engine, void* target, float* values, int count);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool AddSampleXY(void* engine, void* target, float x, float y);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool AddSampleXYFT(void* engine, void* target, float x, float y, float f, long t);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool AddSampleXYT(void* engine, void* target, float x, float y, long t);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool ClearD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* CreateStrokeD(void* engine, void* target);
	}
}
