/*
 * Reads properties of a native glyph object through the engine's function table. Each public
 * method checks the target and takes the native pointers of the target and its engine. It then
 * looks up a Cdecl delegate by this class's interface identifier plus a per-function index, calls
 * it, and converts the raw result into a managed value. Failures, signalled by a false return, -1
 * or a negative count, go to Library.GetError with the engine pointer. Label strings use two
 * calls: the first, with no buffer, yields a UTF-8 byte count, and the second fills a pinned array
 * of that size.
 */
using com.gardetix.impl.geometry;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.geometry;
using System.Text;
using System.Runtime.InteropServices;
using System;

namespace com.gardetix.impl.ink
{
	public class IGlyphInvoker
	{
		/// <summary>
		/// Interface identifier sent with every function index below to
		/// Library.GetDelegateForInterfaceFunction; each index picks one function within it and
		/// must be paired with the delegate type that matches that function's signature.
		/// </summary>
		private const int IFACE = 0xC3D;

		private const int GET_LABEL = 0x0;

		private const int GET_PARALLELOGRAM = 0x1;

		private const int HAS_LINES = 0x2;

		private const int GET_LINES = 0x3;

		private const int GET_ALTERNATE_COUNT = 0x4;

		private const int GET_ALTERNATE_AT = 0x5;

		public IGlyphInvoker()
		{
		}

		/// <summary>
		/// Returns the label decoded as UTF-8, or "" when the sizing call reports zero bytes; e.g.
		/// a reported byteCount of 3 allocates byte[3], the second call writes those bytes, and
		/// they are decoded.
		/// </summary>
		public unsafe string GetLabel(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetLabelD getLabelD = Library.GetDelegateForInterfaceFunction<GetLabelD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.GET_LABEL);

			// Only byteCount is set before the sizing call and no buffer is attached; the array
			// size below comes from what this call leaves in byteCount.
			com.gardetix.impl.engine.voString label;
			label.byteCount = UIntPtr.Zero;
			bool success = getLabelD(engineNativeReference, targetNativeReference, null, &label);
			if (!success)
				Library.GetError(engineNativeReference);

			if (label.byteCount == UIntPtr.Zero)
				return "";
			
			var bytes = new byte[(int) (uint) label.byteCount];
			// Pinning keeps the array's address fixed while native code writes into it, and the
			// pointer is valid only inside this block, which is why the second call and the decode
			// both happen here.
			fixed (byte* pinned = bytes) {
				label.bytes = pinned;
				success = getLabelD(engineNativeReference, targetNativeReference, null, &label);
				if (!success)
					Library.GetError(engineNativeReference);

				return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// The native call fills a stack-allocated voParallelogram, which ToParallelogram converts
		/// into the public geometry type.
		/// </summary>
		public unsafe com.gardetix.geometry.Parallelogram GetParallelogram(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetParallelogramD getParallelogramD = Library.GetDelegateForInterfaceFunction<GetParallelogramD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.GET_PARALLELOGRAM);

			com.gardetix.impl.geometry.voParallelogram parallelogram;
			bool success = getParallelogramD(engineNativeReference, targetNativeReference, &parallelogram);
			if (!success)
				Library.GetError(engineNativeReference);

			return parallelogram.ToParallelogram();
		}

		/// <summary>
		/// The native function answers with an int rather than a bool: -1 goes to GetError, 1
		/// yields true, and any other value, such as 0, yields false.
		/// </summary>
		public unsafe bool HasLines(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			HasLinesD hasLinesD = Library.GetDelegateForInterfaceFunction<HasLinesD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.HAS_LINES);

			int hasLines = hasLinesD(engineNativeReference, targetNativeReference);
			if (hasLines == -1)
				Library.GetError(engineNativeReference);

			return hasLines == 1;
		}

		public unsafe com.gardetix.ink.Glyph.Lines GetLines(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetLinesD getLinesD = Library.GetDelegateForInterfaceFunction<GetLinesD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.GET_LINES);

			com.gardetix.impl.ink.voGlyphLines lines;
			bool success = getLinesD(engineNativeReference, targetNativeReference, &lines);
			if (!success)
				Library.GetError(engineNativeReference);

			// Only the baseline and x_height fields of the native struct are carried into the
			// managed Glyph.Lines.
			return new com.gardetix.ink.Glyph.Lines(lines.baseline, lines.x_height);
		}

		/// <summary>
		/// A negative native count is passed to GetError; otherwise the value goes to the caller
		/// unchanged.
		/// </summary>
		public unsafe int GetAlternateCount(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetAlternateCountD getAlternateCountD = Library.GetDelegateForInterfaceFunction<GetAlternateCountD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.GET_ALTERNATE_COUNT);

			int count = getAlternateCountD(engineNativeReference, targetNativeReference);
			if (count < 0)
				Library.GetError(engineNativeReference);

			return count;
		}

		/// <summary>
		/// Returns one alternate as a label plus the float p, using the same two-call label read as
		/// GetLabel; index reaches native code without any range check here, and p starts at 0
		/// before the native calls write it.
		/// </summary>
		public unsafe com.gardetix.ink.Glyph.Alternate GetAlternateAt(EngineObject target, int index)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetAlternateAtD getAlternateAtD = Library.GetDelegateForInterfaceFunction<GetAlternateAtD>(engineNativeReference, targetNativeReference, IGlyphInvoker.IFACE, IGlyphInvoker.GET_ALTERNATE_AT);

			float p = 0;
			com.gardetix.impl.engine.voString label;
			label.byteCount = UIntPtr.Zero;
			bool success = getAlternateAtD(engineNativeReference, targetNativeReference, index, &p, null, &label);
			if (!success)
				Library.GetError(engineNativeReference);

			if (label.byteCount == UIntPtr.Zero)
				return new com.gardetix.ink.Glyph.Alternate("", p);
			
			var bytes = new byte[(int) (uint) label.byteCount];
			fixed (byte* pinned = bytes) {
				label.bytes = pinned;
				// The same index is sent again and p is rewritten, so the returned p comes from
				// this second call.
				success = getAlternateAtD(engineNativeReference, targetNativeReference, index, &p, null, &label);
				if (!success)
					Library.GetError(engineNativeReference);

				return new com.gardetix.ink.Glyph.Alternate(Encoding.UTF8.GetString(bytes, 0, bytes.Length), p);
			}
		}

		/// <summary>
		/// U1 marshals the bool result as a single byte; Cdecl must match how the native functions
		/// are exported or the stack is unbalanced.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetAlternateAtD(void* engine, void* target, int index, float* p, void* charset, com.gardetix.impl.engine.voString* label);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetAlternateCountD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetLabelD(void* engine, void* target, void* charset, com.gardetix.impl.engine.voString* label);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetLinesD(void* engine, void* target, com.gardetix.impl.ink.voGlyphLines* lines);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetParallelogramD(void* engine, void* target, com.gardetix.impl.geometry.voParallelogram* parallelogram);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int HasLinesD(void* engine, void* target);
	}
}
