/*
 * Reads a shape model's label from native code in two calls. The first call, with byteCount zero,
 * reports the length the label needs, and the second writes into a managed buffer of that size.
 * One overload passes a null charset and decodes the bytes as UTF-8; the other passes the caller's
 * charset and returns the raw bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using Library = com.gardetix.impl.engine.Library;
	using voString = com.gardetix.impl.engine.voString;

	public sealed class IShapeModelInvoker
	{
		private const int IFACE = (int)com.gardetix.impl.shape.VO_SHAPE_I.VO_IShapeModel;
		private const int GET_LABEL = 0;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetLabelD(void* engine, void* target, void* charset, voString* label);

		public unsafe string GetLabel(com.gardetix.engine.EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			GetLabelD f = Library.GetDelegateForInterfaceFunction<GetLabelD>(pEngine, pTarget, IFACE, GET_LABEL);
			voString vo;
			// A zero byteCount asks only for the label's length, which the native call sets in vo.
			vo.byteCount = (UIntPtr)0;
			bool success = f(pEngine, pTarget, null, &vo);
			if (!success) {
				Library.GetError(pEngine);
			}
			// An empty label stops after the first call and returns an empty string.
			if (vo.byteCount == (UIntPtr)0) {
				return "";
			}
			byte[] bytes = new byte[(uint)vo.byteCount];
			// The array is pinned so the garbage collector cannot move it while native code writes
			// into it. For a reported byteCount of 5, a 5-byte array is pinned and the second call
			// fills it.
			fixed (byte* _bytes = bytes) {
				vo.bytes = _bytes;
				success = f(pEngine, pTarget, null, &vo);
				if (!success) {
					Library.GetError(pEngine);
				}
				return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			}
		}

		public unsafe byte[] GetLabel(com.gardetix.engine.EngineObject target, com.gardetix.engine.Charset charset)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (charset == null) {
				throw new NullReferenceException("invalid charset: null is not allowed");
			}
			Library.CheckEngine(target, charset);
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			void* pCharset = charset.NativeReference;
			GetLabelD f = Library.GetDelegateForInterfaceFunction<GetLabelD>(pEngine, pTarget, IFACE, GET_LABEL);
			voString vo;
			vo.byteCount = (UIntPtr)0;
			bool success = f(pEngine, pTarget, pCharset, &vo);
			if (!success) {
				Library.GetError(pEngine);
			}
			if (vo.byteCount == (UIntPtr)0) {
				return new byte[0];
			}
			byte[] bytes = new byte[(uint)vo.byteCount];
			fixed (byte* _bytes = bytes) {
				vo.bytes = _bytes;
				success = f(pEngine, pTarget, pCharset, &vo);
				if (!success) {
					Library.GetError(pEngine);
				}
				return bytes;
			}
		}
	}
}
