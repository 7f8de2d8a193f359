/*
 * Wraps a native table found by the analyzer. Its size, the stroke ranges that drew it, its lines
 * and its cells are each read as a count plus an indexed getter, all through one shared invoker.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// A table drawn in the document: its size (Data), its lines and its cells.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerTable : AnalyzerElement
	{
		private static readonly IAnalyzerTableInvoker iAnalyzerTableInvoker = new IAnalyzerTableInvoker();

		public AnalyzerTableData Data
		{
			get { return iAnalyzerTableInvoker.GetData(this); }
		}

		public uint InkRangeCount
		{
			get { return iAnalyzerTableInvoker.GetInkRangeCount(this); }
		}

		/// <summary>
		/// Each ink range names a document stroke index and a fractional first and last point, so
		/// it can cover only part of a stroke.
		/// </summary>
		public voAnalyzerInkRange GetInkRangeAt(uint index)
		{
			return iAnalyzerTableInvoker.GetInkRangeAt(this, index);
		}

		public uint LineCount
		{
			get { return iAnalyzerTableInvoker.GetLineCount(this); }
		}

		public AnalyzerLine GetLineAt(uint index)
		{
			return iAnalyzerTableInvoker.GetLineAt(this, index);
		}

		public uint CellCount
		{
			get { return iAnalyzerTableInvoker.GetCellCount(this); }
		}

		public AnalyzerCell GetCellAt(uint index)
		{
			return iAnalyzerTableInvoker.GetCellAt(this, index);
		}

		public new AnalyzerTable Acquire()
		{
			return (AnalyzerTable)base.Acquire();
		}

		internal unsafe AnalyzerTable(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
