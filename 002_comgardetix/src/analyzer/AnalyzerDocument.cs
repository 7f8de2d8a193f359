/*
 * Wraps a native analyzer document (engine type 2001). Strokes go in through the AddStroke
 * overloads, and once an Analyzer has processed the document, its text lines, tables, shapes and
 * groups are read back by count and index. Every member forwards to one shared invoker, which the
 * static constructor sets up together with the analyzer service initialization. GetStrokeAt wraps
 * the interleaved x/y array it gets in a private read-only IFloatStroke.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.analyzer;
using com.gardetix.impl.engine;

namespace com.gardetix.analyzer
{
	/// <summary>
	/// The strokes an Analyzer works on and, once processed, what it found in them: text lines,
	/// tables, shapes and groups. DocumentToSVG renders it.
	/// </summary>
	[Obsolete("Obsoleted as of 8.7.0.0.")]
	public class AnalyzerDocument : EngineObject
	{
		private static readonly IAnalyzerDocumentInvoker iAnalyzerDocumentInvoker;

		public static unsafe AnalyzerDocument Create(Engine engine)
		{
			// A null engine is reported as NullReferenceException before any native object is
			// created.
			if (engine == null)
				throw new NullReferenceException("invalid parent engine: null is not allowed");
			// 2001 is the type code passed to the engine's factory for an analyzer document.
			return new AnalyzerDocument(engine, Library.CreateObject(engine.NativeReference, 2001));
		}

		public void Clear()
		{
			iAnalyzerDocumentInvoker.Clear(this);
		}

		public void AddStroke(IFloatStroke stroke)
		{
			iAnalyzerDocumentInvoker.AddStroke(this, stroke);
		}

		/// <summary>
		/// Takes the stroke as three callbacks, for the point count and for each point's x and y,
		/// instead of as arrays.
		/// </summary>
		public void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
		{
			iAnalyzerDocumentInvoker.AddStroke(this, getPointCount, getFloatX, getFloatY);
		}

		public void AddStroke(float[] x, float[] y)
		{
			iAnalyzerDocumentInvoker.AddStroke(this, x, y);
		}

		public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count)
		{
			iAnalyzerDocumentInvoker.AddStroke(this, x, xOffset, y, yOffset, count);
		}

		public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
		{
			iAnalyzerDocumentInvoker.AddStroke(this, x, xOffset, xStride, y, yOffset, yStride, count);
		}

		public uint StrokeCount
		{
			get { return iAnalyzerDocumentInvoker.GetStrokeCount(this); }
		}

		/// <summary>
		/// The stroke at index, read from the engine in one call as interleaved x and y.
		/// </summary>
		public IFloatStroke GetStrokeAt(uint index)
		{
			// One engine call returns x0, y0, x1, y1, ..., and Stroke halves its length to get
			// PointCount, so three points arrive as six floats.
			return new Stroke(iAnalyzerDocumentInvoker.GetStrokeXYAt(this, index));
		}

		/// <summary>
		/// The stroke's points as x0, y0, x1, y1, ...
		/// </summary>
		public float[] GetStrokeXYAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetStrokeXYAt(this, index);
		}

		public float[] GetStrokeXAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetStrokeXAt(this, index);
		}

		public float[] GetStrokeYAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetStrokeYAt(this, index);
		}

		/// <summary>
		/// The engine's code for what the stroke was classified as.
		/// </summary>
		public int GetStrokeTypeAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetStrokeTypeAt(this, index);
		}

		public float GetStrokeConfidenceAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetStrokeConfidenceAt(this, index);
		}

		public uint TextLineCount
		{
			get { return iAnalyzerDocumentInvoker.GetTextLineCount(this); }
		}

		public AnalyzerTextLine GetTextLineAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetTextLineAt(this, index);
		}

		public uint TableCount
		{
			get { return iAnalyzerDocumentInvoker.GetTableCount(this); }
		}

		public AnalyzerTable GetTableAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetTableAt(this, index);
		}

		public uint ShapeCount
		{
			get { return iAnalyzerDocumentInvoker.GetShapeCount(this); }
		}

		public AnalyzerShape GetShapeAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetShapeAt(this, index);
		}

		public uint GroupCount
		{
			get { return iAnalyzerDocumentInvoker.GetGroupCount(this); }
		}

		public AnalyzerGroup GetGroupAt(uint index)
		{
			return iAnalyzerDocumentInvoker.GetGroupAt(this, index);
		}

		public void SetCoordinateResolution(float resolution)
		{
			iAnalyzerDocumentInvoker.SetCoordinateResolution(this, resolution);
		}

		public new AnalyzerDocument Acquire()
		{
			return (AnalyzerDocument)base.Acquire();
		}

		internal unsafe AnalyzerDocument(Engine engine, void* reference) : base(engine, reference)
		{
		}

		static AnalyzerDocument()
		{
			// Runs once before the class is first used, so Create and every instance find the
			// invoker set and the analyzer service initialized.
			iAnalyzerDocumentInvoker = new IAnalyzerDocumentInvoker();
			com.gardetix.impl.analyzer.ServiceInitializer.Initialize();
		}

		/// <summary>
		/// A copy of one document stroke, point i at xy[2i], xy[2i+1].
		/// </summary>
		private sealed class Stroke : IFloatStroke
		{
			/// <summary>
			/// PointCount uses integer division, so a lone trailing value is not counted as a
			/// point.
			/// </summary>
			private readonly float[] xy;

			internal Stroke(float[] xy)
			{
				this.xy = xy;
			}

			public int PointCount
			{
				get { return xy.Length / 2; }
			}

			public float GetX(int index)
			{
				// Point i's x is at the even index 2i: point 2 reads xy[4], and its y is xy[5]. An
				// index at or past PointCount throws IndexOutOfRangeException from the array.
				return xy[2 * index];
			}

			public float GetY(int index)
			{
				return xy[2 * index + 1];
			}
		}
	}
}
