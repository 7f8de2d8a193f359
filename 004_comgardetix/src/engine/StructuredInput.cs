/*
 * Wraps the native structured input. Callers bracket strokes and strings between StartInputUnit
 * and EndInputUnit calls, and every call goes through one shared static invoker with the wrapper
 * as its first argument.
 */
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// An input grouped into units (type 107).
    /// </summary>
    public class StructuredInput : Input, IStructuredInput
    {
        public void StartInputUnit(InputUnit unit)
        {
            iStructuredInputInvoker.StartInputUnit(this, unit);
        }

        public void EndInputUnit(InputUnit unit)
        {
            iStructuredInputInvoker.EndInputUnit(this, unit);
        }

        public void AddString(string text)
        {
            iStructuredInputInvoker.AddString(this, text);
        }

        /// <summary>
        /// Byte form: the text is raw bytes whose encoding is named by charset, rather than a .NET
        /// string.
        /// </summary>
        public void AddString(Charset charset, byte[] text)
        {
            iStructuredInputInvoker.AddString(this, charset, text);
        }

        public new StructuredInput Acquire()
        {
            return (StructuredInput)base.Acquire();
        }

        /// <summary>
        /// Declared protected internal so FloatStructuredInput can chain to it and Acquire can find
        /// it by reflection.
        /// </summary>
        protected internal unsafe StructuredInput(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IStructuredInputInvoker iStructuredInputInvoker = new IStructuredInputInvoker();
    }
}
