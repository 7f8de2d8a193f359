/*
 * Wraps a native analyzer group. Its type code and members come from one shared invoker, with
 * members indexed below ElementCount.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// Elements the analyzer gathered together; Type is the engine's group type code.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerGroup : AnalyzerElement
	{
		private static readonly IAnalyzerGroupInvoker iAnalyzerGroupInvoker = new IAnalyzerGroupInvoker();

		public int Type
		{
			get { return iAnalyzerGroupInvoker.GetType(this); }
		}

		public uint ElementCount
		{
			get { return iAnalyzerGroupInvoker.GetElementCount(this); }
		}

		/// <summary>
		/// Returned as the AnalyzerElement base type, so callers check for the concrete subclass,
		/// such as AnalyzerTextLine or AnalyzerTable.
		/// </summary>
		public AnalyzerElement GetElementAt(uint index)
		{
			return iAnalyzerGroupInvoker.GetElementAt(this, index);
		}

		public new AnalyzerGroup Acquire()
		{
			return (AnalyzerGroup)base.Acquire();
		}

		internal unsafe AnalyzerGroup(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
