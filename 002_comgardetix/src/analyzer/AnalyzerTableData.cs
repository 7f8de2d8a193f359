using System;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerTableData structure describes a recognized table.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerTableData
	{
		/// <summary>
		/// Number of detected rows in the table.
		/// </summary>
		public uint rowCount;
		
		/// <summary>
		/// Number of detected columns in the table.
		/// </summary>
		public uint columnCount;
		
		/// <summary>
		/// Returns a string representation of the AnalyzerTableData properties.
		/// </summary>
		/// <returns>A string representation of the AnalyzerTableData properties.</returns>
		public override string ToString()
		{
			// Output is (rows,columns), for example (3,4) for three rows and four columns.
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			builder.Append(this.rowCount);
			builder.Append(',');
			builder.Append(this.columnCount);
			builder.Append(')');
			return builder.ToString();
		}
	}
	
}
