using System;
using System.Reflection;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.shape;
using com.gardetix.text;
using Xunit;

namespace DrawView.Tests.TextShape
{
    /// <summary>
    /// The shape and text services register their object types, so the segments, candidates,
    /// results and iterators the engine hands back are wrapped in their own classes (the casts in
    /// the invokers and in SymeRo's recognition rest on it) rather than Unknown.
    /// </summary>
    public class ShapeTextRegistrationTests
    {
        [Fact]
        public unsafe void EngineObjectFactory_WrapsEachConcreteTypeTheShapeAndTextServicesRegister()
        {
            com.gardetix.impl.shape.ServiceInitializer.Initialize();
            com.gardetix.impl.text.ServiceInitializer.Initialize();
            // No engine can be created (the licence refuses), so one is wrapped around a dummy
            // reference that no call here hands to the native side.
            ConstructorInfo ci = typeof(Engine).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(void*) }, null);
            Engine engine = (Engine)ci.Invoke(new object[] { (IntPtr)1 });

            var registered = new[]
            {
                typeof(ShapeModel), typeof(ShapeKnowledge), typeof(ShapeRecognizer), typeof(ShapeBeautifier),
                typeof(ShapeDocument), typeof(ShapePrimitive), typeof(ShapeLine), typeof(ShapeDecoratedLine),
                typeof(ShapeEllipticArc), typeof(ShapeDecoratedEllipticArc), typeof(ShapeSegment), typeof(ShapeCandidate),
                typeof(ShapeRecognized), typeof(ShapeScratchOut), typeof(ShapeErased), typeof(ShapeRejected),
            };
            for (int i = 0; i < registered.Length; i++)
            {
                EngineObject obj = EngineObjectFactory.Create(engine, 0xFA0 + i, (void*)2);
                Assert.Equal(registered[i], obj.GetType());
                Assert.Same(engine, obj.Engine);
            }

            var text = new[]
            {
                Tuple.Create(303, typeof(StructuredInputRecognizer)), Tuple.Create(306, typeof(DigitalTextMatcher)),
                Tuple.Create(309, typeof(CursiveAlphabetKnowledge)), Tuple.Create(310, typeof(HandPrintedAlphabetKnowledge)),
                Tuple.Create(311, typeof(IsolatedAlphabetKnowledge)), Tuple.Create(314, typeof(LexicalUnit)),
                Tuple.Create(315, typeof(Lexicon)), Tuple.Create(317, typeof(Grammar)),
                Tuple.Create(318, typeof(SubsetKnowledge)), Tuple.Create(319, typeof(Archive)),
                Tuple.Create(320, typeof(WordIterator)), Tuple.Create(321, typeof(RecognitionResult)),
                Tuple.Create(322, typeof(CandidateIterator)), Tuple.Create(323, typeof(SegmentIterator)),
                Tuple.Create(327, typeof(TextSegmenter)), Tuple.Create(333, typeof(InputMethodResult)),
            };
            foreach (var entry in text)
            {
                Assert.Equal(entry.Item2, EngineObjectFactory.Create(engine, entry.Item1, (void*)2).GetType());
            }
        }
    }
}
