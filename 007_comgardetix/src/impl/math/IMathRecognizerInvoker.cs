/*
 * Drives one native processing call through a bound function pointer, with target's engine running
 * it and math passed alongside. Process rejects null objects and runs both through
 * Library.CheckEngine. It then binds slot 0 of the VO_IMathRecognizer interface table to ProcessD
 * and calls it with the native handles and the Progress object. A false result is handed to
 * Library.GetError with the engine handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

//Need to disable some warning in this file
#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	public sealed class IMathRecognizerInvoker
	{
		//Enum which represent the IFaces
		private enum IFACES
		{
			IFACE = (int)VO_MATH_I.VO_IMathRecognizer
		}

		//Enum which represent the functions pointer offset
		private enum PROCESS_OFFSET
		{
			PROCESS = 0
		}

		//Function pointer delegate declaration
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe delegate bool ProcessD(void* engine, void* target, void* math, global::com.gardetix.engine.Progress progress, void* param);

		//Constructor
		public IMathRecognizerInvoker()
		{
		}

		//Function definition
		public unsafe void Process(global::com.gardetix.engine.EngineObject target, global::com.gardetix.engine.EngineObject math, global::com.gardetix.engine.Progress progress)
		{
			if (target == null) throw new NullReferenceException("invalid target: null is not allowed");
			if (math == null) throw new NullReferenceException("invalid math: null is not allowed");
			// Both objects pass through CheckEngine before any handle is read. From then on, only
			// target's engine handle is used, for the lookup and for the call.
			global::com.gardetix.impl.engine.Library.CheckEngine(target, math);
			var _engine = target.Engine.NativeReference;
			var _target = target.NativeReference;
			var _math = math.NativeReference;
			var _f_Process = global::com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<ProcessD>(_engine, _target, (int)IFACES.IFACE, (int)PROCESS_OFFSET.PROCESS);
			// The trailing parameter is passed as null here. The U1 return attribute reads the
			// native result as a one-byte boolean.
			bool _res = _f_Process(_engine, _target, _math, progress, null);
			if (_res == false) {
				global::com.gardetix.impl.engine.Library.GetError(_engine);
			}
		}
	}
}
