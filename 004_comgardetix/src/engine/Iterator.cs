using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// Walks a native sequence: read the current element (in the subclass), then Next until AtEnd.
    /// </summary>
    public abstract class Iterator : EngineObject
    {
        public bool AtEnd
        {
            get { return iIteratorInvoker.IsAtEnd(this); }
        }

        public void Next()
        {
            iIteratorInvoker.Next(this);
        }

        protected unsafe Iterator(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IIteratorInvoker iIteratorInvoker = new IIteratorInvoker();
    }
}
