namespace com.gardetix.impl.keyboard
{
	using com.gardetix.engine;
	using com.gardetix.impl.engine;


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
        /// An empty static constructor stops the runtime from running type initialization early.
        /// </summary>
        static ServiceInitializer()
        {
        }

        /// <summary>
        /// Private so the class cannot be instantiated; it is used only through Initialize.
        /// </summary>
        private ServiceInitializer() {}
    }
}
