using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// Recognizes the strokes of a MathDocument into its parse tree. A MathAlphabetKnowledge and a
	/// MathGrammar must be attached first, or Process throws MissingMathAlphabetKnowledgeException
	/// or MissingMathGrammarException.
	/// </summary>
	public class MathRecognizer : EngineObject
	{
		private static readonly IMathRecognizerInvoker iMathRecognizerInvoker;
		private static readonly IAttachTargetInvoker iAttachTargetInvoker;

		public static unsafe MathRecognizer Create(Engine engine)
		{
			if (engine == null)
				throw new NullReferenceException("invalid parent engine: null is not allowed");
			return new MathRecognizer(engine, Library.CreateObject(engine.NativeReference, (int)VO_MATH_T.VO_MathRecognizer));
		}

		/// <summary>
		/// Attaches a resource (alphabet knowledge, grammar); the recognizer keeps its own reference.
		/// </summary>
		public void Attach(EngineObject resource)
		{
			iAttachTargetInvoker.Attach(this, resource);
		}

		public void Detach(EngineObject resource)
		{
			iAttachTargetInvoker.Detach(this, resource);
		}

		public void Process(MathDocument math)
		{
			iMathRecognizerInvoker.Process(this, math, null);
		}

		public void Process(MathDocument math, Progress progress)
		{
			iMathRecognizerInvoker.Process(this, math, progress);
		}

		public new MathRecognizer Acquire()
		{
			return (MathRecognizer)base.Acquire();
		}

		internal unsafe MathRecognizer(Engine engine, void* reference) : base(engine, reference)
		{
		}

		static MathRecognizer()
		{
			iMathRecognizerInvoker = new IMathRecognizerInvoker();
			iAttachTargetInvoker = new IAttachTargetInvoker();
			com.gardetix.impl.math.ServiceInitializer.Initialize();
		}
	}
}
