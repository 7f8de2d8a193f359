/*
 * Runs each recognition service's ServiceInitializer.Initialize, builds an Engine through
 * reflection, and asks EngineObjectFactory.Create for each type id. It then checks the wrapper's
 * class name and that the wrapper holds that same engine. The second test also checks that
 * ExceptionFactory turns one math, one music and one analyzer error code into that service's own
 * exception type. Initialize has to run before Create, because the type ids only resolve once they
 * are registered.
 */
using System;
using System.Linq;
using System.Reflection;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.math;
using com.gardetix.impl.music;
using Xunit;

namespace DrawView.Tests.RecognitionEngine
{
    /// <summary>
    /// Each service's ServiceInitializer maps every native type id to its class, so the objects the
    /// engine hands back (the casts in the invokers, the converters and SymeRo's recognition rest on
    /// it) are wrapped in their own classes rather than Unknown; that needs each class's non-public
    /// (Engine, void*) constructor. No engine can be created (the licence refuses), so one is wrapped
    /// around a dummy reference that no call here hands to the native side.
    /// </summary>
    public class ServiceRegistrationTests
    {
        /// <summary>
        /// The pointer 2 is a dummy that no assertion reads. The check compares only the simple
        /// class name, and Assert.Same shows that the wrapper keeps the very engine it was given.
        /// </summary>
        private static unsafe void AssertWrapped(Engine engine, int typeId, string className)
        {
            EngineObject obj = EngineObjectFactory.Create(engine, typeId, (void*)2);
            Assert.Equal(className, obj.GetType().Name);
            Assert.Same(engine, obj.Engine);
        }

        /// <summary>
        /// If the non-public single void* constructor is missing, GetConstructor returns null and
        /// the Invoke call fails with a NullReferenceException.
        /// </summary>
        private static unsafe Engine DummyEngine()
        {
            ConstructorInfo ci = typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(void*) }, null);
            return (Engine)ci.Invoke(new object[] { (IntPtr)1 });
        }

        [Fact]
        public void InkKeyboardPredictionShapeAndText_WrapEachTypeTheyRegister()
        {
            // All five initializers run before any lookup, because the ids checked below span the
            // ink, keyboard, prediction, shape and text groups.
            com.gardetix.impl.ink.ServiceInitializer.Initialize();
            com.gardetix.impl.keyboard.ServiceInitializer.Initialize();
            com.gardetix.impl.prediction.ServiceInitializer.Initialize();
            com.gardetix.impl.shape.ServiceInitializer.Initialize();
            com.gardetix.impl.text.ServiceInitializer.Initialize();
            Engine engine = DummyEngine();

            // Ink ids follow this array's order from 3100, so the index gives the id: Ink is at
            // index 4 and is checked as id 3104.
            string[] ink = { "InkStrokeFormat", "InkStrokeFormatBuilder", "InkStroke", "InkStrokeBuilder", "Ink", "InkIntervals",
                "InkStrokeSet", "InkSelection", "InkSegment", "Glyph", "ArcPrimitive", "LinePrimitive", "InkTagIterator" };
            for (int i = 0; i < ink.Length; i++)
                AssertWrapped(engine, 3100 + i, ink[i]);
            AssertWrapped(engine, 9500, "KeyboardInput");
            AssertWrapped(engine, 9501, "KeyboardLayout");
            AssertWrapped(engine, 6000, "Predictor");

            // Shape ids start at 0xFA0, which is 4000, and follow the array order; for example,
            // ShapeLine at index 6 is id 4006.
            string[] shape = { "ShapeModel", "ShapeKnowledge", "ShapeRecognizer", "ShapeBeautifier", "ShapeDocument", "ShapePrimitive",
                "ShapeLine", "ShapeDecoratedLine", "ShapeEllipticArc", "ShapeDecoratedEllipticArc", "ShapeSegment", "ShapeCandidate",
                "ShapeRecognized", "ShapeScratchOut", "ShapeErased", "ShapeRejected" };
            for (int i = 0; i < shape.Length; i++)
                AssertWrapped(engine, 0xFA0 + i, shape[i]);

            // The text ids have gaps, such as 304 to 305 and 312 to 313, so each id is paired with
            // its class name explicitly instead of being derived from an index.
            var text = new[]
            {
                Tuple.Create(303, "StructuredInputRecognizer"), Tuple.Create(306, "DigitalTextMatcher"),
                Tuple.Create(309, "CursiveAlphabetKnowledge"), Tuple.Create(310, "HandPrintedAlphabetKnowledge"),
                Tuple.Create(311, "IsolatedAlphabetKnowledge"), Tuple.Create(314, "LexicalUnit"),
                Tuple.Create(315, "Lexicon"), Tuple.Create(317, "Grammar"), Tuple.Create(318, "SubsetKnowledge"),
                Tuple.Create(319, "Archive"), Tuple.Create(320, "WordIterator"), Tuple.Create(321, "RecognitionResult"),
                Tuple.Create(322, "CandidateIterator"), Tuple.Create(323, "SegmentIterator"),
                Tuple.Create(327, "TextSegmenter"), Tuple.Create(333, "InputMethodResult"),
            };
            foreach (var entry in text)
                AssertWrapped(engine, entry.Item1, entry.Item2);
        }

        [Fact]
        public void MathMusicAndAnalyzer_WrapEachTypeTheyRegister_AndMapTheirErrorCodes()
        {
            // Math, music and analyzer are initialized before the engine is built and before the
            // ExceptionFactory checks at the end.
            com.gardetix.impl.math.ServiceInitializer.Initialize();
            com.gardetix.impl.music.ServiceInitializer.Initialize();
            com.gardetix.impl.analyzer.ServiceInitializer.Initialize();
            Engine engine = DummyEngine();

            // The abstract bases (MathNode, MusicElement, AnalyzerElement) are never handed out.
            foreach (VO_MATH_T t in Enum.GetValues(typeof(VO_MATH_T)).Cast<VO_MATH_T>().Where(t => t != VO_MATH_T.VO_MathNode))
                AssertWrapped(engine, (int)t, t.ToString().Substring(3));
            // The expected class name is the enum member name with its first three characters, the
            // VO_ prefix, removed. So a member VO_X must wrap as class X.
            foreach (VO_MUSIC_T t in Enum.GetValues(typeof(VO_MUSIC_T)).Cast<VO_MUSIC_T>().Where(t => t != VO_MUSIC_T.VO_MusicElement))
                AssertWrapped(engine, (int)t, t.ToString().Substring(3));
            // Analyzer ids run from 2000 by array index. The null at index 3 leaves id 2003
            // unchecked, and AnalyzerUnderline at index 4 is checked as 2004.
            string[] analyzer = { "Analyzer", "AnalyzerDocument", "AnalyzerKnowledge", null, "AnalyzerUnderline", "AnalyzerTextLine",
                "AnalyzerLine", "AnalyzerCell", "AnalyzerTable", "AnalyzerShape", "AnalyzerGroup" };
            for (int i = 0; i < analyzer.Length; i++)
                if (analyzer[i] != null)
                    AssertWrapped(engine, 2000 + i, analyzer[i]);

            // Each code must map to an exception class in its own service's namespace. The
            // analyzer code is given as a bare integer instead of an enum member.
            Assert.IsType<com.gardetix.math.MissingMathGrammarException>(ExceptionFactory.Create((int)VO_MATH_ERR.VO_MISSING_MATH_GRAMMAR));
            Assert.IsType<com.gardetix.music.MissingMusicStaffException>(ExceptionFactory.Create((int)VO_MUSIC_ERR.VO_MISSING_MUSIC_STAFF));
            Assert.IsType<com.gardetix.analyzer.MissingAnalyzerKnowledgeException>(ExceptionFactory.Create(50724864));
        }
    }
}
