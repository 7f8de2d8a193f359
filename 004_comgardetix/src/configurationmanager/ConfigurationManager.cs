/*
 * Wraps a native configuration manager (engine type 256) that looks up bundles in its search
 * directories. It applies named configurations to other engine objects, either directly with
 * Configure or through a Configurer created for one object. ListBundles and the other lookups work
 * from the directories given through AddSearchDir. Every method forwards to one shared static
 * invoker, passing this instance as the target.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.configurationmanager;

namespace com.gardetix.configurationmanager
{
    /// <summary>
    /// Finds configuration bundles in its search path and applies their configurations to engine
    /// objects (type 256).
    /// </summary>
    public sealed class ConfigurationManager : EngineObject
    {
        public static ConfigurationManager Create(Engine engine)
        {
            // A null engine throws NullReferenceException before anything native is created.
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            // The unsafe block is needed only because CreateObject returns a raw native pointer.
            unsafe
            {
                return new ConfigurationManager(engine, Library.CreateObject(engine.NativeReference, TYPE));
            }
        }

        public void ClearSearchPath()
        {
            iConfigurationManagerInvoker.ClearSearchPath(this);
        }

        public void AddSearchDir(string directoryName)
        {
            iConfigurationManagerInvoker.AddSearchDir(this, directoryName);
        }

        /// <summary>
        /// Applies the configuration configurationName of bundle bundleName to configurable.
        /// </summary>
        public void Configure(string bundleName, string configurationName, EngineObject configurable)
        {
            iConfigurationManagerInvoker.Configure(this, bundleName, configurationName, configurable);
        }

        /// <summary>
        /// Returns a Configurer bound to configurable, which can apply several configurations or
        /// scripts in turn and keep their messages.
        /// </summary>
        public Configurer CreateConfigurer(EngineObject configurable)
        {
            return iConfigurationManagerInvoker.CreateConfigurer(this, configurable);
        }

        public string[] ListBundles()
        {
            return iConfigurationManagerInvoker.ListBundles(this);
        }

        public string[] ListConfigurations(string bundleName)
        {
            return iConfigurationManagerInvoker.ListConfigurations(this, bundleName);
        }

        public ConfigurationType GetConfigurationType(string bundleName, string configurationName)
        {
            return iConfigurationManagerInvoker.GetConfigurationType(this, bundleName, configurationName);
        }

        public string GetConfigurationScript(string bundleName, string configurationName)
        {
            return iConfigurationManagerInvoker.GetConfigurationScript(this, bundleName, configurationName);
        }

        public void SetEnv(string name, string value)
        {
            iConfigurationManagerInvoker.SetEnv(this, name, value);
        }

        public string GetEnv(string name)
        {
            return iConfigurationManagerInvoker.GetEnv(this, name);
        }

        public new ConfigurationManager Acquire()
        {
            return (ConfigurationManager)base.Acquire();
        }

        internal unsafe ConfigurationManager(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// Type code handed to the engine's factory in Create.
        /// </summary>
        private const int TYPE = 256;

        /// <summary>
        /// Shared by all instances, and each call passes the instance it acts on.
        /// </summary>
        private static readonly IConfigurationManagerInvoker iConfigurationManagerInvoker = new IConfigurationManagerInvoker();
    }
}
