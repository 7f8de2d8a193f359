using System;
using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// An engine object (type 113) whose behaviour is managed code: a subclass registers a table
    /// of callbacks for an interface (IUserObjectInvoker.RegisterInterface), which the engine then
    /// calls, for example to report changes to a listener.
    /// </summary>
    public class UserObject : EngineObject
    {
        protected unsafe UserObject(Engine engine) : base(engine, Create(engine))
        {
        }

        protected unsafe UserObject(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static unsafe void* Create(Engine engine)
        {
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            return Library.CreateObject(engine.NativeReference, (int)VO_ENGINE_T.VO_UserObject);
        }
    }
}
