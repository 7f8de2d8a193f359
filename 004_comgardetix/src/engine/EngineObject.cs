using System;
using System.Reflection;
using com.gardetix.impl.engine;
using com.gardetix.impl.io;

namespace com.gardetix.engine
{
    /// <summary>
    /// Managed wrapper of one native engine object reference. Dispose releases the reference;
    /// Acquire takes another reference to the same native object in a new wrapper.
    /// </summary>
    public abstract class EngineObject : IEngineObject, IDisposable
    {
        private readonly Engine engine;
        private unsafe void* nativeReference;

        /// <summary>
        /// Wraps a reference the engine handed out; the wrapper owns it from now on. Every
        /// wrapper class declares a non-public (Engine, void*) constructor that calls this one,
        /// which is what EngineObjectFactory looks up.
        /// </summary>
        protected unsafe EngineObject(Engine engine, void* reference)
        {
            if (engine == null)
                throw new NullReferenceException("invalid engine: null is not allowed");
            if (reference == null)
                throw new NullReferenceException("invalid reference: null is not allowed");
            this.engine = engine;
            this.nativeReference = reference;
        }

        public Engine Engine
        {
            get { return engine; }
        }

        public unsafe void* NativeReference
        {
            get
            {
                if (nativeReference == null)
                    throw new InvalidOperationException("engine object is disposed");
                return nativeReference;
            }
        }

        public unsafe bool Disposed
        {
            get { return nativeReference == null; }
        }

        /// <summary>
        /// Loads an object (a resource, a document) from a file; its wrapper class is the one
        /// registered for the loaded object's type.
        /// </summary>
        public static EngineObject Load(Engine engine, string fileName)
        {
            if (engine == null)
                throw new NullReferenceException("invalid engine: null is not allowed");
            if (fileName == null)
                throw new NullReferenceException("invalid fileName: null is not allowed");
            unsafe
            {
                return EngineObjectFactory.Create(engine, Library.LoadObject(engine.NativeReference, fileName));
            }
        }

        /// <summary>
        /// A new wrapper of this object's class holding its own reference; both must be disposed.
        /// </summary>
        public EngineObject Acquire()
        {
            unsafe
            {
                void* reference = Library.AcquireObject(engine.NativeReference, NativeReference);
                ConstructorInfo ci = GetType().GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding, null, new Type[] { typeof(Engine), typeof(void*) }, null);
                if (ci != null)
                {
                    return (EngineObject)ci.Invoke(new Object[] { engine, (IntPtr)reference });
                }
                return EngineObjectFactory.Create(engine, reference);
            }
        }

        public unsafe void Dispose()
        {
            if (nativeReference == null)
                return;
            void* reference = nativeReference;
            nativeReference = null;
            // The engine's own destruction already released what it owned.
            if (!engine.Disposed)
                Library.ReleaseObject(engine.NativeReference, reference);
        }

        public override unsafe string ToString()
        {
            if (Disposed)
                return GetType().Name + "(DISPOSED)";
            if (engine.Disposed)
                return GetType().Name;
            ToStringHelper helper = ToStringHelper.Create(engine);
            try
            {
                return helper.ToString(this);
            }
            finally
            {
                helper.Dispose();
            }
        }

        /// <summary>
        /// Two wrappers are equal when the engine reports them as the same native object.
        /// </summary>
        public override unsafe bool Equals(object obj)
        {
            EngineObject other = obj as EngineObject;
            if (other == null || other.engine != engine)
                return false;
            if (Disposed || other.Disposed)
                return ReferenceEquals(this, other);
            return Library.IsSame(engine.NativeReference, nativeReference, other.nativeReference);
        }

        /// <summary>
        /// Equal objects share an engine and a native type, so both go into the hash.
        /// </summary>
        public override unsafe int GetHashCode()
        {
            if (Disposed || engine.Disposed)
                return engine.GetHashCode();
            return engine.GetHashCode() ^ Library.GetType(engine.NativeReference, nativeReference);
        }
    }
}
