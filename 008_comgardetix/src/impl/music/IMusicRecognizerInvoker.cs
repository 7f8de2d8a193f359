/*
 * Runs the native music recognizer on a document. It checks both objects and resolves function
 * slot 0 of the target's IMusicRecognizer interface through
 * Library.GetDelegateForInterfaceFunction. It then calls that function with the engine, target and
 * document handles plus the caller's Progress, and hands a false result to Library.GetError.
 */
using System;
using com.gardetix.impl.engine;
using com.gardetix.engine;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.music
{

    public sealed class IMusicRecognizerInvoker
    {

        /// <summary>
        /// Native signature with the cdecl convention; the bool comes back as one byte, and Process
        /// always passes the final pointer as null.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe private delegate bool ProcessD(void *engine, void *target, void *music, Progress progress, void *param);
        private const int IFACE = (int)VO_MUSIC_I.VO_IMusicRecognizer;
        private const int PROCESS = 0;

        public unsafe void Process(EngineObject target, EngineObject document, Progress progress)
        {
            if (target == null)
                throw new NullReferenceException("invalid target: null is not allowed");
            if (document == null)
                throw new NullReferenceException("invalid document: null is not allowed");
            Library.CheckEngine(target, document);
            void* engineHandle = target.Engine.NativeReference;
            void* targetHandle = target.NativeReference;
            void* documentHandle = document.NativeReference;
            var lpfn = Library.GetDelegateForInterfaceFunction<ProcessD>(engineHandle, targetHandle, IFACE, PROCESS);
            var failure = !lpfn(engineHandle, targetHandle, documentHandle, progress, null);
            if (failure)
            {
                Library.GetError(engineHandle);
            }
        }

    }

}
