using System;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerLineData structure describes a recognized table line.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerLineData
	{
		/// <summary>
		/// Start point of the table line.
		/// </summary>
		public AnalyzerPointData p1;
		
		/// <summary>
		/// End point of the table line.
		/// </summary>
		public AnalyzerPointData p2;
		
		/// <summary>
		/// Returns a string representation of the AnalyzerLineData properties.
		/// </summary>
		/// <returns>A string representation of the AnalyzerLineData properties.</returns>
		public override string ToString()
		{
			// Each end point prints as its own bracketed pair, giving for example ((0,0),(10,5)).
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			builder.Append(this.p1);
			builder.Append(',');
			builder.Append(this.p2);
			builder.Append(')');
			return builder.ToString();
		}
	}
}
