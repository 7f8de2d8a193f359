using System.Runtime.InteropServices;

namespace com.gardetix.impl.analyzer
{
	/// <summary>
	/// Part of one document stroke, by stroke index and a fractional first and last point;
	/// written in place by the engine, so it stays blittable.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct voAnalyzerInkRange
	{
		public int stroke;
		public float firstPoint;
		public float lastPoint;
	}
}
