/*
 * Fills two code-to-type registries: EngineObjectFactory maps native object type codes to managed
 * wrapper classes, and ExceptionFactory maps native error codes to exception classes. All
 * registration happens in the static constructor. Initialize has an empty body, so calling it, as
 * Library's static constructor does, forces that static constructor to run once before Library
 * uses the native engine. Some codes are given as raw numbers rather than enum members. The
 * configuration-manager error codes come from their own enum but go into the same
 * ExceptionFactory.
 */
using com.gardetix.engine;
using com.gardetix.json;
using com.gardetix.configurationmanager;

namespace com.gardetix.impl.engine
{
    /// <summary>
    /// Initialize all services.
    /// </summary>
    public sealed class ServiceInitializer
    {
        /// <summary>
        /// Has no body: a call only makes the runtime run the static constructor first, and only
        /// once, which is where every registration happens.
        /// </summary>
        public static void Initialize()
        {
            
        }

        /// <summary>
        /// Private, because the class is used only through its static members.
        /// </summary>
        private ServiceInitializer()
        {
        }
        
        /// <summary>
        /// Each Register call pairs a code with a managed type: object type codes go to
        /// EngineObjectFactory and error codes go to ExceptionFactory.
        /// </summary>
        static ServiceInitializer()
        {
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_Charset, typeof(Charset));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_Input, typeof(Input));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_StructuredInput, typeof(StructuredInput));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_FloatStructuredInput, typeof(FloatStructuredInput));
            // Five raw codes, 109, 110, 104, 105 and 106, are all registered to the one
            // DeprecatedInput type.
            EngineObjectFactory.Register(109, typeof(DeprecatedInput));
            EngineObjectFactory.Register(110, typeof(DeprecatedInput));
            EngineObjectFactory.Register(104, typeof(DeprecatedInput));
            EngineObjectFactory.Register(105, typeof(DeprecatedInput));
            EngineObjectFactory.Register(106, typeof(DeprecatedInput));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_InputCharacter, typeof(InputCharacter));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_HistoryManager, typeof(HistoryManager));
            EngineObjectFactory.Register((int)VO_ENGINE_T.VO_UserObject, typeof(UserObject));
            // Json, JsonObjectIterator, ConfigurationManager and Configurer are registered under
            // raw numbers rather than VO_ENGINE_T members.
            EngineObjectFactory.Register(3000, typeof(Json));
            EngineObjectFactory.Register(3001, typeof(JsonObjectIterator));
            EngineObjectFactory.Register(256, typeof(ConfigurationManager));
            EngineObjectFactory.Register(257, typeof(Configurer));
            // Some error codes map to standard .NET exceptions such as ArgumentException and
            // IOException, and the others to engine-specific ones; Library.GetError passes the
            // native code to ExceptionFactory.Create.
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_ARGUMENT, typeof(System.ArgumentException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_OPERATION, typeof(System.InvalidOperationException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_STATE, typeof(InvalidStateException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_RUNTIME_ERROR, typeof(RuntimeErrorException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_REFERENCE, typeof(NoSuchReferenceException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_ENGINE, typeof(NoSuchEngineException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_OBJECT, typeof(NoSuchObjectException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_VERSION, typeof(InvalidVersionException));
            // The certificate error is registered under a raw hexadecimal code rather than a
            // VO_ENGINE_ERR member.
            ExceptionFactory.Register(0x01020001, typeof(InvalidCertificateException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INDEX_OUT_OF_BOUNDS, typeof(System.IndexOutOfRangeException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_OBJECT, typeof(InvalidObjectException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_OPTION, typeof(InvalidOptionException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_SIZE, typeof(InvalidSizeException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_ELEMENT, typeof(NoSuchElementException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_USER_BUFFER, typeof(InvalidUserBufferException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INVALID_CALLBACK, typeof(InvalidCallbackException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_TYPE, typeof(NoSuchTypeException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_TYPE_NOT_CONCRETE, typeof(TypeNotConcreteException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_CONSTRUCTOR, typeof(NoSuchConstructorException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_INTERFACE, typeof(NoSuchInterfaceException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_PROPERTY, typeof(NoSuchPropertyException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_READ_ONLY_PROPERTY, typeof(ReadOnlyPropertyException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_UNSUPPORTED_SERIALIZATION, typeof(UnsupportedSerializationException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_LIMIT_EXCEEDED, typeof(LimitExceededException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NOT_COMPILED, typeof(NotCompiledException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_MODIFICATION_ACCESS_DENIED, typeof(ModificationAccessDeniedException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_UNMATCHED_INPUT_UNIT, typeof(UnmatchedInputUnitException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NOT_PERMITTED_FROM_THIS_THREAD, typeof(NotPermittedFromThisThreadException));
            // Out of memory, I/O failure and missing file also map to the standard .NET exceptions
            // for those cases.
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_OUT_OF_MEMORY, typeof(System.OutOfMemoryException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_IO_FAILURE, typeof(System.IO.IOException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_PREMATURE_END_OF_DATA, typeof(PrematureEndOfDataException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_INTERNAL_ERROR, typeof(InternalErrorException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_CANCELED, typeof(CanceledException));
            ExceptionFactory.Register((int)VO_ENGINE_ERR.VO_NO_SUCH_FILE, typeof(System.IO.FileNotFoundException));
            // Configuration manager error codes come from their own enum but are cast to int and
            // registered in the same ExceptionFactory, so one registry holds both sets.
            ExceptionFactory.Register((int)com.gardetix.impl.configurationmanager.VO_CONFIGURATIONMANAGER_ERR.VO_CONFIGURATION_BUNDLE_NOT_FOUND, typeof(ConfigurationBundleNotFoundException));
            ExceptionFactory.Register((int)com.gardetix.impl.configurationmanager.VO_CONFIGURATIONMANAGER_ERR.VO_CONFIGURATION_NOT_FOUND, typeof(ConfigurationNotFoundException));
            ExceptionFactory.Register((int)com.gardetix.impl.configurationmanager.VO_CONFIGURATIONMANAGER_ERR.VO_RESOURCE_NOT_FOUND, typeof(ResourceNotFoundException));
            ExceptionFactory.Register((int)com.gardetix.impl.configurationmanager.VO_CONFIGURATIONMANAGER_ERR.VO_INVALID_CONFIGURATION, typeof(InvalidConfigurationException));
        }
    }
}
