using System;
using System.Globalization;
using System.Text;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerCellData structure describes a recognized table cell: the rows and columns it
	/// spans (zero-based, inclusive) and its box.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerCellData
	{
		public uint firstRow;
		public uint lastRow;
		public uint firstColumn;
		public uint lastColumn;
		public AnalyzerPointData topLeftPoint;
		public float width;
		public float height;

		/// <summary>
		/// Returns a string representation of the AnalyzerCellData properties.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			builder.Append(this.firstRow);
			builder.Append(',');
			builder.Append(this.lastRow);
			builder.Append(',');
			builder.Append(this.firstColumn);
			builder.Append(',');
			builder.Append(this.lastColumn);
			builder.Append(',');
			builder.Append(this.topLeftPoint);
			builder.Append(',');
			builder.Append(this.width.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.height.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(')');
			return builder.ToString();
		}
	}
}
