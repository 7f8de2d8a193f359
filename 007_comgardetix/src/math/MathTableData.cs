using System.Runtime.InteropServices;

namespace com.gardetix.math
{
	/// <summary>
	/// Size of a recognized table, filled in place by the engine.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MathTableData
	{
		public int rowCount;
		public int columnCount;
	}
}
