/*
 * Gives indexed access to the elements of a native part. GetElementCount returns how many there
 * are and fails with -1. GetElementAt returns the element at an index as a new MusicElement
 * wrapper and fails with a null pointer. Both resolve VO_IMusicPart functions by slot and call
 * them with the engine and target handles.
 */
using com.gardetix.music;
using com.gardetix.engine;
using System;
using System.Runtime.InteropServices;
using com.gardetix.impl.engine;

namespace com.gardetix.impl.music
{
    public sealed class IMusicPartInvoker
    {
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicPart;
        private const int GET_ELEMENT_COUNT = 0;
        private const int GET_ELEMENT_AT = 1;

        public IMusicPartInvoker() { }

        public Int32 GetElementCount(EngineObject target)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            unsafe
            {
                void* engine__ = target.Engine.NativeReference;
                void* target__ = target.NativeReference;
                GetElementCountD f = Library.GetDelegateForInterfaceFunction<GetElementCountD>(engine__, target__, IFACE, GET_ELEMENT_COUNT);
                int result = f(engine__, target__);
                // -1 goes to Library.GetError; a part with no elements returns 0 normally.
                if (result == -1)
                {
                    Library.GetError(engine__);
                }
                return result;
            }
        }

        public MusicElement GetElementAt(EngineObject target, Int32 index)
        {
            if (target == null)
            {
                throw new NullReferenceException("invalid target: null is not allowed");
            }
            Engine engine = target.Engine;
            unsafe
            {
                void* engine__ = engine.NativeReference;
                void* target__ = target.NativeReference;
                GetElementAtD f = Library.GetDelegateForInterfaceFunction<GetElementAtD>(engine__, target__, IFACE, GET_ELEMENT_AT);
                // The index reaches native code without a managed bounds check; a null pointer is
                // the failure value.
                void* result = f(engine__, target__, index);
                if (result == null)
                {
                    Library.GetError(engine__);
                }
                // EngineObjectFactory builds the wrapper from the engine and the pointer, and the
                // cast expects it to be a MusicElement.
                return (MusicElement)EngineObjectFactory.Create(engine, result);
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate Int32 GetElementCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetElementAtD(void* engine, void* target, Int32 index);
    }
}
