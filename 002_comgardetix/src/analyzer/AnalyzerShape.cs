using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;
using com.gardetix.shape;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// A drawing found by the analyzer; its segment holds the shape recognizer's candidates.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public sealed class AnalyzerShape : AnalyzerElement
	{
		private static readonly IAnalyzerShapeInvoker iAnalyzerShapeInvoker = new IAnalyzerShapeInvoker();

		public ShapeSegment GetSegment()
		{
			return iAnalyzerShapeInvoker.GetSegment(this);
		}

		public new AnalyzerShape Acquire()
		{
			return (AnalyzerShape)base.Acquire();
		}

		internal unsafe AnalyzerShape(Engine engine, void* reference) : base(engine, reference)
		{
		}
	}
}
