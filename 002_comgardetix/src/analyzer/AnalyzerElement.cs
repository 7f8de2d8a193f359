using System;
using com.gardetix.engine;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// Base class of what an Analyzer finds in a document: text lines and their underlines,
	/// tables with their lines and cells, shapes, and the groups that gather them.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public abstract class AnalyzerElement : EngineObject
	{
		public new AnalyzerElement Acquire()
		{
			return (AnalyzerElement)base.Acquire();
		}

		internal unsafe AnalyzerElement(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
