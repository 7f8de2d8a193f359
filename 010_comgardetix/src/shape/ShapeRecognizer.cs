/*
 * Wraps a native shape recognizer. Create asks the library, through the engine, for a new native
 * object and wraps the pointer it returns. Every other member forwards to one of three static
 * invokers that all instances share. Per the Attach comment, a shape knowledge must be attached
 * before Process succeeds. After that, ModelCount and GetModelAt list the models, the sensitivity
 * pair reads and writes a value per model, and both Process overloads make the same call.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// Recognizes the segments of a shape document against the models of the shape knowledge
    /// attached to it; Process fills each segment's candidates.
    /// </summary>
    public sealed class ShapeRecognizer : EngineObject, IShapeDocumentProcessor
    {
        public static ShapeRecognizer Create(Engine engine)
        {
            // A null engine is rejected here, before its NativeReference is read, and surfaces as
            // a NullReferenceException carrying this message.
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            unsafe
            {
                // The enum value tells the library which kind of native object to create; the raw
                // pointer it returns becomes this wrapper's reference.
                return new ShapeRecognizer(engine, Library.CreateObject(engine.NativeReference, (int)VO_SHAPE_T.VO_ShapeRecognizer));
            }
        }

        /// <summary>
        /// Attaches a shape knowledge; without one, Process fails with MissingShapeKnowledgeException.
        /// </summary>
        public void Attach(ShapeKnowledge knowledge)
        {
            // Uses the shared attach invoker, the same kind HandwritingContext uses to attach its
            // resources.
            iAttachTargetInvoker.Attach(this, knowledge);
        }

        public uint ModelCount
        {
            get { return iShapeRecognizerInvoker.GetModelCount(this); }
        }

        public ShapeModel GetModelAt(uint index)
        {
            return iShapeRecognizerInvoker.GetModelAt(this, index);
        }

        /// <summary>
        /// How readily the given model is detected, from 0.0 to 1.0.
        /// </summary>
        public float GetModelDetectionSensitivity(ShapeModel model)
        {
            return iShapeRecognizerInvoker.GetModgarbeTiationSensitivity(this, model);
        }

        public void SetModelDetectionSensitivity(ShapeModel model, float sensitivity)
        {
            iShapeRecognizerInvoker.SetModgarbeTiationSensitivity(this, model, sensitivity);
        }

        public void Process(ShapeDocument document)
        {
            // Same call as the two-argument overload, with null passed where a progress would go.
            iShapeDocumentProcessorInvoker.Process(this, document, null);
        }

        public void Process(ShapeDocument document, Progress progress)
        {
            iShapeDocumentProcessorInvoker.Process(this, document, progress);
        }

        public new ShapeRecognizer Acquire()
        {
            return (ShapeRecognizer)base.Acquire();
        }

        internal unsafe ShapeRecognizer(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// Runs the shape service initialization before the first instance is created or any static
        /// member of this type is used.
        /// </summary>
        static ShapeRecognizer()
        {
            impl.shape.ServiceInitializer.Initialize();
        }

        /// <summary>
        /// Static and shared by every recognizer, so each call passes the instance it acts on.
        /// </summary>
        private static readonly IShapeRecognizerInvoker iShapeRecognizerInvoker = new IShapeRecognizerInvoker();
        private static readonly IShapeDocumentProcessorInvoker iShapeDocumentProcessorInvoker = new IShapeDocumentProcessorInvoker();
        private static readonly IAttachTargetInvoker iAttachTargetInvoker = new IAttachTargetInvoker();
    }
}
