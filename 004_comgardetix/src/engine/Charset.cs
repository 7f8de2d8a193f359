using System;
using System.Text;
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// A character set known to the engine by name ("UTF-8", "UTF-16LE", "UTF-32", ...), in which
    /// strings are handed to and read from it (type 101).
    /// </summary>
    public sealed class Charset : EngineObject
    {
        /// <summary>
        /// The initializer of a charset is its name.
        /// </summary>
        public static Charset Create(Engine engine, string name)
        {
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            if (name == null)
                throw new NullReferenceException("invalid name: null is not allowed");
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            unsafe
            {
                fixed (byte* p = nameBytes)
                {
                    voString initializer = new voString();
                    initializer.bytes = p;
                    initializer.byteCount = (UIntPtr)nameBytes.Length;
                    void* reference = Library.CreateObject(engine.NativeReference, (int)VO_ENGINE_T.VO_Charset, &initializer, (uint)sizeof(voString));
                    return new Charset(engine, reference);
                }
            }
        }

        /// <summary>
        /// Code point put in place of a character this charset cannot hold.
        /// </summary>
        public int DefaultCharacter
        {
            get { return iCharsetInvoker.GetDefaultCharacter(this); }
            set { iCharsetInvoker.SetDefaultCharacter(this, value); }
        }

        /// <summary>
        /// Converts bytes in the given charset to this charset.
        /// </summary>
        public byte[] Convert(Charset charset, byte[] str)
        {
            return iCharsetInvoker.Convert(this, charset, str);
        }

        public new Charset Acquire()
        {
            return (Charset)base.Acquire();
        }

        internal unsafe Charset(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly ICharsetInvoker iCharsetInvoker = new ICharsetInvoker();
    }
}
