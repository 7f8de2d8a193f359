using System;
using System.Linq;
using System.Reflection;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.math;
using com.gardetix.impl.music;
using Xunit;

namespace DrawView.Tests.Converters
{
    /// <summary>
    /// The converters tell parse-tree nodes, score elements and analyzer elements apart by their
    /// class; that only works when each service's ServiceInitializer maps every native type id to
    /// its class, and the class has the (Engine, void*) constructor the factory looks up.
    /// </summary>
    public class RecognitionServicesTests
    {
        [Fact]
        public unsafe void EachServiceInitializer_WrapsItsTypeIdsInTheirClasses_AndMapsItsErrorCodes()
        {
            com.gardetix.impl.math.ServiceInitializer.Initialize();
            com.gardetix.impl.music.ServiceInitializer.Initialize();
            com.gardetix.impl.analyzer.ServiceInitializer.Initialize();
            // No engine can be created (the licence refuses), so one is wrapped around a dummy
            // reference that no call here hands to the native side.
            ConstructorInfo ci = typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(void*) }, null);
            Engine engine = (Engine)ci.Invoke(new object[] { (IntPtr)1 });

            string[] analyzer = { "Analyzer", "AnalyzerDocument", "AnalyzerKnowledge", null, "AnalyzerUnderline", "AnalyzerTextLine",
                "AnalyzerLine", "AnalyzerCell", "AnalyzerTable", "AnalyzerShape", "AnalyzerGroup" };
            // The abstract bases (MathNode, MusicElement, AnalyzerElement) are never handed out.
            var types = Enum.GetValues(typeof(VO_MATH_T)).Cast<VO_MATH_T>().Where(t => t != VO_MATH_T.VO_MathNode).Select(t => Tuple.Create((int)t, t.ToString().Substring(3)))
                .Concat(Enum.GetValues(typeof(VO_MUSIC_T)).Cast<VO_MUSIC_T>().Where(t => t != VO_MUSIC_T.VO_MusicElement).Select(t => Tuple.Create((int)t, t.ToString().Substring(3))))
                .Concat(analyzer.Select((name, i) => Tuple.Create(2000 + i, name)).Where(t => t.Item2 != null));
            foreach (var type in types)
            {
                EngineObject obj = EngineObjectFactory.Create(engine, type.Item1, (void*)2);
                Assert.Equal(type.Item2, obj.GetType().Name);
            }

            Assert.IsType<com.gardetix.math.MissingMathGrammarException>(ExceptionFactory.Create((int)VO_MATH_ERR.VO_MISSING_MATH_GRAMMAR));
            Assert.IsType<com.gardetix.music.MissingMusicStaffException>(ExceptionFactory.Create((int)VO_MUSIC_ERR.VO_MISSING_MUSIC_STAFF));
            Assert.IsType<com.gardetix.analyzer.MissingAnalyzerKnowledgeException>(ExceptionFactory.Create(50724864));
        }
    }
}
