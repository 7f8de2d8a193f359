using com.gardetix.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// A kind of shape the recognizer knows (line, circle, arrow, ...), named by its label.
    /// </summary>
    public sealed class ShapeModel : EngineObject
    {
        public string Label
        {
            get { return iShapeModelInvoker.GetLabel(this); }
        }

        /// <summary>
        /// The label encoded in the given charset.
        /// </summary>
        public byte[] GetLabel(Charset charset)
        {
            return iShapeModelInvoker.GetLabel(this, charset);
        }

        public new ShapeModel Acquire()
        {
            return (ShapeModel)base.Acquire();
        }

        internal unsafe ShapeModel(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeModelInvoker iShapeModelInvoker = new IShapeModelInvoker();
    }
}
