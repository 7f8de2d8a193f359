/*
 * Fetches the shape segment of a native analyzer shape object. GetSegment resolves slot
 * GET_SEGMENT of IFACE, calls it with the engine and object pointers, and wraps the returned
 * native pointer through EngineObjectFactory.Create.
 */
using com.gardetix.engine;
using com.gardetix.shape;
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{

    public sealed class IAnalyzerShapeInvoker
    {
        private const int IFACE = 0x83B;
        private const int GET_SEGMENT = 0;
        public IAnalyzerShapeInvoker()
        {
        }
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetSegmentD(void* engine, void* target);
        /// <summary>
        /// A null pointer from native code marks failure and is reported to Library.GetError. The
        /// managed Engine goes to the factory, and the cast to ShapeSegment throws
        /// InvalidCastException if the wrapper is of another type.
        /// </summary>
        public unsafe ShapeSegment GetSegment(EngineObject target)
        {
            if (target is null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            var engine = target.Engine;
            var engineRef = engine.NativeReference;
            var self = target.NativeReference;
            var method = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetSegmentD>(engineRef, self, IFACE, GET_SEGMENT);
            var result = method(engineRef, self);
            if (result == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            return (ShapeSegment)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, result);
        }
    }
}
