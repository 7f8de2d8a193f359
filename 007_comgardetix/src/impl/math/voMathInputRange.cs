/*
 * Sequential-layout struct that GetInkRangeAt passes by pointer for native code to fill.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace com.gardetix.impl.math
{
	//Internal structure
	[StructLayout(LayoutKind.Sequential)]
	public struct voMathInputRange
	{
		public int component;
		public float firstItem;
		public float lastItem;
	}
}
