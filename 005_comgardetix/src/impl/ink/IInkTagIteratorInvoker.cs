/*
 * Operates on a native iterator over ink tags. Each method resolves a delegate by this class's
 * interface identifier and a function index, calls it with the engine and target pointers, and
 * converts the result. A false return, a negative id or a zero pointer goes to Library.GetError.
 * GetData instead passes false to GetError and returns null. Names use a two-call UTF-8 read: the
 * first call gets the size, the second fills a pinned buffer. Returned native pointers are wrapped
 * with the target's engine.
 */
using com.gardetix.impl.engine;
using com.gardetix.engine;
using com.gardetix.ink;
using System.Text;
using System.Runtime.InteropServices;
using System;

namespace com.gardetix.impl.ink
{
	public class IInkTagIteratorInvoker
	{
		/// <summary>
		/// Interface identifier sent with each function index below to
		/// GetDelegateForInterfaceFunction; index and delegate type must describe the same native
		/// function.
		/// </summary>
		private const int IFACE = 0xC3B;

		private const int REMOVE = 0x3;

		private const int GET_ID = 0x4;

		private const int GET_NAME = 0x5;

		private const int GET_SEGMENT = 0x6;

		private const int GET_DATA = 0x7;

		private const int SET_DATA = 0x8;

		public IInkTagIteratorInvoker()
		{
		}

		/// <summary>
		/// Acts on the native iterator given as target, which carries no argument beyond its
		/// pointer; a false result is passed to GetError.
		/// </summary>
		public unsafe void Remove(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
		
			void* engineNativeReference = target.Engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			RemoveD removeD = Library.GetDelegateForInterfaceFunction<RemoveD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.REMOVE);

			bool success = removeD(engineNativeReference, targetNativeReference);
			if (!success)
				Library.GetError(engineNativeReference);
		}

		/// <summary>
		/// Ids are 64-bit; any negative value is reported through GetError, and the value is then
		/// returned unchanged.
		/// </summary>
		public unsafe long GetId(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
		
			void* engineNativeReference = target.Engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetIdD getIdD = Library.GetDelegateForInterfaceFunction<GetIdD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.GET_ID);

			long id = getIdD(engineNativeReference, targetNativeReference);
			if (id < 0)
				Library.GetError(engineNativeReference);

			return id;
		}

		/// <summary>
		/// Sizing call first with no buffer attached; zero bytes returns "" without a second call,
		/// otherwise a pinned array of byteCount bytes is filled and decoded as UTF-8.
		/// </summary>
		public unsafe string GetName(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetNameD getNameD = Library.GetDelegateForInterfaceFunction<GetNameD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.GET_NAME);

			com.gardetix.impl.engine.voString name;
			name.byteCount = UIntPtr.Zero;
			bool success = getNameD(engineNativeReference, targetNativeReference, null, &name);
			if (!success)
				Library.GetError(engineNativeReference);

			if (name.byteCount == UIntPtr.Zero)
				return "";
			
			var bytes = new byte[(int) (uint) name.byteCount];
			fixed (byte* pinned = bytes) {
				name.bytes = pinned;
				success = getNameD(engineNativeReference, targetNativeReference, null, &name);
				if (!success)
					Library.GetError(engineNativeReference);

				return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// A zero pointer is reported through GetError, and the result is wrapped as an InkSegment
		/// on the target's engine.
		/// </summary>
		public unsafe com.gardetix.ink.InkSegment GetSegment(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetSegmentD getSegmentD = Library.GetDelegateForInterfaceFunction<GetSegmentD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.GET_SEGMENT);

			var segment = getSegmentD(engineNativeReference, targetNativeReference);
			if (segment == (void*) 0)
				Library.GetError(engineNativeReference);
			return new com.gardetix.ink.InkSegment(engine, segment);
		}

		/// <summary>
		/// EngineObjectFactory.Create chooses the managed wrapper for the native pointer; a zero
		/// pointer calls GetError with false and returns null instead of a wrapper, so callers must
		/// handle null.
		/// </summary>
		public unsafe com.gardetix.engine.EngineObject GetData(EngineObject target)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;

			GetDataD getDataD = Library.GetDelegateForInterfaceFunction<GetDataD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.GET_DATA);

			var data = getDataD(engineNativeReference, targetNativeReference);
			if (data == (void*) 0)
			{
				Library.GetError(engineNativeReference, false);
				return null;
			}
			return EngineObjectFactory.Create(engine, data);
		}

		/// <summary>
		/// data may be null and is then sent as a null pointer, whereas a null target throws before
		/// any native call.
		/// </summary>
		public unsafe void SetData(EngineObject target, EngineObject data)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			com.gardetix.engine.Engine engine = target.Engine;
		
			void* engineNativeReference = engine.NativeReference;
			void* targetNativeReference = target.NativeReference;
			void* dataNativeReference = data == null ? null : data.NativeReference;

			SetDataD setDataD = Library.GetDelegateForInterfaceFunction<SetDataD>(engineNativeReference, targetNativeReference, IInkTagIteratorInvoker.IFACE, IInkTagIteratorInvoker.SET_DATA);

			bool success = setDataD(engineNativeReference, targetNativeReference, dataNativeReference);
			if (!success)
				Library.GetError(engineNativeReference);
		}

		/// <summary>
		/// Pointer-returning delegates signal failure by zero and need no bool marshalling; those
		/// returning bool use a single byte through U1.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetDataD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate long GetIdD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool GetNameD(void* engine, void* target, void* charset, com.gardetix.impl.engine.voString* name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetSegmentD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool RemoveD(void* engine, void* target);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool SetDataD(void* engine, void* target, void* data);
	}
}
