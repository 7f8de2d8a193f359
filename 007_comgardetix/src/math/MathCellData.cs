using System.Runtime.InteropServices;

namespace com.gardetix.math
{
	/// <summary>
	/// Rows and columns a cell spans, zero-based and inclusive.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MathCellData
	{
		public int rowStart;
		public int rowStop;
		public int columnStart;
		public int columnStop;
	}
}
