using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;
using com.gardetix.impl.engine;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// Analyzes the strokes of an AnalyzerDocument into text lines, tables, shapes and groups. An
	/// AnalyzerKnowledge must be attached first, or Process throws MissingAnalyzerKnowledgeException.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public class Analyzer : EngineObject
	{
		private static readonly IAnalyzerDocumentProcessorInvoker iAnalyzerDocumentProcessorInvoker;
		private static readonly IAttachTargetInvoker iAttachTargetInvoker;

		public static unsafe Analyzer Create(Engine engine)
		{
			if (engine == null)
				throw new NullReferenceException("invalid parent engine: null is not allowed");
			return new Analyzer(engine, Library.CreateObject(engine.NativeReference, 2000));
		}

		/// <summary>
		/// Attaches a resource (the analyzer knowledge, the text and shape resources it uses); the
		/// analyzer keeps its own reference.
		/// </summary>
		public void Attach(EngineObject resource)
		{
			iAttachTargetInvoker.Attach(this, resource);
		}

		public void Detach(EngineObject resource)
		{
			iAttachTargetInvoker.Detach(this, resource);
		}

		public void Process(AnalyzerDocument document)
		{
			iAnalyzerDocumentProcessorInvoker.Process(this, document, null);
		}

		public void Process(AnalyzerDocument document, Progress progress)
		{
			iAnalyzerDocumentProcessorInvoker.Process(this, document, progress);
		}

		public new Analyzer Acquire()
		{
			return (Analyzer)base.Acquire();
		}

		internal unsafe Analyzer(Engine engine, void* reference) : base(engine, reference)
		{
		}

		static Analyzer()
		{
			iAnalyzerDocumentProcessorInvoker = new IAnalyzerDocumentProcessorInvoker();
			iAttachTargetInvoker = new IAttachTargetInvoker();
			com.gardetix.impl.analyzer.ServiceInitializer.Initialize();
		}
	}
}
