using com.gardetix.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// The shape resource (loaded with EngineObject.Load) that lists the models a recognizer it is
    /// attached to can recognize.
    /// </summary>
    public sealed class ShapeKnowledge : EngineObject
    {
        public uint ModelCount
        {
            get { return iShapeKnowledgeInvoker.GetModelCount(this); }
        }

        public ShapeModel GetModelAt(uint index)
        {
            return iShapeKnowledgeInvoker.GetModelAt(this, index);
        }

        public new ShapeKnowledge Acquire()
        {
            return (ShapeKnowledge)base.Acquire();
        }

        internal unsafe ShapeKnowledge(Engine engine, void* reference) : base(engine, reference)
        {
        }

        static ShapeKnowledge()
        {
            impl.shape.ServiceInitializer.Initialize();
        }

        private static readonly IShapeKnowledgeInvoker iShapeKnowledgeInvoker = new IShapeKnowledgeInvoker();
    }
}
