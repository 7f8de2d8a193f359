/*
 * Wraps a native configurer (engine type 257) tied to one configurable object. Apply runs a named
 * configuration from a bundle, and Exec runs script text, both through one shared invoker. Their
 * printed output is read with Messages and cleared with ClearMessages.
 */
using com.gardetix.engine;
using com.gardetix.impl.configurationmanager;

namespace com.gardetix.configurationmanager
{
    /// <summary>
    /// Applies configurations and configuration scripts to one configurable object and collects
    /// the messages they print (type 257, from ConfigurationManager.CreateConfigurer).
    /// </summary>
    public sealed class Configurer : EngineObject
    {
        public ConfigurationManager ConfigurationManager
        {
            // Read from the engine on each access, giving the manager that created this
            // configurer.
            get { return iConfigurerInvoker.GetConfigurationManager(this); }
        }

        public EngineObject Configurable
        {
            get { return iConfigurerInvoker.GetConfigurable(this); }
        }

        public void Apply(string bundleName, string configurationName)
        {
            iConfigurerInvoker.Apply(this, bundleName, configurationName);
        }

        /// <summary>
        /// Takes script text directly, such as the text GetConfigurationScript returns, instead of
        /// a bundle and configuration name.
        /// </summary>
        public void Exec(string configurationScript)
        {
            iConfigurerInvoker.Exec(this, configurationScript);
        }

        public string Messages
        {
            get { return iConfigurerInvoker.GetMessages(this); }
        }

        public void ClearMessages()
        {
            iConfigurerInvoker.ClearMessages(this);
        }

        public new Configurer Acquire()
        {
            return (Configurer)base.Acquire();
        }

        internal unsafe Configurer(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IConfigurerInvoker iConfigurerInvoker = new IConfigurerInvoker();
    }
}
