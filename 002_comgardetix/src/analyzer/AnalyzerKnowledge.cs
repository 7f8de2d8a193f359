using System;
using com.gardetix.engine;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The knowledge an Analyzer needs; loaded from a resource file with EngineObject.Load.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public class AnalyzerKnowledge : EngineObject
	{
		public new AnalyzerKnowledge Acquire()
		{
			return (AnalyzerKnowledge)base.Acquire();
		}

		internal unsafe AnalyzerKnowledge(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
