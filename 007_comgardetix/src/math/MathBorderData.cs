using System.Runtime.InteropServices;

namespace com.gardetix.math
{
	/// <summary>
	/// A table border: HORIZONTAL borders are drawn above row position, VERTICAL ones left of
	/// column position; start and stop are the columns (or rows) it spans, inclusive.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MathBorderData
	{
		public MathBorderType type;
		public int position;
		public int start;
		public int stop;
	}
}
