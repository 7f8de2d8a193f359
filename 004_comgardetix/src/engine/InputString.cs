/*
 * Managed handle for a native input-string object. Create asks the native library for a new object
 * of the INPUTSTRING kind under a given engine. Every other operation forwards this handle, as the
 * target, to one shared invoker that makes the native call.
 */
using com.gardetix.engine;
using System;


namespace com.gardetix.engine
{
    public sealed class InputString : EngineObject
    {
        /// <summary>
        /// Shared by all InputString instances; each call passes the calling instance as the
        /// target.
        /// </summary>
        private static readonly com.gardetix.impl.engine.IInputStringInvoker iInputStringInvoker = new com.gardetix.impl.engine.IInputStringInvoker();
        
        public static InputString Create(Engine engine)
        {
            // A null engine is rejected before its native reference is read.
            if (engine == null) throw new System.NullReferenceException("invalid parent engine: null is not allowed");

            unsafe {
                return new InputString(engine, com.gardetix.impl.engine.Library.CreateObject(engine.NativeReference, com.gardetix.impl.engine.IObjectKind.INPUTSTRING));
            }
        }
        
        public void Clear()
        {
            iInputStringInvoker.Clear(this);
        }
                
        public void AddAlternate(String alternate, float probability)
        {
            iInputStringInvoker.AddAlternate(this, alternate, probability);
        }
        
        public void AddAlternate(Charset charset, byte[] alternate, float probability)
        {
            iInputStringInvoker.AddAlternate(this, charset, alternate, probability);
        }
        
        /// <summary>
        /// Hides the base Acquire only so that the result comes back typed as InputString instead
        /// of the base type.
        /// </summary>
        public new InputString Acquire()
        {
            return (InputString)base.Acquire();
        }
                        
        internal unsafe InputString(Engine engine, void* reference) : base(engine, reference)
        {                        
        }
    }
}
