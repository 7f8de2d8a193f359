/*
 * Runs one native processing function over a document object. The target's engine provides the
 * native engine pointer, and the call's bool result decides whether Library.GetError is invoked.
 */
using System;


using com.gardetix.engine;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.analyzer {
	
	/// <summary>
	/// The ANALYZER_DocumentProcessor invoker class provides low-level methods for the native ANALYZER_DocumentProcessor interface.
	/// Low level invocation should be accessible through engine objects.
	/// </summary>
	public sealed class IAnalyzerDocumentProcessorInvoker
	{
		
		private const int IFACE = 2101;
		private const int PROCESS = 0;
		
		public IAnalyzerDocumentProcessorInvoker()
		{
		}
		
		/// <summary>
		/// Both objects are passed to Library.CheckEngine before any native pointer is read. The
		/// progress object goes to the native function as given, and the last native parameter is
		/// always null.
		/// </summary>
		public unsafe void Process(EngineObject target, EngineObject document, Progress progress)
		{
			if (target == null)
				throw new NullReferenceException("invalid target: null is not allowed");
			if (document == null)
				throw new NullReferenceException("invalid document: null is not allowed");
			Library.CheckEngine(target, document);
			void* engine = target.Engine.NativeReference;
			void* __target = target.NativeReference;
			void* __document = document.NativeReference;
			var method = Library.GetDelegateForInterfaceFunction<ProcessD>(engine, __target, IFACE, PROCESS);
			bool _result = method(engine, __target, __document, progress, null);
			if (!_result) 
			Library.GetError(engine);
		}
		
		[global::System.Runtime.InteropServices.UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe delegate bool ProcessD(void* engine, void* target, void* document, com.gardetix.engine.Progress progress, void* param);
	}
	
}
