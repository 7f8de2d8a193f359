/*
 * Runs the native shape-document processor over a document. Process checks that both objects are
 * non-null and passes them to Library.CheckEngine, then looks up the processor interface's only
 * slot, PROCESS, and calls it with the target's engine pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace com.gardetix.impl.shape
{

public sealed class IShapeDocumentProcessorInvoker
{

    private const int IFACE      = (int)VO_SHAPE_I.VO_IShapeDocumentProcessor;

    private const int PROCESS = 0;



    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe delegate bool ProcessD(void* engine, void* target, void* document, com.gardetix.engine.Progress progress, void* param);



    public IShapeDocumentProcessorInvoker()
    {
    }

    public unsafe void Process (com.gardetix.engine.EngineObject target, com.gardetix.engine.EngineObject document, com.gardetix.engine.Progress progress)
    {
        if (target == null)
        {
            throw new System.NullReferenceException("invalid target: null is not allowed");
        }
        if (document == null)
        {
            throw new System.NullReferenceException("invalid document: null is not allowed");
        }
        impl.engine.Library.CheckEngine(target, document);

        void* engineRef = target.Engine.NativeReference;
        void* objectRef = target.NativeReference;
        void* documentRef = document.NativeReference;
        ProcessD fct = impl.engine.Library.GetDelegateForInterfaceFunction<ProcessD>
            (engineRef, objectRef, IFACE, PROCESS);
        // The managed Progress delegate is passed straight through for the native side to call,
        // and the trailing parameter is always null.
        bool ret = fct(engineRef, objectRef, documentRef, progress, null);
        if (!ret)
        {
            impl.engine.Library.GetError(engineRef);
        }
    }



}

}
