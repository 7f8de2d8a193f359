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
        /// Empty on purpose: calling it makes the runtime run the static constructor, which does
        /// the registrations.
        /// </summary>
        public static void Initialize()
        {
            
        }

        private ServiceInitializer()
        {
        }
        
        /// <summary>
        /// Maps native type ids to wrapper classes and native error codes to exception types. Codes
        /// group by high byte; for example 0x01040004 falls under the 0x01000000 family, which maps
        /// to ArgumentException.
        /// </summary>
        static ServiceInitializer()
        {
            EngineObjectFactory.Register(101, typeof(Charset));
            EngineObjectFactory.Register(102, typeof(Input));
            EngineObjectFactory.Register(107, typeof(StructuredInput));
            EngineObjectFactory.Register(108, typeof(FloatStructuredInput));
            // Several ids share DeprecatedInput, so the factory must allow one class under many
            // ids.
            EngineObjectFactory.Register(109, typeof(DeprecatedInput));
            EngineObjectFactory.Register(110, typeof(DeprecatedInput));
            EngineObjectFactory.Register(104, typeof(DeprecatedInput));
            EngineObjectFactory.Register(105, typeof(DeprecatedInput));
            EngineObjectFactory.Register(106, typeof(DeprecatedInput));
            EngineObjectFactory.Register(111, typeof(InputCharacter));
            EngineObjectFactory.Register(112, typeof(HistoryManager));
            EngineObjectFactory.Register(113, typeof(UserObject));
            EngineObjectFactory.Register(3000, typeof(Json));
            EngineObjectFactory.Register(3001, typeof(JsonObjectIterator));
            EngineObjectFactory.Register(256, typeof(ConfigurationManager));
            EngineObjectFactory.Register(257, typeof(Configurer));
            ExceptionFactory.Register(0x01000000, typeof(System.ArgumentException));
            ExceptionFactory.Register(0x02000000, typeof(System.InvalidOperationException));
            ExceptionFactory.Register(0x03000000, typeof(InvalidStateException));
            ExceptionFactory.Register(0x04000000, typeof(RuntimeErrorException));
            ExceptionFactory.Register(0x01010000, typeof(NoSuchReferenceException));
            ExceptionFactory.Register(0x01010001, typeof(NoSuchEngineException));
            ExceptionFactory.Register(0x01010002, typeof(NoSuchObjectException));
            ExceptionFactory.Register(0x01020000, typeof(InvalidVersionException));
            ExceptionFactory.Register(0x01020001, typeof(InvalidCertificateException));
            ExceptionFactory.Register(0x01020002, typeof(System.IndexOutOfRangeException));
            ExceptionFactory.Register(0x01020003, typeof(InvalidObjectException));
            ExceptionFactory.Register(0x01020004, typeof(InvalidOptionException));
            ExceptionFactory.Register(0x01020005, typeof(InvalidSizeException));
            ExceptionFactory.Register(0x01020006, typeof(NoSuchElementException));
            ExceptionFactory.Register(0x01030000, typeof(InvalidUserBufferException));
            ExceptionFactory.Register(0x01030001, typeof(InvalidCallbackException));
            ExceptionFactory.Register(0x01040000, typeof(NoSuchTypeException));
            ExceptionFactory.Register(0x01040001, typeof(TypeNotConcreteException));
            ExceptionFactory.Register(0x01040002, typeof(NoSuchConstructorException));
            ExceptionFactory.Register(0x01040003, typeof(NoSuchInterfaceException));
            ExceptionFactory.Register(0x01040004, typeof(NoSuchPropertyException));
            ExceptionFactory.Register(0x01040005, typeof(ReadOnlyPropertyException));
            ExceptionFactory.Register(0x01040006, typeof(UnsupportedSerializationException));
            ExceptionFactory.Register(0x03010000, typeof(LimitExceededException));
            ExceptionFactory.Register(0x03010001, typeof(NotCompiledException));
            ExceptionFactory.Register(0x03010002, typeof(ModificationAccessDeniedException));
            ExceptionFactory.Register(0x03010003, typeof(UnmatchedInputUnitException));
            ExceptionFactory.Register(0x03010004, typeof(NotPermittedFromThisThreadException));
            ExceptionFactory.Register(0x04000001, typeof(System.OutOfMemoryException));
            ExceptionFactory.Register(0x04000002, typeof(System.IO.IOException));
            ExceptionFactory.Register(0x04000003, typeof(PrematureEndOfDataException));
            ExceptionFactory.Register(0x04000004, typeof(InternalErrorException));
            ExceptionFactory.Register(0x04000005, typeof(CanceledException));
            ExceptionFactory.Register(0x04000006, typeof(System.IO.FileNotFoundException));
            ExceptionFactory.Register(0x03080000, typeof(ConfigurationBundleNotFoundException));
            ExceptionFactory.Register(0x03080001, typeof(ConfigurationNotFoundException));
            ExceptionFactory.Register(0x03080002, typeof(ResourceNotFoundException));
            ExceptionFactory.Register(0x03080003, typeof(InvalidConfigurationException));
        }
    }
}
