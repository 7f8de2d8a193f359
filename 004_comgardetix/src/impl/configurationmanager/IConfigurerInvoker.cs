/*
 * Calls the native configurer functions of interface 261 on an engine object, following the same
 * pattern as the configuration-manager invoker. Each method validates its arguments, fetches a
 * delegate for one function slot, pins UTF-8 strings in voString structs, makes the call, and
 * passes the engine pointer to Library.GetError when the call reports failure. Two getters return
 * related objects as managed wrappers built by EngineObjectFactory, or null for a null native
 * pointer. GetMessages reads text in two calls, first for the length and then into a buffer.
 */
using System.Runtime.InteropServices;
using System.Text;

using com.gardetix.configurationmanager;
using com.gardetix.impl.engine;
using com.gardetix.engine;


namespace com.gardetix.impl.configurationmanager
{
    public sealed class IConfigurerInvoker
    {
        /// <summary>
        /// Interface id used together with each slot constant below for the delegate lookup.
        /// </summary>
        private const int IFACE = 261;

        private const int GET_CONFIGURATION_MANAGER = 0;
        private const int GET_CONFIGURABLE = 1;
        private const int APPLY = 2;
        private const int EXEC = 3;
        private const int GET_MESSAGES = 4;
        private const int CLEAR_MESSAGES = 5;
        
        /// <summary>
        /// Fetches the object behind the GET_CONFIGURATION_MANAGER slot and wraps it as a
        /// ConfigurationManager, or returns null for a null native pointer.
        /// </summary>
        public ConfigurationManager GetConfigurationManager(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                // Both getters share GetObjectD, because their native functions take only the
                // engine and target and return an object pointer.
                GetObjectD getObjectD = Library.GetDelegateForInterfaceFunction<GetObjectD>(unsafe_engine, unsafe_target, IFACE, GET_CONFIGURATION_MANAGER);
                void* result = getObjectD(unsafe_engine, unsafe_target);
                // With no success flag, GetError is called with false after every call, whatever
                // the result; only then is a null pointer turned into a null return.
                Library.GetError(unsafe_engine, false); if ((System.IntPtr)result == System.IntPtr.Zero) return null;
                // The cast throws InvalidCastException if the factory builds a wrapper of another
                // type.
                return (ConfigurationManager)EngineObjectFactory.Create(engine, result);
            }            
        }

        /// <summary>
        /// Same flow as GetConfigurationManager, but the wrapper is returned as a plain
        /// EngineObject, so any type the factory builds is accepted.
        /// </summary>
        public EngineObject GetConfigurable(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                GetObjectD getObjectD = Library.GetDelegateForInterfaceFunction<GetObjectD>(unsafe_engine, unsafe_target, IFACE, GET_CONFIGURABLE);
                void* result = getObjectD(unsafe_engine, unsafe_target);
                Library.GetError(unsafe_engine, false); if ((System.IntPtr)result == System.IntPtr.Zero) return null;
                return EngineObjectFactory.Create(engine, result);
            }            
        }

        /// <summary>
        /// Applies a named configuration from a bundle; both names must be non-null and non-empty,
        /// and both are pinned for the single native call.
        /// </summary>
        public void Apply(EngineObject target, string bundleName, string configurationName)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (bundleName == null) throw new System.NullReferenceException("invalid bundle name: null is not allowed");
            if (bundleName.Length == 0) throw new System.ArgumentException("invalid bundleName: empty string is not allowed");
            if (configurationName == null) throw new System.NullReferenceException("invalid configuration name: null is not allowed");
            if (configurationName.Length == 0) throw new System.ArgumentException("invalid configurationName: empty string is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ApplyD applyD = Library.GetDelegateForInterfaceFunction<ApplyD>(unsafe_engine, unsafe_target, IFACE, APPLY);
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
                        bool success = applyD(unsafe_engine, unsafe_target, null, &unsafe_bundleName, &unsafe_configurationName);
                        if (!success) Library.GetError(unsafe_engine);                        
                    }
                }                
            }            
        }

        /// <summary>
        /// Runs a configuration script given as text. The script is sent as UTF-8, so byteCount is
        /// the encoded length; "x=é" has 3 characters but 4 bytes.
        /// </summary>
        public void Exec(EngineObject target, string configurationScript)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");
            if (configurationScript == null) throw new System.NullReferenceException("invalid configuration script: null is not allowed");
            if (configurationScript.Length == 0) throw new System.ArgumentException("invalid configurationScript: empty string is not allowed");

            Engine engine = target.Engine;
            unsafe {                
                void* unsafe_engine = engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ExecD execD = Library.GetDelegateForInterfaceFunction<ExecD>(unsafe_engine, unsafe_target, IFACE, EXEC);
                voString unsafe_configurationScript = new voString();
                byte[] configurationScriptUTF8 = System.Text.Encoding.UTF8.GetBytes(configurationScript);
                fixed (byte *configurationScriptUTF8Ptr = configurationScriptUTF8)
                {   
                    unsafe_configurationScript.bytes = configurationScriptUTF8Ptr;
                    unsafe_configurationScript.byteCount = (System.UIntPtr)configurationScriptUTF8.Length;                    
                    bool success = execD(unsafe_engine, unsafe_target, null, &unsafe_configurationScript);
                    if (!success) Library.GetError(unsafe_engine);                    
                }                
            }            
        }

        /// <summary>
        /// Reads the target's messages as one string using the length-then-fill protocol; a zero
        /// count returns an empty string after a single call.
        /// </summary>
        public string GetMessages(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");

            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                GetMessagesD getMessagesD = Library.GetDelegateForInterfaceFunction<GetMessagesD>(unsafe_engine, unsafe_target, IFACE, GET_MESSAGES);
                voString messages = new voString();
                messages.byteCount = (System.UIntPtr)0; // ask for the length
                bool success = getMessagesD(unsafe_engine, unsafe_target, null, &messages);                
                if (!success) Library.GetError(unsafe_engine);
                if (messages.byteCount == System.UIntPtr.Zero) return ""; // if we have no characters, the string is terminated at first character
                // The buffer is sized from the first call's reported byte count, and the second
                // call writes into it while it is pinned.
                byte[] messagesUTF8 = new byte[(int)(uint)messages.byteCount];
                fixed (byte *messagesUTF8Ptr = messagesUTF8)
                {
                    messages.bytes = messagesUTF8Ptr;
                    success = getMessagesD(unsafe_engine, unsafe_target, null, &messages);                
                    if (!success) Library.GetError(unsafe_engine);
                    return Encoding.UTF8.GetString(messagesUTF8, 0, messagesUTF8.Length);
                }                
            }            
        }

        /// <summary>
        /// Clears the target's messages; no strings are passed, so nothing is pinned.
        /// </summary>
        public void ClearMessages(EngineObject target)
        {
            if (target == null) throw new System.NullReferenceException("invalid target: null is not allowed");

            unsafe {                
                void* unsafe_engine = target.Engine.NativeReference;
                
                void* unsafe_target = target.NativeReference;
                
                ClearMessagesD clearMessagesD = Library.GetDelegateForInterfaceFunction<ClearMessagesD>(unsafe_engine, unsafe_target, IFACE, CLEAR_MESSAGES);
                bool success = clearMessagesD(unsafe_engine, unsafe_target);
                if (!success) Library.GetError(unsafe_engine);
                
            }
        }

        /// <summary>
        /// Shared signature for the two object getters: engine and target go in, and a native
        /// object pointer comes out.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void* GetObjectD(void* engine, void* target);

        /// <summary>
        /// bool results are marshalled as one byte, and every caller in this class passes charset
        /// as null.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ApplyD(void* engine, void* target, void* charset, voString* bundleName, voString* configurationName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ExecD(void* engine, void* target, void* charset, voString* configurationScript);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool GetMessagesD(void* engine, void* target, void* charset, voString* messages);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]        
        private unsafe delegate bool ClearMessagesD(void* engine, void* target);

    }
}
