/*
 * Wraps a native table line found by the analyzer. Data fetches its end points through a shared
 * invoker on every read, and Acquire returns the line typed as AnalyzerLine.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// A line of a table; Data gives its end points.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerLine : AnalyzerElement
	{
		private static readonly IAnalyzerLineInvoker iAnalyzerLineInvoker = new IAnalyzerLineInvoker();

		public AnalyzerLineData Data
		{
			get { return iAnalyzerLineInvoker.GetData(this); }
		}

		public new AnalyzerLine Acquire()
		{
			return (AnalyzerLine)base.Acquire();
		}

		internal unsafe AnalyzerLine(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
