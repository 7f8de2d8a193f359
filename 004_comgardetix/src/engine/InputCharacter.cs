/*
 * Creates a native input character and fills it with candidate strings, each with a probability,
 * given either as a .NET string or as bytes in a named charset. FloatStructuredInput.AddCharacter
 * then passes the character to an input.
 */
using System;
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// One input character given as weighted alternates (type 111).
    /// </summary>
    public sealed class InputCharacter : EngineObject
    {
        public static InputCharacter Create(Engine engine)
        {
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            unsafe
            {
                // Creates a native object of the input-character type; the new wrapper owns that
                // reference and must be disposed.
                return new InputCharacter(engine, Library.CreateObject(engine.NativeReference, (int)VO_ENGINE_T.VO_InputCharacter));
            }
        }

        public void Clear()
        {
            iInputCharacterInvoker.Clear(this);
        }

        public void AddAlternate(String alternate, float probability)
        {
            iInputCharacterInvoker.AddAlternate(this, alternate, probability);
        }

        public void AddAlternate(Charset charset, byte[] alternate, float probability)
        {
            iInputCharacterInvoker.AddAlternate(this, charset, alternate, probability);
        }

        public new InputCharacter Acquire()
        {
            return (InputCharacter)base.Acquire();
        }

        /// <summary>
        /// Internal, so outside code gets instances only through Create, Acquire or
        /// EngineObjectFactory.
        /// </summary>
        internal unsafe InputCharacter(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IInputCharacterInvoker iInputCharacterInvoker = new IInputCharacterInvoker();
    }
}
