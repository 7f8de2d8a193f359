/*
 * Calls the native configuration-manager functions of interface 260 on an engine object. Each
 * public method checks its arguments, reads the engine and target native pointers, fetches a typed
 * delegate for one function slot with Library.GetDelegateForInterfaceFunction, and calls it. A
 * false result, or -1 for the type query, is handed to Library.GetError with the engine pointer.
 * Strings go out as UTF-8 voString structs whose arrays stay pinned by fixed for the whole call,
 * and the charset argument is always null. List queries collect items through a StringListHandler
 * callback, while text queries call the same function twice: first for the byte length, then to
 * fill a buffer.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.configurationmanager;
using com.gardetix.impl.engine;
using com.gardetix.engine;


namespace com.gardetix.impl.configurationmanager
{
    public class IConfigurationManagerInvoker
    {
        /// <summary>
        /// Interface id passed with every delegate lookup. The slot constants below pick one
        /// function within it, so each slot must be paired with the delegate type that matches that
        /// function's signature.
        /// </summary>
        private const int IFACE = 260;
    
        private const int CLEAR_SEARCH_PATH = 0;
        private const int ADD_SEARCH_DIR = 1;
        private const int CONFIGURE = 2;
        private const int CREATE_CONFIGURER = 3;
        private const int LIST_BUNDLES = 4;
        private const int LIST_CONFIGURATIONS = 5;
        private const int GET_CONFIGURATION_TYPE = 6;
        private const int GET_CONFIGURATION_SCRIPT = 7;
        private const int SET_ENV = 8;
        private const int GET_ENV = 9;
        
        /// <summary>
        /// Clears the target's search path; only the engine and target pointers are passed, so
        /// there is no string to pin.
        /// </summary>
        public void ClearSearchPath(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            
            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ClearSearchPathD clearSearchPathD = Library.GetDelegateForInterfaceFunction<ClearSearchPathD>(unsafe_engine, unsafe_target, IFACE, CLEAR_SEARCH_PATH);
                
                bool success = clearSearchPathD(unsafe_engine, unsafe_target);
                if (!success) Library.GetError(unsafe_engine);
                
            }
        }

        /// <summary>
        /// Adds one directory to the target's search path; the name is sent as UTF-8 bytes rather
        /// than .NET characters.
        /// </summary>
        public void AddSearchDir(EngineObject target, string directoryName)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (directoryName == null) throw new System.NullReferenceException("invalid directoryName: null is not allowed");
            // Rejecting empty names here also means the pinned pointer below is never null, since
            // fixed over an empty array yields a null pointer.
            if (directoryName.Length == 0) throw new System.ArgumentException("invalid directoryName: empty string is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;

                AddSearchDirD addSearchDirD = Library.GetDelegateForInterfaceFunction<AddSearchDirD>(unsafe_engine, unsafe_target, IFACE, ADD_SEARCH_DIR);
                // byteCount holds the UTF-8 byte length, not the character count: "répertoire" has
                // 10 characters but 11 bytes, because é encodes as two bytes.
                voString unsafe_directoryName = new voString();
                byte[] directoryNameUTF8 = System.Text.Encoding.UTF8.GetBytes(directoryName);
                // The array stays pinned only inside this block, so the native call must happen
                // here; the pointer stored in the struct is not valid once the block ends.
                fixed (byte *directoryNameUTF8Ptr = directoryNameUTF8)
                {   
                    unsafe_directoryName.bytes = directoryNameUTF8Ptr;
                    unsafe_directoryName.byteCount = (System.UIntPtr)directoryNameUTF8.Length;
                    // The null third argument is the charset parameter of AddSearchDirD; this
                    // class never supplies one.
                    bool success = addSearchDirD(unsafe_engine, unsafe_target, null, &unsafe_directoryName);
                    if (!success) Library.GetError(unsafe_engine);                        
                }                
            }            
        }

        /// <summary>
        /// Applies a named configuration from a named bundle to the configurable object; all four
        /// arguments are required, and both names must be non-empty.
        /// </summary>
        public void Configure(EngineObject target, string bundleName, string configurationName, EngineObject configurable)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (bundleName == null) throw new System.NullReferenceException("invalid bundle name: null is not allowed");
            if (bundleName.Length == 0) throw new System.ArgumentException("invalid bundleName: empty string is not allowed");
            if (configurationName == null) throw new System.NullReferenceException("invalid configuration name: null is not allowed");
            if (configurationName.Length == 0) throw new System.ArgumentException("invalid configurationName: empty string is not allowed");
            if (configurable == null) throw new System.NullReferenceException("invalid configurable: null is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;

                void* unsafe_configurable = configurable.NativeReference;
                
                ConfigureD configureD = Library.GetDelegateForInterfaceFunction<ConfigureD>(unsafe_engine, unsafe_target, IFACE, CONFIGURE);
                voString unsafe_bundleName = new voString();
                byte[] bundleNameUTF8 = System.Text.Encoding.UTF8.GetBytes(bundleName);
                // The two fixed blocks are nested so that both name buffers stay pinned together
                // during the single native call.
                fixed (byte *bundleNameUTF8Ptr = bundleNameUTF8)
                {   
                    unsafe_bundleName.bytes = bundleNameUTF8Ptr;
                    unsafe_bundleName.byteCount = (System.UIntPtr)bundleNameUTF8.Length;                    
                    voString unsafe_configurationName = new voString();
                    byte[] configurationNameUTF8 = System.Text.Encoding.UTF8.GetBytes(configurationName);
                    fixed (byte *configurationNameUTF8Ptr = configurationNameUTF8)
                    {   
                        unsafe_configurationName.bytes = configurationNameUTF8Ptr;
                        unsafe_configurationName.byteCount = (System.UIntPtr)configurationNameUTF8.Length;                        
                        // configurable is passed as its raw native reference, alongside the two
                        // pinned name structs.
                        bool success = configureD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, &unsafe_configurationName, unsafe_configurable);
                        if (!success) Library.GetError(unsafe_engine);                        
                    }
                }                
            }            
        }

        /// <summary>
        /// Creates a native configurer for configurable and wraps it; a null native result becomes
        /// a null return instead of a wrapper.
        /// </summary>
        public Configurer CreateConfigurer(EngineObject target, EngineObject configurable)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (configurable == null) throw new System.NullReferenceException("invalid configurable: null is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;

                void* unsafe_configurable = configurable.NativeReference;

                CreateConfigurerD createConfigurerD = Library.GetDelegateForInterfaceFunction<CreateConfigurerD>(unsafe_engine, unsafe_target, IFACE, CREATE_CONFIGURER);
                void* result = createConfigurerD(unsafe_engine, unsafe_target, unsafe_configurable);
                // CreateConfigurerD returns a pointer rather than a success flag, so GetError is
                // called with false after every call, and only then is a null pointer turned into
                // a null return.
                Library.GetError(unsafe_engine, false); if ((System.IntPtr)result == System.IntPtr.Zero) return null;
                // The factory chooses the wrapper type; the cast to Configurer throws
                // InvalidCastException if it builds anything else.
                return (Configurer)EngineObjectFactory.Create(engine, result);
            }            
        }

        /// <summary>
        /// Lists bundle names by letting native code push each name into a callback; the array
        /// keeps the order in which the names arrive and is empty if none are reported.
        /// </summary>
        public string[] ListBundles(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ListBundlesD listBundlesD = Library.GetDelegateForInterfaceFunction<ListBundlesD>(unsafe_engine, unsafe_target, IFACE, LIST_BUNDLES);
                        
                List<string> itemList = new List<string>();

                // The handler appends into itemList, so the results are read from that list after
                // the call, not from the native return value.
                StringListHandler_ stringListHandler = new StringListHandler_(itemList);

                StringListHandler stringListHandlerWrapper = new StringListHandler(engine, stringListHandler);
                
                // The wrapper's Callback delegate is the function pointer that native code calls
                // once per item; the last null is the user parameter.
                bool success = listBundlesD(unsafe_engine, unsafe_target, null, stringListHandlerWrapper.Callback, null);
                
                // Destroy runs before the error check. Because the wrapper is still used here, it
                // stays reachable, together with its delegate, for the whole native call.
                stringListHandlerWrapper.Destroy();

                if (!success) Library.GetError(unsafe_engine);
                return itemList.ToArray();                        
            }            
        }
        
        /// <summary>
        /// Callback target that appends each reported item to the list it was given; that list
        /// belongs to the calling method, which reads it after the native call.
        /// </summary>
        public class StringListHandler_ : IStringListHandler
        {
            private List<string> stringList;

            public StringListHandler_(List<string> stringList)
            {
                this.stringList = stringList;
            }

            ~StringListHandler_()
            {
            }
            
            public void OnCompletion(string item)
            {
                stringList.Add(item);
            }
        }

        /// <summary>
        /// Lists configuration names in one bundle, using the same callback flow as ListBundles,
        /// with the bundle name pinned around the call.
        /// </summary>
        public string[] ListConfigurations(EngineObject target, string bundleName)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (bundleName == null) throw new System.NullReferenceException("invalid bundle name: null is not allowed");
            if (bundleName.Length == 0) throw new System.ArgumentException("invalid bundleName: empty string is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ListConfigurationsD listConfigurationsD = Library.GetDelegateForInterfaceFunction<ListConfigurationsD>(unsafe_engine, unsafe_target, IFACE, LIST_CONFIGURATIONS);
                voString unsafe_bundleName = new voString();
                byte[] bundleNameUTF8 = System.Text.Encoding.UTF8.GetBytes(bundleName);
                fixed (byte *bundleNameUTF8Ptr = bundleNameUTF8)
                {   
                    unsafe_bundleName.bytes = bundleNameUTF8Ptr;
                    unsafe_bundleName.byteCount = (System.UIntPtr)bundleNameUTF8.Length;
                    
                    List<string> itemList = new List<string>();

                    StringListHandler_ stringListHandler = new StringListHandler_(itemList);

                    StringListHandler stringListHandlerWrapper = new StringListHandler(engine, stringListHandler);
                    
                    // The bundle name stays valid because the call sits inside the fixed block,
                    // and the callback stays valid because the wrapper is used again afterwards.
                    bool success = listConfigurationsD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, stringListHandlerWrapper.Callback, null);
                    
                    stringListHandlerWrapper.Destroy();

                    if (!success) Library.GetError(unsafe_engine);
                    return itemList.ToArray();
                }                
            }            
        }

        /// <summary>
        /// Returns the kind of a named configuration. The native function returns an int, and -1
        /// marks failure.
        /// </summary>
        public ConfigurationType GetConfigurationType(EngineObject target, string bundleName, string configurationName)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (bundleName == null) throw new System.NullReferenceException("invalid bundle name: null is not allowed");
            if (bundleName.Length == 0) throw new System.ArgumentException("invalid bundleName: empty string is not allowed");
            if (configurationName == null) throw new System.NullReferenceException("invalid configuration name: null is not allowed");
            if (configurationName.Length == 0) throw new System.ArgumentException("invalid configurationName: empty string is not allowed");

            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                GetConfigurationTypeD getConfigurationTypeD = Library.GetDelegateForInterfaceFunction<GetConfigurationTypeD>(unsafe_engine, unsafe_target, IFACE, GET_CONFIGURATION_TYPE);
                voString unsafe_bundleName = new voString();
                byte[] bundleNameUTF8 = System.Text.Encoding.UTF8.GetBytes(bundleName);
                fixed (byte *bundleNameUTF8Ptr = bundleNameUTF8)
                {   
                    unsafe_bundleName.bytes = bundleNameUTF8Ptr;
                    unsafe_bundleName.byteCount = (System.UIntPtr)bundleNameUTF8.Length;
                    voString unsafe_configurationName = new voString();
                    byte[] configurationNameUTF8 = System.Text.Encoding.UTF8.GetBytes(configurationName);
                    fixed (byte *configurationNameUTF8Ptr = configurationNameUTF8)
                    {   
                        unsafe_configurationName.bytes = configurationNameUTF8Ptr;
                        unsafe_configurationName.byteCount = (System.UIntPtr)configurationNameUTF8.Length;                        
                        int result = getConfigurationTypeD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, &unsafe_configurationName);
                        if (result == -1) Library.GetError(unsafe_engine);
                        // The cast to ConfigurationType does not check the value, so any int the
                        // native side returns becomes an enum value; for example, 7 becomes
                        // (ConfigurationType)7 even if no member has that value.
                        return (ConfigurationType)result;
                    }
                }                
            }            
        }

        /// <summary>
        /// Reads a configuration's script text with a two-call protocol: the first call only learns
        /// the byte count, and the second fills a managed buffer of exactly that size.
        /// </summary>
        public string GetConfigurationScript(EngineObject target, string bundleName, string configurationName)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (bundleName == null) throw new System.NullReferenceException("invalid bundle name: null is not allowed");
            if (bundleName.Length == 0) throw new System.ArgumentException("invalid bundleName: empty string is not allowed");
            if (configurationName == null) throw new System.NullReferenceException("invalid configuration name: null is not allowed");
            if (configurationName.Length == 0) throw new System.ArgumentException("invalid configurationName: empty string is not allowed");

            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                GetConfigurationScriptD getConfigurationScriptD = Library.GetDelegateForInterfaceFunction<GetConfigurationScriptD>(unsafe_engine, unsafe_target, IFACE, GET_CONFIGURATION_SCRIPT);
                voString unsafe_bundleName = new voString();
                byte[] bundleNameUTF8 = System.Text.Encoding.UTF8.GetBytes(bundleName);
                fixed (byte *bundleNameUTF8Ptr = bundleNameUTF8)
                {   
                    unsafe_bundleName.bytes = bundleNameUTF8Ptr;
                    unsafe_bundleName.byteCount = (System.UIntPtr)bundleNameUTF8.Length;
                    voString unsafe_configurationName = new voString();
                    byte[] configurationNameUTF8 = System.Text.Encoding.UTF8.GetBytes(configurationName);
                    fixed (byte *configurationNameUTF8Ptr = configurationNameUTF8)
                    {   
                        unsafe_configurationName.bytes = configurationNameUTF8Ptr;
                        unsafe_configurationName.byteCount = (System.UIntPtr)configurationNameUTF8.Length;                        
                        // A new voString starts with a null bytes pointer; only byteCount is set
                        // before the first call.
                        voString configurationScript = new voString();
                        configurationScript.byteCount = (System.UIntPtr)0; // ask for the length
                        bool success = getConfigurationScriptD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, &unsafe_configurationName, &configurationScript);                        
                        if (!success) Library.GetError(unsafe_engine);
                        if (configurationScript.byteCount == System.UIntPtr.Zero) return ""; // if we have no characters, the string is terminated at first character
                        // The reported count, narrowed through uint to int, sizes the buffer; a
                        // script "a=1" reported as 3 bytes gets a 3-byte array.
                        byte[] configurationScriptUTF8 = new byte[(int)(uint)configurationScript.byteCount];
                        fixed (byte *configurationScriptUTF8Ptr = configurationScriptUTF8)
                        {
                            configurationScript.bytes = configurationScriptUTF8Ptr;
                            // The second call passes the same names, with bytes now pointing at
                            // the pinned buffer and byteCount still holding the reported size.
                            success = getConfigurationScriptD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, &unsafe_configurationName, &configurationScript);                        
                            if (!success) Library.GetError(unsafe_engine);
                            // Decoding uses the full array length, which equals the byte count
                            // from the first call.
                            return Encoding.UTF8.GetString(configurationScriptUTF8, 0, configurationScriptUTF8.Length);
                        }
                    }
                }                
            }            
        }

        /// <summary>
        /// Sets a named variable on the target. The name must be non-empty, but the value is only
        /// encoded: an empty value is sent as a zero-length string, and a null value makes
        /// Encoding.UTF8.GetBytes throw ArgumentNullException.
        /// </summary>
        public void SetEnv(EngineObject target, string name, string value)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (name == null) throw new System.NullReferenceException("invalid name: null is not allowed");
            if (name.Length == 0) throw new System.ArgumentException("invalid name: empty string is not allowed");
            
            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                SetEnvD setEnvD = Library.GetDelegateForInterfaceFunction<SetEnvD>(unsafe_engine, unsafe_target, IFACE, SET_ENV);
                voString unsafe_name = new voString();
                byte[] nameUTF8 = System.Text.Encoding.UTF8.GetBytes(name);
                fixed (byte *nameUTF8Ptr = nameUTF8)
                {   
                    unsafe_name.bytes = nameUTF8Ptr;
                    unsafe_name.byteCount = (System.UIntPtr)nameUTF8.Length;
                    voString unsafe_value = new voString();
                    byte[] valueUTF8 = System.Text.Encoding.UTF8.GetBytes(value);
                    // For an empty value the pinned pointer is null and byteCount is 0.
                    fixed (byte *valueUTF8Ptr = valueUTF8)
                    {   
                        unsafe_value.bytes = valueUTF8Ptr;
                        unsafe_value.byteCount = (System.UIntPtr)valueUTF8.Length;                        
                        bool success = setEnvD(unsafe_engine, unsafe_target, null, &unsafe_name, &unsafe_value);
                        if (!success) Library.GetError(unsafe_engine);                        
                    }
                }                
            }            
        }

        /// <summary>
        /// Reads a named variable with the same length-then-fill protocol as
        /// GetConfigurationScript; a reported count of zero returns an empty string without a
        /// second call.
        /// </summary>
        public string GetEnv(EngineObject target, string name)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (name == null) throw new System.NullReferenceException("invalid name: null is not allowed");
            if (name.Length == 0) throw new System.ArgumentException("invalid name: empty string is not allowed");

            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                GetEnvD getEnvD = Library.GetDelegateForInterfaceFunction<GetEnvD>(unsafe_engine, unsafe_target, IFACE, GET_ENV);
                voString unsafe_name = new voString();
                byte[] nameUTF8 = System.Text.Encoding.UTF8.GetBytes(name);
                fixed (byte *nameUTF8Ptr = nameUTF8)
                {   
                    unsafe_name.bytes = nameUTF8Ptr;
                    unsafe_name.byteCount = (System.UIntPtr)nameUTF8.Length;
                    voString unsafe_value = new voString();
                    unsafe_value.byteCount = (System.UIntPtr)0; // ask for the length
                    bool success = getEnvD(unsafe_engine, unsafe_target, null, &unsafe_name, &unsafe_value);                        
                    if (!success) Library.GetError(unsafe_engine);
                    if (unsafe_value.byteCount == System.UIntPtr.Zero) return ""; // if we have no characters, the string is terminated at first character
                    // The buffer is sized from the first call's count, and the name stays pinned
                    // across both calls because both happen inside its fixed block.
                    byte[] valueUTF8 = new byte[(int)(uint)unsafe_value.byteCount];
                    fixed (byte *valueUTF8Ptr = valueUTF8)
                    {
                        unsafe_value.bytes = valueUTF8Ptr;
                        success = getEnvD(unsafe_engine, unsafe_target, null, &unsafe_name, &unsafe_value);                            
                        if (!success) Library.GetError(unsafe_engine);
                        return Encoding.UTF8.GetString(valueUTF8, 0, valueUTF8.Length);
                    }
                }                
            }            
        }

        /// <summary>
        /// All native signatures here use the C calling convention, and bool results are marshalled
        /// as one byte, where zero means false and any other value means true.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ClearSearchPathD(void* engine, void* target);

        /// <summary>
        /// Each charset parameter is a void* that every caller in this class passes as null.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool AddSearchDirD(void* engine, void* target, void* charset, voString* directoryName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ConfigureD(void* engine, void* target, void* charset, voString* bundleName, voString* configurationName, void* configurable);

        /// <summary>
        /// Returns the new native object pointer directly, or null, with no success flag.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* CreateConfigurerD(void* engine, void* target, void* configurable);

        /// <summary>
        /// The callback is marshalled as a function pointer for native code; the callers here pass
        /// userParam as null.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ListBundlesD(void* engine, void* target, void* charset, voStringListCallback callback, void* userParam);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ListConfigurationsD(void* engine, void* target, void* charset, voString* bundleName, voStringListCallback callback, void* userParam);
    
        /// <summary>
        /// Returns an int, where GetConfigurationType treats -1 as failure.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate int GetConfigurationTypeD(void* engine, void* target, void* charset, voString* bundleName, voString* configurationName);

        /// <summary>
        /// configurationScript is passed by pointer so that the native side can update byteCount,
        /// which the caller reads back after the first call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool GetConfigurationScriptD(void* engine, void* target, void* charset, voString* bundleName, voString* configurationName, voString* configurationScript);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool SetEnvD(void* engine, void* target, void* charset, voString* name, voString* value);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool GetEnvD(void* engine, void* target, void* charset, voString* name, voString* value);

    }
}
