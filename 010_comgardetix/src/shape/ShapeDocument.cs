/*
 * Wraps a native shape document. Callers add strokes in one of five input forms, or add ready-made
 * primitives, and can group strokes into segments with StartSegment and EndSegment. Segments can
 * then be read, removed or inserted by index, and stroke coordinates read back either interleaved
 * or per axis. Every member forwards to one static IShapeDocumentInvoker with this document as the
 * target. The static constructor initializes the shape services before Create allocates the native
 * object.
 */
using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// The ink a shape recognizer and beautifier process: strokes (and ready-made primitives) go
    /// in, grouped into segments, each of which then holds its recognition candidates.
    /// </summary>
    public sealed class ShapeDocument : EngineObject
    {
        public static ShapeDocument Create(Engine engine)
        {
            // Checked before engine.NativeReference is read, so a null engine fails with this
            // message.
            if (engine == null)
                throw new NullReferenceException("invalid parent engine: null is not allowed");
            unsafe
            {
                return new ShapeDocument(engine, Library.CreateObject(engine.NativeReference, (int)VO_SHAPE_T.VO_ShapeDocument));
            }
        }

        public void Clear()
        {
            iShapeDocumentInvoker.Clear(this);
        }

        public void AddStroke(IFloatStroke stroke)
        {
            iShapeDocumentInvoker.AddStroke(this, stroke);
        }

        /// <summary>
        /// Callback form: the invoker pulls the point count and each coordinate through the three
        /// delegates instead of reading arrays.
        /// </summary>
        public void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
        {
            iShapeDocumentInvoker.AddStroke(this, getPointCount, getFloatX, getFloatY);
        }

        public void AddStroke(float[] x, float[] y)
        {
            iShapeDocumentInvoker.AddStroke(this, x, y);
        }

        /// <summary>
        /// Offsets and count are passed on unchanged; this method itself checks no array bounds.
        /// </summary>
        public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count)
        {
            iShapeDocumentInvoker.AddStroke(this, x, xOffset, y, yOffset, count);
        }

        /// <summary>
        /// Strided variant of the overload above; again, no bounds are checked here.
        /// </summary>
        public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
        {
            iShapeDocumentInvoker.AddStroke(this, x, xOffset, xStride, y, yOffset, yStride, count);
        }

        /// <summary>
        /// Adds an already-built primitive rather than raw ink.
        /// </summary>
        public void AddPrimitive(ShapePrimitive primitive)
        {
            iShapeDocumentInvoker.AddPrimitive(this, primitive);
        }

        /// <summary>
        /// The strokes added between StartSegment and EndSegment form one segment.
        /// </summary>
        public void StartSegment()
        {
            iShapeDocumentInvoker.StartSegment(this);
        }

        /// <summary>
        /// Must follow StartSegment; the strokes added in between form one segment.
        /// </summary>
        public void EndSegment()
        {
            iShapeDocumentInvoker.EndSegment(this);
        }

        public uint SegmentCount
        {
            get { return iShapeDocumentInvoker.GetSegmentCount(this); }
        }

        /// <summary>
        /// Index runs below SegmentCount.
        /// </summary>
        public ShapeSegment GetSegmentAt(uint index)
        {
            return iShapeDocumentInvoker.GetSegmentAt(this, index);
        }

        public void RemoveSegmentAt(uint index)
        {
            iShapeDocumentInvoker.RemoveSegmentAt(this, index);
        }

        /// <summary>
        /// Takes the segment first and the index second, the reverse of the argument order used by
        /// the other methods.
        /// </summary>
        public void InsertSegmentAt(ShapeSegment segment, uint index)
        {
            iShapeDocumentInvoker.InsertSegmentAt(this, segment, index);
        }

        public uint StrokeCount
        {
            get { return iShapeDocumentInvoker.GetStrokeCount(this); }
        }

        /// <summary>
        /// The points of a stroke, interleaved: x0, y0, x1, y1, ...
        /// </summary>
        public float[] GetStrokeXYAt(uint index)
        {
            return iShapeDocumentInvoker.GetStrokeXYAt(this, index);
        }

        /// <summary>
        /// Per-axis copy of the same points that GetStrokeXYAt returns interleaved.
        /// </summary>
        public float[] GetStrokeXAt(uint index)
        {
            return iShapeDocumentInvoker.GetStrokeXAt(this, index);
        }

        public float[] GetStrokeYAt(uint index)
        {
            return iShapeDocumentInvoker.GetStrokeYAt(this, index);
        }

        /// <summary>
        /// Stored on the native document through the invoker, like every other setting here.
        /// </summary>
        public void SetCoordinateResolution(float resolution)
        {
            iShapeDocumentInvoker.SetCoordinateResolution(this, resolution);
        }

        /// <summary>
        /// Takes an int index, unlike the uint indices of the segment and stroke methods;
        /// UndeleteComponentAt uses the same index form.
        /// </summary>
        public void DeleteComponentAt(int index)
        {
            iShapeDocumentInvoker.DeleteComponentAt(this, index);
        }

        public void UndeleteComponentAt(int index)
        {
            iShapeDocumentInvoker.UndeleteComponentAt(this, index);
        }

        /// <summary>
        /// Commits the recognition result of the given ink ranges (null: none).
        /// </summary>
        public void CommitResult(ShapeInkRange[] ranges)
        {
            // The array is passed on as given, including null.
            iShapeDocumentInvoker.CommitResult(this, ranges);
        }

        /// <summary>
        /// Hides the base Acquire to return the document typed as ShapeDocument.
        /// </summary>
        public new ShapeDocument Acquire()
        {
            return (ShapeDocument)base.Acquire();
        }

        internal unsafe ShapeDocument(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// The field initializer below runs first, then the shape services are initialized once per
        /// application domain.
        /// </summary>
        static ShapeDocument()
        {
            impl.shape.ServiceInitializer.Initialize();
        }

        private static readonly IShapeDocumentInvoker iShapeDocumentInvoker = new IShapeDocumentInvoker();
    }
}
