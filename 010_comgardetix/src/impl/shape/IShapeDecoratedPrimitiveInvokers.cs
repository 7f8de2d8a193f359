/*
 * Fills decorated line data and decorated elliptic arc data from the engine, using one invoker
 * class per primitive kind. Both take the same steps: reject a null target, resolve slot 0 of
 * their own interface to a Cdecl delegate, and pass a new struct by reference for the native side
 * to fill. If the call returns false, they consult Library.GetError before returning the struct.
 */
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.shape
{
    /// <summary>
    /// Reads a decorated line's data through native interface 0x1009 (VO_IShapeDecoratedLine),
    /// laid out as the plain line interface 0x1008: slot 0 fills the data struct.
    /// </summary>
    public sealed class IShapeDecoratedLineInvoker
    {
        private const int IFACE = (int)VO_SHAPE_I.VO_IShapeDecoratedLine;

        private const int GET_DATA = 0;

        public com.gardetix.shape.ShapeDecoratedLineData GetData(com.gardetix.engine.EngineObject target)
        {
            // Checked before target.Engine is touched, so a null target gets this message rather
            // than a bare dereference failure.
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
                void* eId = target.Engine.NativeReference;
                void* tId = target.NativeReference;
                var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(eId, tId, IFACE, GET_DATA);
                // A new struct is all zeros, which is what is returned if the native call fails
                // and GetError returns.
                com.gardetix.shape.ShapeDecoratedLineData ret = new com.gardetix.shape.ShapeDecoratedLineData();
                // By-ref passing lets the native code write straight into the sequential-layout
                // struct.
                if (!function(eId, tId, ref ret))
                    com.gardetix.impl.engine.Library.GetError(eId);
                return ret;
            }
        }

        /// <summary>
        /// U1 matches the native one-byte boolean; the default bool marshalling would read four
        /// bytes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool GetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeDecoratedLineData data);
    }

    /// <summary>
    /// Reads a decorated elliptic arc's data through native interface 0x100B
    /// (VO_IShapeDecoratedEllipticArc), laid out as the plain arc interface 0x100A.
    /// </summary>
    public sealed class IShapeDecoratedEllipticArcInvoker
    {
        private const int IFACE = (int)VO_SHAPE_I.VO_IShapeDecoratedEllipticArc;

        private const int GET_DATA = 0;

        public com.gardetix.shape.ShapeDecoratedEllipticArcData GetData(com.gardetix.engine.EngineObject target)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");

            unsafe
            {
                void* eId = target.Engine.NativeReference;
                void* tId = target.NativeReference;
                var function = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<GetDataD>(eId, tId, IFACE, GET_DATA);
                // The arc struct nests ShapeEllipticArcData, so the native side fills the arc and
                // both decorations in one call.
                com.gardetix.shape.ShapeDecoratedEllipticArcData ret = new com.gardetix.shape.ShapeDecoratedEllipticArcData();
                if (!function(eId, tId, ref ret))
                    com.gardetix.impl.engine.Library.GetError(eId);
                return ret;
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool GetDataD(void* engine, void* target, ref com.gardetix.shape.ShapeDecoratedEllipticArcData data);
    }
}
