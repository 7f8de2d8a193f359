/*
 * Maps integer type codes reported by the native engine to managed wrapper classes, and builds the
 * wrapper for a native reference. Create first looks in a static registry shared by every caller;
 * on a miss it asks the native library for a service name, loads the assembly named after it and
 * calls that assembly's public static Initialize, then reads the registry again. Lookup only
 * succeeds if Initialize called Register for that code. Any failure along this path ends in an
 * Unknown wrapper rather than an exception.
 */
namespace com.gardetix.impl.engine {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;

    public sealed class EngineObjectFactory {
        private const int INITIAL_SIZE = 64;

        public static unsafe com.gardetix.engine.EngineObject Create(com.gardetix.engine.Engine engine, int type, void* reference) {
            Type concrete;
            if (!registry.TryGetValue(type, out concrete))
            {
                // A null service name means there is no assembly to load, so concrete stays null
                // and the Unknown fallback is used.
                string serviceName = Library.TypeToServiceName(engine.NativeReference, type);
                if (serviceName != null)
                {
                    // The assembly name is built from the service name, so a service "x" must ship
                    // as assembly "com.gardetix.x".
                    Assembly assembly = Assembly.Load(new AssemblyName("com.gardetix." + serviceName));
                    if (assembly != null)
                    {
                        string serviceInitializerName = "com.gardetix.impl." + serviceName + ".ServiceInitializer";
                        try
                        {
                            // If the type or method is missing, GetType or GetMethod returns null
                            // and the next call throws; the empty catch turns that into the
                            // Unknown fallback.
                            Type serviceInitializerType = assembly.GetType(serviceInitializerName);
                            MethodInfo serviceInitializerMethod = serviceInitializerType.GetMethod("Initialize", BindingFlags.Static | BindingFlags.Public | BindingFlags.ExactBinding);
                            serviceInitializerMethod.Invoke(serviceInitializerType, null);
                            // The indexer throws KeyNotFoundException when Initialize did not
                            // register this code; it is swallowed below, leaving concrete null.
                            concrete = registry[type];
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            if (concrete == null)
            {
                return new Unknown(engine, type, reference);
            }
            // The wrapper class must declare a non-public instance constructor taking exactly
            // (Engine, void*); ExactBinding rejects any other parameter types.
            ConstructorInfo ci = concrete.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding, null, new Type[] { typeof(com.gardetix.engine.Engine), typeof(void *) }, null);
            if (ci != null)
            {
                // The pointer is passed as an IntPtr because a void* cannot be stored in an object
                // array.
                return (com.gardetix.engine.EngineObject)ci.Invoke(new Object[] { engine, (IntPtr)reference });
            }
            return new Unknown(engine, type, reference);
        }

        public static unsafe com.gardetix.engine.EngineObject Create(com.gardetix.engine.Engine engine, void* reference) {
            // Reads the type code from the native object itself, then uses the same lookup and
            // fallback as the overload above.
            int type = Library.GetType(engine.NativeReference, reference);
            return Create(engine, type, reference);
        }

        public static void Register(int type, Type concrete) {
            // A later call with the same code replaces the earlier class.
            registry[type] = concrete;
        }

        private EngineObjectFactory() {
        }

        private static readonly Dictionary<int, Type> registry = new Dictionary<int, Type>(INITIAL_SIZE);

        /// <summary>
        /// Wraps a native object whose code has no usable registered class, keeping the code so
        /// ToString can show it.
        /// </summary>
        internal sealed class Unknown : com.gardetix.engine.EngineObject {

            private int type;

            internal unsafe Unknown(com.gardetix.engine.Engine engine, int type, void *reference) : base(engine, reference) {
                this.type = type;
            }

            public override unsafe System.String ToString() {
                StringBuilder sb = new StringBuilder();
                sb.Append("Unknown EngineObject");
                if (Disposed)
                {
                    sb.Append("(DISPOSED)");
                    return sb.ToString();
                }
                sb.Append('(');
                sb.Append(type);
                sb.Append(',');
                // Both pointers are cut to their low 32 bits and printed as lowercase hex with no
                // prefix, for example "Unknown EngineObject(7,1a2b,3c4d)".
                sb.Append(Convert.ToString((Int64)((UInt32)Engine.NativeReference), 16));
                sb.Append(',');
                sb.Append(Convert.ToString((Int64)((UInt32)NativeReference), 16));
                sb.Append(')');
                return sb.ToString();
            }
        }
    }
}
