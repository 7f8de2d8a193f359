using System;
using System.Linq;
using System.Reflection;
using com.gardetix.configurationmanager;
using com.gardetix.engine;
using com.gardetix.impl.configurationmanager;
using com.gardetix.impl.engine;
using com.gardetix.json;
using Xunit;

namespace DrawView.Tests.RecognitionEngine
{
    /// <summary>
    /// The engine core (com.gardetix.engine) over the stand-in native engine, which refuses every
    /// certificate.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void Create_ReachesTheStandInThroughLibrary_AndThrowsInvalidCertificate()
        {
            Assert.Throws<InvalidCertificateException>(() => Engine.Create(new byte[] { 1, 2, 3 }));
        }

        /// <summary>
        /// Every engine and configuration error code gives an exception of the type named after
        /// it (System types aside), with the message handed in; a code nobody registered gives the
        /// plain Exception naming the code.
        /// </summary>
        [Fact]
        public void ExceptionFactory_MapsEachRegisteredCode_AndAnUnknownCodeToThePlainException()
        {
            ServiceInitializer.Initialize();
            var codes = Enum.GetValues(typeof(VO_ENGINE_ERR)).Cast<VO_ENGINE_ERR>()
                .Where(c => c != VO_ENGINE_ERR.VO_NO_ERROR).Select(c => Tuple.Create((int)c, c.ToString()))
                .Concat(Enum.GetValues(typeof(VO_CONFIGURATIONMANAGER_ERR)).Cast<VO_CONFIGURATIONMANAGER_ERR>().Select(c => Tuple.Create((int)c, c.ToString())));
            foreach (var code in codes)
            {
                Exception e = ExceptionFactory.Create(code.Item1, "m");
                Assert.NotEqual(typeof(Exception), e.GetType());
                Assert.Equal("m", e.Message);
                Assert.Equal(e.GetType(), ExceptionFactory.Create(code.Item1).GetType());
                if (e.GetType().Namespace.StartsWith("com.gardetix"))
                    Assert.Equal(code.Item2.Substring(3).Replace("_", ""), e.GetType().Name.Replace("Exception", "").ToUpperInvariant());
            }

            Exception unknown = ExceptionFactory.Create(0x7F000001);
            Assert.Equal(typeof(Exception), unknown.GetType());
            Assert.Contains((0x7F000001).ToString(), unknown.Message);
        }

        /// <summary>
        /// After the core's ServiceInitializer has run, the factory wraps each registered type id
        /// in its class (not Unknown), which needs the class's non-public (Engine, void*)
        /// constructor.
        /// </summary>
        [Fact]
        public unsafe void EngineObjectFactory_WrapsEachTypeTheServiceInitializerRegisters()
        {
            ServiceInitializer.Initialize();
            // No engine can be created (the licence refuses), so one is wrapped around a dummy
            // reference that no call here hands to the native side.
            ConstructorInfo ci = typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(void*) }, null);
            Engine engine = (Engine)ci.Invoke(new object[] { (IntPtr)1 });

            var registered = new[]
            {
                Tuple.Create(101, typeof(Charset)), Tuple.Create(102, typeof(Input)),
                Tuple.Create(107, typeof(StructuredInput)), Tuple.Create(108, typeof(FloatStructuredInput)),
                Tuple.Create(104, typeof(Input)), Tuple.Create(110, typeof(Input)),
                Tuple.Create(111, typeof(InputCharacter)), Tuple.Create(112, typeof(HistoryManager)),
                Tuple.Create(113, typeof(UserObject)), Tuple.Create(3000, typeof(Json)),
                Tuple.Create(3001, typeof(JsonObjectIterator)), Tuple.Create(256, typeof(ConfigurationManager)),
                Tuple.Create(257, typeof(Configurer)),
            };
            foreach (var entry in registered)
            {
                EngineObject obj = EngineObjectFactory.Create(engine, entry.Item1, (void*)2);
                Assert.IsAssignableFrom(entry.Item2, obj);
                Assert.NotEqual("Unknown", obj.GetType().Name);
                Assert.Same(engine, obj.Engine);
            }
        }
    }
}
