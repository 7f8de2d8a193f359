/*
 * Calls the shape engine's native recognizer interface: the model count, a model by index, and
 * reading and writing a sensitivity for each model. Every method rejects null arguments and gets
 * the native function for its slot through Library.GetDelegateForInterfaceFunction. Methods that
 * take a model pass the recognizer and the model to Library.CheckEngine before reading their
 * pointers. Each native call signals failure with its own return value (-1, null, a negative float
 * or false), and that case goes to Library.GetError.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using Library = com.gardetix.impl.engine.Library;
	using voString = com.gardetix.impl.engine.voString;

	public sealed class IShapeRecognizerInvoker
	{
		private const int IFACE = (int)com.gardetix.impl.shape.VO_SHAPE_I.VO_IShapeRecognizer;
		private const int GET_MODEL_COUNT = 0;
		private const int GET_MODEL_AT = 1;
		/// <summary>
		/// Slots 2 and 3 hold the sensitivity getter and setter. Slots 0 and 1 match the knowledge
		/// interface's slots but live under a different interface id.
		/// </summary>
		private const int GET_MODEL_DETECTION_SENSITIVITY = 2;
		private const int SET_MODEL_DETECTION_SENSITIVITY = 3;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate int GetModelCountD(void* engine, void* target);

		public unsafe uint GetModelCount(com.gardetix.engine.EngineObject target)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			GetModelCountD f = Library.GetDelegateForInterfaceFunction<GetModelCountD>(pEngine, pTarget, IFACE, GET_MODEL_COUNT);
			int count = f(pEngine, pTarget);
			if (count == -1) {
				Library.GetError(pEngine);
			}
			return (uint)count;
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate void* GetModelAtD(void* engine, void* target, uint index);

		public unsafe com.gardetix.shape.ShapeModel GetModelAt(com.gardetix.engine.EngineObject target, uint index)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			GetModelAtD f = Library.GetDelegateForInterfaceFunction<GetModelAtD>(pEngine, pTarget, IFACE, GET_MODEL_AT);
			// The index reaches native code with no managed check against GetModelCount. A
			// non-null pointer is wrapped by EngineObjectFactory.Create and cast to ShapeModel.
			void* pModel = f(pEngine, pTarget, index);
			if (pModel == null) {
				Library.GetError(pEngine);
			}
			return (com.gardetix.shape.ShapeModel)impl.engine.EngineObjectFactory.Create(engine, pModel);
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private unsafe delegate float GetModgarbeTiationSensitivityD(void* engine, void* target, void* model);

		public unsafe float GetModgarbeTiationSensitivity(com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapeModel model)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (model == null) {
				throw new NullReferenceException("invalid model: null is not allowed");
			}
			Library.CheckEngine(target, model);
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			void* pModel = model.NativeReference;
			GetModgarbeTiationSensitivityD f = Library.GetDelegateForInterfaceFunction<GetModgarbeTiationSensitivityD>(pEngine, pTarget, IFACE, GET_MODEL_DETECTION_SENSITIVITY);
			float sensitivity = f(pEngine, pTarget, pModel);
			// The setter only accepts values from 0.0f to 1.0f, so a value below 0.0f counts as
			// failure, while 0.0f itself is a normal result.
			if (sensitivity < 0.0f) {
				Library.GetError(pEngine);
			}
			return sensitivity;
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return:MarshalAs(UnmanagedType.U1)]
		private unsafe delegate bool SetModgarbeTiationSensitivityD(void* engine, void* target, void* model, float sensitivity);

		public unsafe void SetModgarbeTiationSensitivity(com.gardetix.engine.EngineObject target, com.gardetix.shape.ShapeModel model, float sensitivity)
		{
			if (target == null) {
				throw new NullReferenceException("invalid target: null is not allowed");
			}
			if (model == null) {
				throw new NullReferenceException("invalid model: null is not allowed");
			}
			// Both ends are included: 0.0f and 1.0f pass, while 1.5f or -0.1f throw
			// ArgumentException before any native call.
			if (sensitivity < 0.0f || sensitivity > 1.0f) {
				throw new ArgumentException("invalid sensitivity: must lie in the 0.0f ... 1.0f range");
			}
			Library.CheckEngine(target, model);
			Engine engine = target.Engine;
			void* pEngine = engine.NativeReference;
			void* pTarget = target.NativeReference;
			void* pModel = model.NativeReference;
			SetModgarbeTiationSensitivityD f = Library.GetDelegateForInterfaceFunction<SetModgarbeTiationSensitivityD>(pEngine, pTarget, IFACE, SET_MODEL_DETECTION_SENSITIVITY);
			bool success = f(pEngine, pTarget, pModel, sensitivity);
			if (!success) {
				Library.GetError(pEngine);
			}
		}
	}
}
