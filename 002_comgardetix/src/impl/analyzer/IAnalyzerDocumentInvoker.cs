/*
 * Wraps the functions of one native document interface so that managed callers can clear a
 * document, add ink strokes, set the coordinate resolution, read strokes back, and read the counts
 * and items of recognized text lines, tables, shapes and groups. Each method follows the same
 * steps: reject a null target, take the native engine and target pointers, resolve a delegate
 * through Library.GetDelegateForInterfaceFunction from IFACE plus a function index, call it, and
 * on a failure sentinel pass the engine to Library.GetError. Native results come back as bools, -1
 * counts, negative floats or null pointers. Object results are wrapped through
 * EngineObjectFactory.Create with the target's engine.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.analyzer {
	
	/// <summary>
	/// The ANALYZER_Document invoker class provides low-level methods for the native ANALYZER_Document interface.
	/// Low level invocation should be accessible through engine objects.
	/// </summary>
	public class IAnalyzerDocumentInvoker
	{
		
		/// <summary>
		/// IFACE and each function index below are passed together to
		/// Library.GetDelegateForInterfaceFunction, so changing one makes a call resolve a
		/// different native function.
		/// </summary>
		private const int IFACE = 2100;
		private const int CLEAR = 0;
		private const int ADD_STROKE = 1;
		private const int GET_STROKE_COUNT = 2;
		private const int GET_STROKE_AT = 3;
		private const int GET_STROKE_TYPE_AT = 4;
		private const int GET_STROKE_CONFIDENCE_AT = 5;
		private const int GET_TEXT_LINE_COUNT = 6;
		private const int GET_TEXT_LINE_AT = 7;
		private const int GET_TABLE_COUNT = 8;
		private const int GET_TABLE_AT = 9;
		private const int GET_SHAPE_COUNT = 10;
		private const int GET_SHAPE_AT = 11;
		private const int GET_GROUP_COUNT = 12;
		private const int GET_GROUP_AT = 13;
		private const int SET_COORDINATE_RESOLUTION = 14;
		
		public IAnalyzerDocumentInvoker()
		{
		}
		
		/// <summary>
		/// A false return from the native clear function is the failure signal, and the engine
		/// pointer is handed to Library.GetError so it can look up the error for that engine.
		/// </summary>
		public unsafe void Clear(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<ClearD>(engine, __target, IFACE, CLEAR);
			bool _result = method(engine, __target);
			if (!_result) 
			Library.GetError(engine);
		}
		
		/// <summary>
		/// Builds one interleaved buffer x0,y0,x1,y1,… from the callbacks. It passes coordPtr for x
		/// and coordPtr + 1 for y, both with a byte stride of 8, so the native side reads x at
		/// bytes 0, 8, 16 and y at bytes 4, 12, 20. For 3 points that is a 6-float array.
		/// </summary>
		public unsafe void AddStroke(EngineObject target, GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (getPointCount == null)
				throw new NullReferenceException("invalid getPointCount delegate: null is not allowed");
			if (getFloatX == null)
				throw new NullReferenceException("invalid getIntX delegate: null is not allowed");
			if (getFloatY == null)
				throw new NullReferenceException("invalid getIntY delegate: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, __target, IFACE, ADD_STROKE);
			// getPointCount is called once, and getFloatX and getFloatY are then called for each
			// index from 0 to pointCount - 1. A count of 0 gives an empty buffer and a native call
			// with pointCount 0.
			var pointCount = getPointCount();
			float[] coord = new float[2 * (int)pointCount];
			var o = 0;
			for (uint i = 0; i < pointCount; i++)
			{
				coord[o++] = getFloatX(i);
				coord[o++] = getFloatY(i);
			}
			// Pinning keeps the garbage collector from moving the array while the native function
			// reads it. The pointer is valid only inside this block.
			fixed (float* coordPtr = coord)
			{
				bool _result = method(engine, __target, coordPtr, (UIntPtr) (sizeof(float) * 2), coordPtr + 1, (UIntPtr) (sizeof(float) * 2), pointCount);
				if (!_result) 
				Library.GetError(engine);
			}
		}
		
		/// <summary>
		/// Uses the same interleaved layout and strides as the callback overload, but takes the
		/// count from the stroke's IStroke.PointCount. The loop index is narrowed to int for GetX
		/// and GetY.
		/// </summary>
		public unsafe void AddStroke(EngineObject target, IFloatStroke stroke)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (stroke == null)
				throw new NullReferenceException("invalid stroke: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, __target, IFACE, ADD_STROKE);
			uint __length_stroke_array_1 = (uint) ((IStroke)stroke).PointCount;
			float[] coord = new float[2 * (int)__length_stroke_array_1];
			var o = 0;
			for (uint i = 0; i < __length_stroke_array_1; i++)
			{
				coord[o++] = stroke.GetX((int) i);
				coord[o++] = stroke.GetY((int) i);
			}
			fixed (float* coordPtr = coord)
			{
				bool _result = method(engine, __target, coordPtr, (UIntPtr) (sizeof(float) * 2), coordPtr + 1, (UIntPtr) (sizeof(float) * 2), __length_stroke_array_1);
				if (!_result) 
				Library.GetError(engine);
			}
		}
		
		/// <summary>
		/// Passes the two caller arrays directly, without copying, with a stride of sizeof(float) =
		/// 4 bytes, so each array is read as contiguous values. The point count comes from x alone,
		/// which is valid only because the length check guarantees x and y are the same length.
		/// </summary>
		public unsafe void AddStroke(EngineObject target, float[] x, float[] y)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (x == null)
				throw new NullReferenceException("invalid x coordinate array: null is not allowed");
			if (y == null)
				throw new NullReferenceException("invalid y coordinate array: null is not allowed");
			if (x.Length != y.Length)
				throw new ArgumentException("invalid x and y coordinate arrays: must have the same length");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, __target, IFACE, ADD_STROKE);
			uint __length_stroke_x_array_1 = (uint) x.Length;
			fixed (float* xPtr = x)
			fixed (float* yPtr = y)
			{
				bool _result = method(engine, __target, xPtr, (UIntPtr) sizeof(float), yPtr, (UIntPtr) sizeof(float), __length_stroke_x_array_1);
				if (!_result) 
				Library.GetError(engine);
			}
		}
		
		/// <summary>
		/// Sends count consecutive values starting at xOffset in x and at yOffset in y. For
		/// example, with x.Length 10, xOffset 7 and count 3, the call reads x[7..9]. A count of 4
		/// fails the xOffset + count &gt; x.Length check.
		/// </summary>
		public unsafe void AddStroke(EngineObject target, float[] x, uint xOffset, float[] y, uint yOffset, uint count)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (x == null)
				throw new NullReferenceException("invalid x coordinate array: null is not allowed");
			if (y == null)
				throw new NullReferenceException("invalid y coordinate array: null is not allowed");
			if (count <= 0)
				throw new ArgumentException("invalid count: must be >= 0");
			if (x.Length < count)
				throw new ArgumentException("invalid x: not enough elements");
			if (y.Length < count)
				throw new ArgumentException("invalid x: not enough elements");
			if (xOffset >= x.Length)
				throw new ArgumentException("invalid xOffset: out of range");
			if (yOffset >= y.Length)
				throw new ArgumentException("invalid yOffset: out of range");
			if (xOffset + count > x.Length || yOffset + count > y.Length)
				throw new ArgumentException("invalid count: out of range");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, __target, IFACE, ADD_STROKE);
			// Taking the address of x[xOffset] pins the whole array and gives a pointer to the
			// first value sent. The offset checks above keep that index inside the array.
			fixed (float* xPtr = &x[xOffset])
			fixed (float* yPtr = &y[yOffset])
			{
				bool _result = method(engine, __target, xPtr, (UIntPtr) sizeof(float), yPtr, (UIntPtr) sizeof(float), count);
				if (!_result) 
				Library.GetError(engine);
			}
		}
		
		/// <summary>
		/// Reads every xStride-th value in x from xOffset, and likewise for y. The last index used
		/// is xOffset + (count - 1) * xStride, which must stay below x.Length. For example, with
		/// x.Length 10, xOffset 1, xStride 3 and count 3, the indices are 1, 4 and 7. A count of 4
		/// would need index 10 and is rejected.
		/// </summary>
		public unsafe void AddStroke(EngineObject target, float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (x == null)
				throw new NullReferenceException("invalid x coordinate array: null is not allowed");
			if (y == null)
				throw new NullReferenceException("invalid y coordinate array: null is not allowed");
			if (count <= 0)
				throw new ArgumentException("invalid count: must be >= 0");
			if (x.Length < count)
				throw new ArgumentException("invalid x: not enough elements");
			if (y.Length < count)
				throw new ArgumentException("invalid x: not enough elements");
			if (xOffset >= x.Length)
				throw new ArgumentException("invalid xOffset: out of range");
			if (xStride < 1)
				throw new ArgumentException("invalid xStride: out of range");
			if (xOffset + (count - 1) * xStride >= x.Length)
				throw new ArgumentException("invalid xOffset, xStride and count combination: out of range");
			if (yOffset >= y.Length)
				throw new ArgumentException("invalid yOffset: out of range");
			if (yStride < 1)
				throw new ArgumentException("invalid yStride: out of range");
			if (yOffset + (count - 1) * yStride >= y.Length)
				throw new ArgumentException("invalid yOffset, yStride and count combination: out of range");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<AddStrokeD>(engine, __target, IFACE, ADD_STROKE);
			fixed (float* xPtr = &x[xOffset])
			fixed (float* yPtr = &y[yOffset])
			{
				// The element stride is turned into a byte stride for the native side. A stride of
				// 3 becomes 12 bytes.
				bool _result = method(engine, __target, xPtr, (UIntPtr) (sizeof(float) * xStride), yPtr, (UIntPtr) (sizeof(float) * yStride), count);
				if (!_result) 
				Library.GetError(engine);
			}
		}
		
		/// <summary>
		/// The native count function returns -1 to signal failure. Any other value is a count and
		/// is converted to uint.
		/// </summary>
		public unsafe uint GetStrokeCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetCountD>(engine, __target, IFACE, GET_STROKE_COUNT);
			int _result = method(engine, __target);
			if (_result == -1)
				Library.GetError(engine);
			return (uint) _result;
		}
		
		/// <summary>
		/// Uses a two-call pattern. The first call passes null buffers and only receives the point
		/// count n. The second call fills a 2 * n float array, interleaved as x0,y0,x1,y1,… through
		/// coordinate pointers one float apart with an 8-byte stride.
		/// </summary>
		public unsafe float[] GetStrokeXYAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetStrokeAtD>(engine, __target, IFACE, GET_STROKE_AT);
			uint __length_x_array;
			bool _result = method(engine, __target, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &__length_x_array);
			if (!_result) 
			Library.GetError(engine);
			float[] x = new float[2  * (int) __length_x_array];
			fixed (float* xPtr = x)
			{
				// The same index is queried again and the count is written back. The array size
				// assumes the stroke still has the point count from the first call.
				_result = method(engine, __target, index, xPtr, (UIntPtr) (sizeof(float) * 2), xPtr + 1, (UIntPtr) (sizeof(float) * 2), &__length_x_array);
				if (!_result) 
				Library.GetError(engine);
			}
			return x;
		}
		
		/// <summary>
		/// The first call returns the point count, and the second fills an n-float array with x
		/// values only. Passing a null y pointer with stride 0 asks for no y output.
		/// </summary>
		public unsafe float[] GetStrokeXAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetStrokeAtD>(engine, __target, IFACE, GET_STROKE_AT);
			uint __length_x_array;
			bool _result = method(engine, __target, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &__length_x_array);
			if (!_result) 
			Library.GetError(engine);
			float[] x = new float[__length_x_array];
			fixed (float* xPtr = x)
			{
				_result = method(engine, __target, index, xPtr, (UIntPtr) sizeof(float), null, (UIntPtr) 0, &__length_x_array);
				if (!_result) 
				Library.GetError(engine);
			}
			return x;
		}
		
		/// <summary>
		/// Mirrors GetStrokeXAt. The first call returns the count, and the second passes a null x
		/// pointer and fills only the y array, with a 4-byte stride.
		/// </summary>
		public unsafe float[] GetStrokeYAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetStrokeAtD>(engine, __target, IFACE, GET_STROKE_AT);
			uint __length_y_array;
			bool _result = method(engine, __target, index, null, (UIntPtr) 0, null, (UIntPtr) 0, &__length_y_array);
			if (!_result) 
			Library.GetError(engine);
			float[] y = new float[__length_y_array];
			fixed (float* yPtr = y)
			{
				_result = method(engine, __target, index, null, (UIntPtr) 0, yPtr, (UIntPtr) sizeof(float), &__length_y_array);
				if (!_result) 
				Library.GetError(engine);
			}
			return y;
		}
		
		/// <summary>
		/// -1 is the failure sentinel, and any other value is returned unchanged as the stroke type
		/// code.
		/// </summary>
		public unsafe int GetStrokeTypeAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetStrokeTypeAtD>(engine, __target, IFACE, GET_STROKE_TYPE_AT);
			int _result = method(engine, __target, index);
			if (_result == -1)
				Library.GetError(engine);
			return (int) _result;
		}
		
		/// <summary>
		/// The native function signals failure with any negative confidence, so only values of 0 or
		/// more are normal results.
		/// </summary>
		public unsafe float GetStrokeConfidenceAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetStrokeConfidenceAtD>(engine, __target, IFACE, GET_STROKE_CONFIDENCE_AT);
			float _result = method(engine, __target, index);
			if (_result < 0)
				Library.GetError(engine);
			return (float) _result;
		}
		
		public unsafe uint GetTextLineCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetCountD>(engine, __target, IFACE, GET_TEXT_LINE_COUNT);
			int _result = method(engine, __target);
			if (_result == -1)
				Library.GetError(engine);
			return (uint) _result;
		}
		
		/// <summary>
		/// The native function returns a null pointer on failure. A non-null pointer is wrapped by
		/// EngineObjectFactory.Create together with the managed engine, so the new object shares
		/// the target's engine. The cast throws InvalidCastException if the created object is not
		/// an AnalyzerTextLine.
		/// </summary>
		public unsafe com.gardetix.analyzer.AnalyzerTextLine GetTextLineAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetAtD>(engine, __target, IFACE, GET_TEXT_LINE_AT);
			void* _result = method(engine, __target, index);
			if (_result == null)
				Library.GetError(engine);
			return (com.gardetix.analyzer.AnalyzerTextLine) (object) EngineObjectFactory.Create(__engine, _result);
		}
		
		public unsafe uint GetTableCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetCountD>(engine, __target, IFACE, GET_TABLE_COUNT);
			int _result = method(engine, __target);
			if (_result == -1)
				Library.GetError(engine);
			return (uint) _result;
		}
		
		/// <summary>
		/// Follows the same null-pointer failure check, factory wrapping and cast as GetTextLineAt,
		/// with the table function index.
		/// </summary>
		public unsafe com.gardetix.analyzer.AnalyzerTable GetTableAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetAtD>(engine, __target, IFACE, GET_TABLE_AT);
			void* _result = method(engine, __target, index);
			if (_result == null)
				Library.GetError(engine);
			return (com.gardetix.analyzer.AnalyzerTable) (object) EngineObjectFactory.Create(__engine, _result);
		}
		
		public unsafe uint GetShapeCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetCountD>(engine, __target, IFACE, GET_SHAPE_COUNT);
			int _result = method(engine, __target);
			if (_result == -1)
				Library.GetError(engine);
			return (uint) _result;
		}
		
		/// <summary>
		/// Follows the same null-pointer failure check, factory wrapping and cast as GetTextLineAt,
		/// with the shape function index.
		/// </summary>
		public unsafe com.gardetix.analyzer.AnalyzerShape GetShapeAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetAtD>(engine, __target, IFACE, GET_SHAPE_AT);
			void* _result = method(engine, __target, index);
			if (_result == null)
				Library.GetError(engine);
			return (com.gardetix.analyzer.AnalyzerShape) (object) EngineObjectFactory.Create(__engine, _result);
		}
		
		public unsafe uint GetGroupCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetCountD>(engine, __target, IFACE, GET_GROUP_COUNT);
			int _result = method(engine, __target);
			if (_result == -1)
				Library.GetError(engine);
			return (uint) _result;
		}
		
		/// <summary>
		/// Follows the same null-pointer failure check, factory wrapping and cast as GetTextLineAt,
		/// with the group function index.
		/// </summary>
		public unsafe com.gardetix.analyzer.AnalyzerGroup GetGroupAt(EngineObject target, uint index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			var __engine = target.Engine;
			void* engine = __engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<GetAtD>(engine, __target, IFACE, GET_GROUP_AT);
			void* _result = method(engine, __target, index);
			if (_result == null)
				Library.GetError(engine);
			return (com.gardetix.analyzer.AnalyzerGroup) (object) EngineObjectFactory.Create(__engine, _result);
		}
		
		/// <summary>
		/// All three checks are needed to accept only finite positive values. NaN and positive
		/// infinity both compare false with resolution &lt;= 0, so without the first two checks
		/// they would reach the native call.
		/// </summary>
		public unsafe void SetCoordinateResolution(EngineObject target, float resolution)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (float.IsNaN(resolution))
				throw new ArgumentException("invalid resolution: NaN is not allowed");
			if (float.IsInfinity(resolution))
				throw new ArgumentException("invalid resolution: infinitely large magnitude is not allowed");
			if (resolution <= 0)
				throw new ArgumentException("invalid resolution: must be > 0");
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<SetCoordinateResolutionD>(engine, __target, IFACE, SET_COORDINATE_RESOLUTION);
			bool _result = method(engine, __target, resolution);
			if (!_result) 
			Library.GetError(engine);
		}
		
		/// <summary>
		/// Every native function uses the cdecl convention. The bool results are marshalled as a
		/// single byte (U1) instead of the default 4-byte Win32 BOOL, so the native one-byte result
		/// is read correctly.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool AddStrokeD(void* engine, void* target, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint pointCount);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool ClearD(void* engine, void* target);
		
		/// <summary>
		/// Returns the native pointer of the item at index, or null on failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetAtD(void* engine, void* target, uint index);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetCountD(void* engine, void* target);
		
		/// <summary>
		/// A null x or y pointer means that coordinate is not copied out, and the point count is
		/// always written through pointCount. This is what lets the getters query the size before
		/// allocating.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetStrokeAtD(void* engine, void* target, uint index, float* x, UIntPtr xByteStride, float* y, UIntPtr yByteStride, uint* pointCount);
		
		/// <summary>
		/// Returns the confidence, with negative values meaning failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate float GetStrokeConfidenceAtD(void* engine, void* target, uint index);
		
		/// <summary>
		/// Returns the stroke type code, with -1 meaning failure.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetStrokeTypeAtD(void* engine, void* target, uint index);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool SetCoordinateResolutionD(void* engine, void* target, float resolution);
	}
	
}
