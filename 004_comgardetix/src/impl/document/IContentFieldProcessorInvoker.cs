/*
 * Calls a native engine function, found by interface 3230 and slot 0, that processes a field
 * object against a target object. Process rejects null arguments, has Library.CheckEngine check
 * the two objects, passes their raw native references with the progress object, and sends a false
 * result to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.document
{
	public sealed class IContentFieldProcessorInvoker
	{
		private const int IFACE = 3230;
		private const int PROCESS = 0;

		public unsafe void Process(EngineObject target, EngineObject field, Progress progress)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (field == null) {
				throw new NullReferenceException("invalid document: null is not allowed");
			}
			Library.CheckEngine(target, field);
			var engine = target.Engine;
			var engineRef = engine.NativeReference;
			var targetRef = target.NativeReference;
			var fieldRef = field.NativeReference;
			var d = Library.GetDelegateForInterfaceFunction<ProcessD>(engineRef, targetRef, IFACE, PROCESS);
			// The final null fills the param pointer of ProcessD; the progress object is
			// marshalled as it stands.
			var result = d(engineRef, targetRef, fieldRef, progress, null);
			if (!result) {
				Library.GetError(engineRef);
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe private delegate bool ProcessD(void* engine, void* target, void* field, Progress progress, void* param);
	}
}
