/*
 * Creates a native shape beautifier and runs it over a ShapeDocument, optionally reporting through
 * a Progress object. Both Process overloads forward to one static document-processor invoker; the
 * overload without progress passes null.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// Beautifies the recognized primitives of a shape document (aligns, connects and evens them
    /// out) when it processes the document after the recognizer.
    /// </summary>
    public sealed class ShapeBeautifier : EngineObject, IShapeDocumentProcessor
    {
        public static ShapeBeautifier Create(Engine engine)
        {
            // Checked before engine.NativeReference is read, so a null engine fails with this
            // message.
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            unsafe
            {
                return new ShapeBeautifier(engine, Library.CreateObject(engine.NativeReference, (int)VO_SHAPE_T.VO_ShapeBeautifier));
            }
        }

        public void Process(ShapeDocument document)
        {
            // A null progress means the run reports no progress.
            iShapeDocumentProcessorInvoker.Process(this, document, null);
        }

        public void Process(ShapeDocument document, Progress progress)
        {
            iShapeDocumentProcessorInvoker.Process(this, document, progress);
        }

        public new ShapeBeautifier Acquire()
        {
            return (ShapeBeautifier)base.Acquire();
        }

        internal unsafe ShapeBeautifier(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// Runs on first use of the type, so shape services are initialized before Create allocates
        /// the native object.
        /// </summary>
        static ShapeBeautifier()
        {
            impl.shape.ServiceInitializer.Initialize();
        }

        /// <summary>
        /// C# runs static field initializers before the static constructor body, so this invoker
        /// exists before Initialize is called.
        /// </summary>
        private static readonly IShapeDocumentProcessorInvoker iShapeDocumentProcessorInvoker = new IShapeDocumentProcessorInvoker();
    }
}
