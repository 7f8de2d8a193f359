using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// A cell of a table; Data gives the rows and columns it spans and its box.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerCell : AnalyzerElement
	{
		private static readonly IAnalyzerCellInvoker iAnalyzerCellInvoker = new IAnalyzerCellInvoker();

		public AnalyzerCellData Data
		{
			get { return iAnalyzerCellInvoker.GetData(this); }
		}

		public new AnalyzerCell Acquire()
		{
			return (AnalyzerCell)base.Acquire();
		}

		internal unsafe AnalyzerCell(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
