/*
 * Reads a stroke from the native engine. Each public method validates its arguments and looks up
 * one function of interface 3124 by slot through Library.GetDelegateForInterfaceFunction. It calls
 * that function with the engine and target native references and hands any failure to
 * Library.GetError. Sample readers first use CheckRange to confirm that every index the native
 * code will write lies in the managed array, and they return early on a zero count. The Point
 * overload fills a temporary voPoint buffer and converts it afterwards. No state is kept between
 * calls, and each call looks its function up again.
 */
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;
using com.gardetix.impl.geometry;
using com.gardetix.engine;
using com.gardetix.geometry;
using com.gardetix.ink;

namespace com.gardetix.impl.ink
{

	/// <summary>
	/// Wraps the native stroke interface, which reads a stroke (or a stroke being built): its
	/// format, timestamp, end flags and samples. Sample reads write into managed arrays through
	/// pinned pointers, with a stride given in bytes.
	/// </summary>
	public class IInkStrokeInvoker
	{
		/// <summary>
		/// Interface id used by every lookup in this class.
		/// </summary>
		const int IFACE = 3124;

		/// <summary>
		/// Slot indices into that interface's function table; each private delegate below must
		/// match the signature of the function at its slot.
		/// </summary>
		const int GET_FORMAT = 0;
		const int GET_TIMESTAMP = 1;
		const int IS_FIRST_POINT_INCLUDED = 2;
		const int IS_LAST_POINT_INCLUDED = 3;
		const int IS_FIRST_POINT_PEN_DOWN = 4;
		const int IS_LAST_POINT_PEN_UP = 5;
		const int GET_SAMPLE_COUNT = 6;
		const int GET_POINTS = 7;
		const int GET_VALUES_AS_FLOAT = 8;
		const int GET_VALUES_AS_INT32 = 9;
		const int GET_VALUES_AS_INT64 = 10;

		public InkStrokeFormat GetFormat(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine;
				var nativeEngine = engine.NativeReference;
				var nativeTarget = target.NativeReference;

				// Unlike the other getters, this one keeps the managed Engine, because the
				// returned InkStrokeFormat is built with it.
				var f = Library.GetDelegateForInterfaceFunction<GetFormatD>(nativeEngine, nativeTarget, IFACE, GET_FORMAT);
				var result = f(nativeEngine, nativeTarget);
				// A null pointer is this function's failure signal.
				if (result == null)
				{
					Library.GetError(nativeEngine);
				}
				return new InkStrokeFormat(engine, result);
			}
		}

		public long GetTimestamp(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetTimestampD>(engine, nativeTarget, IFACE, GET_TIMESTAMP);
				// Passed by address for the native function to write the timestamp into; it starts
				// at 0.
				long timestamp = 0;
				if (!f(engine, nativeTarget, &timestamp))
				{
					Library.GetError(engine);
				}
				return timestamp;
			}
		}

		public bool IsFirstPointIncluded(EngineObject target)
		{
			// The four flag getters share GetFlag and differ only in the slot they read.
			return GetFlag(target, IS_FIRST_POINT_INCLUDED);
		}

		public bool IsLastPointIncluded(EngineObject target)
		{
			return GetFlag(target, IS_LAST_POINT_INCLUDED);
		}

		public bool IsFirstPointPenDown(EngineObject target)
		{
			return GetFlag(target, IS_FIRST_POINT_PEN_DOWN);
		}

		public bool IsLastPointPenUp(EngineObject target)
		{
			return GetFlag(target, IS_LAST_POINT_PEN_UP);
		}

		/// <summary>
		/// The flag functions return 1 for true, 0 for false and -1 on error.
		/// </summary>
		private bool GetFlag(EngineObject target, int function)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetFlagD>(engine, nativeTarget, IFACE, function);
				int result = f(engine, nativeTarget);
				// Only -1 is treated as an error; any value other than 1, such as 0, is returned
				// as false.
				if (result == -1)
				{
					Library.GetError(engine);
				}
				return result == 1;
			}
		}

		public int GetSampleCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetSampleCountD>(engine, nativeTarget, IFACE, GET_SAMPLE_COUNT);
				int result = f(engine, nativeTarget);
				// Any negative count is treated as an error; 0 is a valid result.
				if (result < 0)
				{
					Library.GetError(engine);
				}
				return result;
			}
		}

		/// <summary>
		/// Writes x of sample sampleOffset + i to xValues[xOffset + i * xStride], and y likewise.
		/// </summary>
		public void GetPoints(EngineObject target, int sampleOffset, int sampleCount,
		                      float[] xValues, int xOffset, int xStride,
		                      float[] yValues, int yOffset, int yStride)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			// Both arrays are checked before anything is pinned, so an invalid range throws before
			// the native function is called.
			CheckRange(xValues, xOffset, xStride, sampleCount);
			CheckRange(yValues, yOffset, yStride, sampleCount);
			// A zero count returns without looking up or calling the native function.
			if (sampleCount == 0)
				return;

			unsafe
			{
				fixed (float* x = xValues, y = yValues)
				{
					// Offsets become pointer offsets in elements and strides become bytes. For
					// example, xStride 2 gives 8 bytes, so x values land at xValues[xOffset],
					// xValues[xOffset + 2] and so on.
					GetPoints(target, sampleOffset, sampleCount, x + xOffset, xStride * sizeof(float), y + yOffset, yStride * sizeof(float));
				}
			}
		}

		/// <summary>
		/// Fills points[0] to points[sampleCount - 1] with new points.
		/// </summary>
		public void GetPoints(EngineObject target, int sampleOffset, int sampleCount, Point[] points)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			// Offset 0 and stride 1 make this require points.Length to be at least sampleCount.
			CheckRange(points, 0, 1, sampleCount);
			if (sampleCount == 0)
				return;

			voPoint[] values = new voPoint[sampleCount];
			unsafe
			{
				fixed (voPoint* p = values)
				{
					// One interleaved buffer serves both coordinates. x starts at the first
					// voPoint and y at its second float, and each steps by sizeof(voPoint), 8
					// bytes, so sample i writes values[i].x and values[i].y.
					GetPoints(target, sampleOffset, sampleCount, &p->x, sizeof(voPoint), &p->y, sizeof(voPoint));
				}
			}
			for (int i = 0; i < sampleCount; i++)
			{
				// Each slot gets a new Point, so Point objects already in the array are replaced,
				// not changed.
				points[i] = new Point(values[i].x, values[i].y);
			}
		}

		/// <summary>
		/// Callers must already have checked the target and ranges and pinned the memory; this
		/// overload only looks up and calls the native function.
		/// </summary>
		private unsafe void GetPoints(EngineObject target, int sampleOffset, int sampleCount, float* x, int xByteStride, float* y, int yByteStride)
		{
			var engine = target.Engine.NativeReference;
			var nativeTarget = target.NativeReference;

			var f = Library.GetDelegateForInterfaceFunction<GetPointsD>(engine, nativeTarget, IFACE, GET_POINTS);
			if (!f(engine, nativeTarget, sampleOffset, sampleCount, x, xByteStride, y, yByteStride))
			{
				Library.GetError(engine);
			}
		}

		public void GetValuesAsFloat(EngineObject target, int channelIndex, int sampleOffset, int sampleCount, float[] values, int offset, int stride)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			CheckRange(values, offset, stride, sampleCount);
			if (sampleCount == 0)
				return;

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetValuesAsFloatD>(engine, nativeTarget, IFACE, GET_VALUES_AS_FLOAT);
				fixed (float* v = values)
				{
					// v + offset moves by elements, and stride * sizeof(float) is the byte stride:
					// stride 3 gives 12.
					if (!f(engine, nativeTarget, channelIndex, sampleOffset, sampleCount, v + offset, stride * sizeof(float)))
					{
						Library.GetError(engine);
					}
				}
			}
		}

		public void GetValuesAsInt32(EngineObject target, int channelIndex, int sampleOffset, int sampleCount, int[] values, int offset, int stride)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			CheckRange(values, offset, stride, sampleCount);
			if (sampleCount == 0)
				return;

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetValuesAsInt32D>(engine, nativeTarget, IFACE, GET_VALUES_AS_INT32);
				fixed (int* v = values)
				{
					// Same conversion as for floats, with 4-byte elements.
					if (!f(engine, nativeTarget, channelIndex, sampleOffset, sampleCount, v + offset, stride * sizeof(int)))
					{
						Library.GetError(engine);
					}
				}
			}
		}

		public void GetValuesAsInt64(EngineObject target, int channelIndex, int sampleOffset, int sampleCount, long[] values, int offset, int stride)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			CheckRange(values, offset, stride, sampleCount);
			if (sampleCount == 0)
				return;

			unsafe
			{
				var engine = target.Engine.NativeReference;
				var nativeTarget = target.NativeReference;

				var f = Library.GetDelegateForInterfaceFunction<GetValuesAsInt64D>(engine, nativeTarget, IFACE, GET_VALUES_AS_INT64);
				fixed (long* v = values)
				{
					// Here each element is 8 bytes, so stride 2 becomes a 16-byte stride.
					if (!f(engine, nativeTarget, channelIndex, sampleOffset, sampleCount, v + offset, stride * sizeof(long)))
					{
						Library.GetError(engine);
					}
				}
			}
		}

		/// <summary>
		/// Native code writes through the pinned array, so every index it will write must lie inside
		/// the array.
		/// </summary>
		private static void CheckRange(Array values, int offset, int stride, int count)
		{
			if (values == null)
				throw new NullReferenceException("invalid values: null is not allowed");
			// The last written index is offset + (count - 1) * stride, computed in long so large
			// values cannot wrap. With Length 10, offset 2, stride 4 and count 3, the index is 10
			// and the call throws; count 2 gives 6 and passes. A count of 0 passes for any
			// non-negative offset. sampleOffset and channelIndex are not checked here; they go to
			// the native function as given.
			if (count < 0 || stride < 1 || offset < 0 || (count > 0 && offset + (long)(count - 1) * stride >= values.Length))
				throw new IndexOutOfRangeException("invalid offset, stride or count for an array of " + values.Length);
		}

        #region Native Bindings Interaction Declarations

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate void* GetFormatD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetTimestampD(void* engine, void* target, long* timestamp);
		/// <summary>
		/// The flag functions return an int with three outcomes, so no bool marshalling is applied
		/// to this delegate.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetFlagD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		unsafe private delegate int GetSampleCountD(void* engine, void* target);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetPointsD(void* engine, void* target, int sampleOffset, int sampleCount, float* x, int xByteStride, float* y, int yByteStride);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetValuesAsFloatD(void* engine, void* target, int channelIndex, int sampleOffset, int sampleCount, float* values, int byteStride);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetValuesAsInt32D(void* engine, void* target, int channelIndex, int sampleOffset, int sampleCount, int* values, int byteStride);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool GetValuesAsInt64D(void* engine, void* target, int channelIndex, int sampleOffset, int sampleCount, long* values, int byteStride);

        #endregion
    }

}
