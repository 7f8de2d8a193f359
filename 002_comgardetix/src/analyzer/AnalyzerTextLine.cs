using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;
using com.gardetix.text;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// A line of handwritten text: its box and baseline (Data), its recognition result and its underlines.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerTextLine : AnalyzerElement
	{
		private static readonly IAnalyzerTextLineInvoker iAnalyzerTextLineInvoker = new IAnalyzerTextLineInvoker();

		public AnalyzerTextLineData Data
		{
			get { return iAnalyzerTextLineInvoker.GetData(this); }
		}

		/// <summary>
		/// Null when the line has no recognition result.
		/// </summary>
		public RecognitionResult GetResult()
		{
			return iAnalyzerTextLineInvoker.GetResult(this);
		}

		public uint UnderlineCount
		{
			get { return iAnalyzerTextLineInvoker.GetUnderlineCount(this); }
		}

		public AnalyzerUnderline GetUnderlineAt(uint index)
		{
			return iAnalyzerTextLineInvoker.GetUnderlineAt(this, index);
		}

		public uint InkRangeCount
		{
			get { return iAnalyzerTextLineInvoker.GetInkRangeCount(this); }
		}

		public voAnalyzerInkRange GetInkRangeAt(uint index)
		{
			return iAnalyzerTextLineInvoker.GetInkRangeAt(this, index);
		}

		public new AnalyzerTextLine Acquire()
		{
			return (AnalyzerTextLine)base.Acquire();
		}

		internal unsafe AnalyzerTextLine(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
