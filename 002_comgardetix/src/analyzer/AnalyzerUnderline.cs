/*
 * Wraps a native underline of a text line. Data and the ink ranges are read through one shared
 * invoker, and ink ranges are indexed below InkRangeCount.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// An underline below part of a text line; Data gives the characters it covers.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerUnderline : AnalyzerElement
	{
		private static readonly IAnalyzerUnderlineInvoker iAnalyzerUnderlineInvoker = new IAnalyzerUnderlineInvoker();

		public AnalyzerUnderlineData Data
		{
			// The getter calls the engine each time and returns the struct by value.
			get { return iAnalyzerUnderlineInvoker.GetData(this); }
		}

		public uint InkRangeCount
		{
			get { return iAnalyzerUnderlineInvoker.GetInkRangeCount(this); }
		}

		public voAnalyzerInkRange GetInkRangeAt(uint index)
		{
			return iAnalyzerUnderlineInvoker.GetInkRangeAt(this, index);
		}

		public new AnalyzerUnderline Acquire()
		{
			return (AnalyzerUnderline)base.Acquire();
		}

		internal unsafe AnalyzerUnderline(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
