/*
 * Holds a stroke as an Int32, then firstPoint and lastPoint as Single values, in sequential
 * layout.
 */
using System;
using com.gardetix.engine;

namespace com.gardetix.impl.shape
{
	using voString = com.gardetix.impl.engine.voString;
	public struct voShapeInkRange
	{
		public System.Int32 stroke;
		public System.Single firstPoint;
		public System.Single lastPoint;
	}
}
