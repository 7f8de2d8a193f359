using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// The engine's input object (type 102).
    /// </summary>
    public class Input : EngineObject, IInput
    {
        /// <summary>
        /// Empties the input; the flag is handed to the native clear unchanged.
        /// </summary>
        public void Clear(bool freeFunctions)
        {
            iInputInvoker.Clear(this, freeFunctions);
        }

        public new Input Acquire()
        {
            return (Input)base.Acquire();
        }

        protected internal unsafe Input(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IInputInvoker iInputInvoker = new IInputInvoker();
    }
}
