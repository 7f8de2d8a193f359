using System;
using System.Globalization;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerPointData class enables to define a 2D point.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerPointData
	{
		/// <summary>
		/// X value of the point.
		/// </summary>
		public float x;
		
		/// <summary>
		/// Y value of the point.
		/// </summary>
		public float y;
		
		/// <summary>
		/// Returns a string representation of the AnalyzerPointData properties.
		/// </summary>
		/// <returns>A string representation of the AnalyzerPointData properties.</returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			// Invariant formatting keeps the comma separator unambiguous: 1.5 and 2 print as
			// (1.5,2) under any culture.
			builder.Append(this.x.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.y.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(')');
			return builder.ToString();
		}
	}
	
}
