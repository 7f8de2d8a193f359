using com.gardetix.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// One interpretation of a shape segment; the engine hands back its concrete kind
    /// (ShapeRecognized, ShapeScratchOut, ShapeErased, ShapeRejected).
    /// </summary>
    public class ShapeCandidate : EngineObject
    {
        public new ShapeCandidate Acquire()
        {
            return (ShapeCandidate)base.Acquire();
        }

        internal unsafe ShapeCandidate(Engine engine, void* reference) : base(engine, reference)
        {
        }
    }

    /// <summary>
    /// The segment was recognized as a model, drawn by its primitives.
    /// </summary>
    public sealed class ShapeRecognized : ShapeCandidate
    {
        public ShapeModel Model
        {
            get { return iShapeRecognizedInvoker.GetModel(this); }
        }

        public float ResemblanceScore
        {
            get { return iShapeRecognizedInvoker.GetResemblanceScore(this); }
        }

        public float NormalizedRecognitionScore
        {
            get { return iShapeRecognizedInvoker.GetNormalizedRecognitionScore(this); }
        }

        public uint PrimitiveCount
        {
            get { return iShapeRecognizedInvoker.GetPrimitiveCount(this); }
        }

        public ShapePrimitive GetPrimitiveAt(uint index)
        {
            return iShapeRecognizedInvoker.GetPrimitiveAt(this, index);
        }

        public new ShapeRecognized Acquire()
        {
            return (ShapeRecognized)base.Acquire();
        }

        internal unsafe ShapeRecognized(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeRecognizedInvoker iShapeRecognizedInvoker = new IShapeRecognizedInvoker();
    }

    /// <summary>
    /// The segment is a scratch-out gesture over other ink.
    /// </summary>
    public sealed class ShapeScratchOut : ShapeCandidate
    {
        public new ShapeScratchOut Acquire()
        {
            return (ShapeScratchOut)base.Acquire();
        }

        internal unsafe ShapeScratchOut(Engine engine, void* reference) : base(engine, reference)
        {
        }
    }

    /// <summary>
    /// The segment's ink was erased by a scratch-out.
    /// </summary>
    public sealed class ShapeErased : ShapeCandidate
    {
        public new ShapeErased Acquire()
        {
            return (ShapeErased)base.Acquire();
        }

        internal unsafe ShapeErased(Engine engine, void* reference) : base(engine, reference)
        {
        }
    }

    /// <summary>
    /// The segment matched no model; its ink stays as it was drawn.
    /// </summary>
    public sealed class ShapeRejected : ShapeCandidate
    {
        public new ShapeRejected Acquire()
        {
            return (ShapeRejected)base.Acquire();
        }

        internal unsafe ShapeRejected(Engine engine, void* reference) : base(engine, reference)
        {
        }
    }
}
