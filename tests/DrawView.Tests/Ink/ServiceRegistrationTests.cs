using System;
using System.Reflection;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.ink;
using com.gardetix.keyboard;
using com.gardetix.prediction;
using Xunit;

namespace DrawView.Tests.Ink
{
    /// <summary>
    /// The ink, keyboard and prediction services register their object types, so the objects the
    /// engine hands back are wrapped in their own classes rather than Unknown.
    /// </summary>
    public class ServiceRegistrationTests
    {
        [Fact]
        public unsafe void EngineObjectFactory_WrapsEachTypeTheServicesRegister()
        {
            com.gardetix.impl.ink.ServiceInitializer.Initialize();
            com.gardetix.impl.keyboard.ServiceInitializer.Initialize();
            com.gardetix.impl.prediction.ServiceInitializer.Initialize();
            // No engine can be created (the licence refuses), so one is wrapped around a dummy
            // reference that no call here hands to the native side.
            ConstructorInfo ci = typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(void*) }, null);
            Engine engine = (Engine)ci.Invoke(new object[] { (IntPtr)1 });

            var registered = new[]
            {
                Tuple.Create(3100, typeof(InkStrokeFormat)), Tuple.Create(3101, typeof(InkStrokeFormatBuilder)),
                Tuple.Create(3102, typeof(InkStroke)), Tuple.Create(3103, typeof(InkStrokeBuilder)),
                Tuple.Create(3104, typeof(com.gardetix.ink.Ink)), Tuple.Create(3105, typeof(InkIntervals)),
                Tuple.Create(3107, typeof(InkSelection)), Tuple.Create(3108, typeof(InkSegment)),
                Tuple.Create(3109, typeof(Glyph)), Tuple.Create(3110, typeof(ArcPrimitive)),
                Tuple.Create(3111, typeof(LinePrimitive)), Tuple.Create(3112, typeof(InkTagIterator)),
                Tuple.Create(9500, typeof(KeyboardInput)), Tuple.Create(9501, typeof(KeyboardLayout)),
                Tuple.Create(6000, typeof(Predictor)),
            };
            foreach (var entry in registered)
            {
                EngineObject obj = EngineObjectFactory.Create(engine, entry.Item1, (void*)2);
                Assert.Equal(entry.Item2, obj.GetType());
                Assert.Same(engine, obj.Engine);
            }
            // The raw stroke set is internal to the ink service; it is wrapped all the same.
            Assert.Equal("InkStrokeSet", EngineObjectFactory.Create(engine, 3106, (void*)2).GetType().Name);
        }
    }
}
