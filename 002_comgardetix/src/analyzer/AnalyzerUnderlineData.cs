using System;
using System.Text;

using com.gardetix.engine;
using com.gardetix.impl.analyzer;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The AnalyzerUnderlineData structure describes a recognized underline element.
	/// </summary>
	/// @deprecated Deprecated as of 8.7.0.0.
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public struct AnalyzerUnderlineData
	{
		/// <summary>
		/// Index of the first character in the underlined selection.
		/// </summary>
		public uint firstCharacter;
		
		/// <summary>
		/// Index of the last character in the underlined selection.
		/// </summary>
		public uint lastCharacter;
		
		/// <summary>
		/// Returns a string representation of the AnalyzerUnderlineData properties.
		/// </summary>
		/// <returns>A string representation of the AnalyzerUnderlineData properties.</returns>
		public override string ToString()
		{
			// Output has the form (first,last), for example (3,7), with both indices written as
			// unsigned integers.
			StringBuilder builder = new StringBuilder();
			builder.Append('(');
			builder.Append(this.firstCharacter);
			builder.Append(',');
			builder.Append(this.lastCharacter);
			builder.Append(')');
			return builder.ToString();
		}	
	}
	
}
