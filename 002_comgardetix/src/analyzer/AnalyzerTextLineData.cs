using System;
using System.Globalization;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerTextLineData structure describes a recognized line of text.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerTextLineData
	{
		/// <summary>
		/// Top left point of the text line.
		/// </summary>
		public AnalyzerPointData topLeftPoint;
		
		/// <summary>
		/// Width of the text line.
		/// </summary>
		public float width;
		
		/// <summary>
		/// Height of the text line.
		/// </summary>
		public float height;
		
		/// <summary>
		/// Tilt angle of the text line.
		/// </summary>
		public float orientation;
		
		/// <summary>
		/// Position of the line baseline relative to the top of the text line.
		/// </summary>
		public float baselinePos;
		
		/// <summary>
		/// Height of the text written in the text line.
		/// </summary>
		public float textHeight;
		
		/// <summary>
		/// Justification type of the text line.
		/// </summary>
		public AnalyzerJustificationType justificationType;
		
		/// <summary>
		/// Returns a string representation of the AnalyzerTextLineData properties.
		/// </summary>
		/// <returns>A string representation of the AnalyzerTextLineData properties.</returns>
		public override string ToString()
		{
			// Floats use the invariant culture so the text always uses a dot decimal separator,
			// whatever the current culture is.
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			builder.Append(this.topLeftPoint);
			builder.Append(',');
			builder.Append(this.width.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.height.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.orientation.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.baselinePos.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			builder.Append(this.textHeight.ToString(NumberFormatInfo.InvariantInfo));
			builder.Append(',');
			// The enum is appended by its name, not its numeric value.
			builder.Append(this.justificationType);
			builder.Append(')');
			return builder.ToString();
		}		
	}
}
