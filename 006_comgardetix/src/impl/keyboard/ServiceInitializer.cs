namespace com.gardetix.impl.keyboard
{
	using com.gardetix.engine;
	using com.gardetix.impl.engine;
	using com.gardetix.keyboard;


    /// <summary>
	/// This class initializes all engine services in the com.gardetix.impl.keyboard namespace.
	/// </summary>
	public sealed class ServiceInitializer
    {
        /// <summary>
        /// Initialization method to call once to initialize all static fields in the com.gardetix.impl.keyboard namespace.
        /// </summary>
        public static void Initialize()
		{
        }

        /// <summary>
        /// Registers the keyboard object types, so the engine's keyboard objects are wrapped in their classes.
        /// </summary>
        static ServiceInitializer()
        {
            EngineObjectFactory.Register((int) VO_KEYBOARD_T.VO_KeyboardInput, typeof(KeyboardInput));
            EngineObjectFactory.Register((int) VO_KEYBOARD_T.VO_KeyboardLayout, typeof(KeyboardLayout));
        }

        /// <summary>
        /// Private so the class cannot be instantiated; it is used only through Initialize.
        /// </summary>
        private ServiceInitializer() {}
    }
}
