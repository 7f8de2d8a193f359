/*
 * Calls the shape engine's native knowledge interface. Each method rejects a null target, looks up
 * a Cdecl function by interface id and slot, and calls it with the engine pointer and then the
 * target pointer. A failure value goes to Library.GetError. GetModelCount and GetModelAt together
 * let a caller walk the models by index.
 */
using System;
using System.Runtime.InteropServices;

using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using Library = com.gardetix.impl.engine.Library;
	using voString = com.gardetix.impl.engine.voString;

	public sealed class IShapeKnowledgeInvoker
	{
		/// <summary>
		/// The interface id and slot number pick which native function
		/// GetDelegateForInterfaceFunction returns: slot 0 gives the count and slot 1 the lookup by
		/// index.
		/// </summary>
		private const int IFACE = (int)com.gardetix.impl.shape.VO_SHAPE_I.VO_IShapeKnowledge;
		private const int GET_MODEL_COUNT = 0;
		private const int GET_MODEL_AT = 1;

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
			// -1 is the native failure value; any other count is cast to uint and returned.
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
			void* pModel = f(pEngine, pTarget, index);
			if (pModel == null) {
				Library.GetError(pEngine);
			}
			return (com.gardetix.shape.ShapeModel)impl.engine.EngineObjectFactory.Create(engine, pModel);
		}
	}
}
