/*
 * Reads the properties of a music tuplet (placement, brackets and number annotation) by calling
 * functions of a native engine interface on an engine object. Each method checks the target for
 * null and takes the native references of the target and of its engine. It then resolves a native
 * function by interface id and slot index through Library.GetDelegateForInterfaceFunction and
 * calls it with those references. A sentinel result (-1 for ints, null for pointers) sends the
 * engine reference to Library.GetError. Int results become an enum or count, and pointer results
 * are wrapped through EngineObjectFactory.
 */
using com.gardetix.engine;
using com.gardetix.impl.engine;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{
    public sealed unsafe class IMusicTupletInvoker
    {
        /// <summary>
        /// Interface id that, together with a slot index, picks which native function Library
        /// resolves.
        /// </summary>
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicTuplet;

        /// <summary>
        /// Slot indices within the tuplet interface; each is used with exactly one delegate type
        /// below, so a slot and its delegate must describe the same native signature.
        /// </summary>
        private const int GET_PLACEMENT = 0;
        private const int GET_BRACKET_COUNT = 1;
        private const int GET_BRACKET_AT = 2;
        private const int GET_NUMBER = 3;

        public com.gardetix.music.MusicPlacement GetPlacement(com.gardetix.engine.EngineObject target)
        {
            if(target == null)
            {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            // The engine reference goes first in every native call, ahead of the target reference.
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            IMusicTupletInvoker.GetPlacementD delegateForInterfaceFunction = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<IMusicTupletInvoker.GetPlacementD>(engineRef, targetRef, IMusicTupletInvoker.IFACE, IMusicTupletInvoker.GET_PLACEMENT);
            int result = delegateForInterfaceFunction(engineRef, targetRef);
            // -1 is the failure sentinel for int results; on it the engine's error is fetched
            // through Library.GetError.
            if(result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            // The native int maps to MusicPlacement by numeric value.
            return (com.gardetix.music.MusicPlacement)result;
        }

        public int GetBracketCount(com.gardetix.engine.EngineObject target)
        {
            if(target == null)
            {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            void* engineRef = target.Engine.NativeReference;
            void* targetRef = target.NativeReference;
            IMusicTupletInvoker.GetBracketCountD delegateForInterfaceFunction = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<IMusicTupletInvoker.GetBracketCountD>(engineRef, targetRef, IMusicTupletInvoker.IFACE, IMusicTupletInvoker.GET_BRACKET_COUNT);
            int result = delegateForInterfaceFunction(engineRef, targetRef);
            if(result == -1)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            // The count is returned unchanged, so a valid count of zero passes through like any
            // other value.
            return result;
        }

        public com.gardetix.music.MusicTupletBracket GetBracketAt(com.gardetix.engine.EngineObject target, int index)
        {
            if(target == null)
            {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            // The managed engine is kept in a local because EngineObjectFactory.Create needs it to
            // wrap the returned native pointer.
            com.gardetix.engine.Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            IMusicTupletInvoker.GetBracketAtD delegateForInterfaceFunction = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<IMusicTupletInvoker.GetBracketAtD>(engineRef, targetRef, IMusicTupletInvoker.IFACE, IMusicTupletInvoker.GET_BRACKET_AT);
            // The index is passed to native code as is; no range check is made on the managed
            // side.
            void* value = delegateForInterfaceFunction(engineRef, targetRef, index);
            // For pointer results, null is the failure sentinel.
            if(value == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            // The factory builds a managed wrapper for the pointer, which is then cast to
            // MusicTupletBracket.
            return (com.gardetix.music.MusicTupletBracket)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, value);
        }

        public com.gardetix.music.MusicAnnotation GetNumber(com.gardetix.engine.EngineObject target)
        {
            if(target == null)
            {
                throw new System.NullReferenceException("invalid target: null is not allowed");
            }
            com.gardetix.engine.Engine engine = target.Engine;
            void* engineRef = engine.NativeReference;
            void* targetRef = target.NativeReference;
            IMusicTupletInvoker.GetNumberD delegateForInterfaceFunction = com.gardetix.impl.engine.Library.GetDelegateForInterfaceFunction<IMusicTupletInvoker.GetNumberD>(engineRef, targetRef, IMusicTupletInvoker.IFACE, IMusicTupletInvoker.GET_NUMBER);
            void* value = delegateForInterfaceFunction(engineRef, targetRef);
            if(value == null)
            {
                com.gardetix.impl.engine.Library.GetError(engineRef);
            }
            // The tuplet number comes back as a general annotation object, not as a plain integer.
            return (com.gardetix.music.MusicAnnotation)com.gardetix.impl.engine.EngineObjectFactory.Create(engine, value);
        }

        /// <summary>
        /// Cdecl delegates typing the native functions; each takes the engine and target pointers,
        /// and GetBracketAtD also takes the bracket index.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetPlacementD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetBracketCountD(void* engine, void* target);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetBracketAtD(void* engine, void* target, int index);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetNumberD(void* engine, void* target);
    }
}
