using System;
using com.gardetix.engine;
using com.gardetix.impl.shape;

namespace com.gardetix.shape
{
    /// <summary>
    /// A geometric part of a recognized shape; the engine hands back its concrete kind
    /// (ShapeLine, ShapeDecoratedLine, ShapeEllipticArc, ShapeDecoratedEllipticArc).
    /// </summary>
    public class ShapePrimitive : EngineObject
    {
        public new ShapePrimitive Acquire()
        {
            return (ShapePrimitive)base.Acquire();
        }

        internal unsafe ShapePrimitive(Engine engine, void* reference) : base(engine, reference)
        {
        }

        /// <summary>
        /// Direction, in radians, in which a curve runs at the point of the ellipse of arc at the
        /// given angle: the derivative of the point (worked out as DocumentToSVG places it, the
        /// angle turned into the ellipse's parametric angle) in the direction of the sweep.
        /// </summary>
        internal static float EllipseTangentAngle(ShapeEllipticArcData arc, float angle)
        {
            double v = Math.Atan2(Math.Sin(angle) / arc.minRadius, Math.Cos(angle) / arc.maxRadius);
            double dx = -arc.maxRadius * Math.Sin(v);
            double dy = arc.minRadius * Math.Cos(v);
            if (arc.sweepAngle < 0)
            {
                dx = -dx;
                dy = -dy;
            }
            double cos = Math.Cos(arc.orientation);
            double sin = Math.Sin(arc.orientation);
            return (float)Math.Atan2(dx * sin + dy * cos, dx * cos - dy * sin);
        }
    }

    /// <summary>
    /// A straight line primitive.
    /// </summary>
    public sealed class ShapeLine : ShapePrimitive
    {
        public ShapeLineData Data
        {
            get { return iShapeLineInvoker.GetData(this); }
            set { iShapeLineInvoker.SetData(this, value); }
        }

        public new ShapeLine Acquire()
        {
            return (ShapeLine)base.Acquire();
        }

        internal unsafe ShapeLine(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeLineInvoker iShapeLineInvoker = new IShapeLineInvoker();
    }

    /// <summary>
    /// A line with a decoration (arrow head) at either end.
    /// </summary>
    public sealed class ShapeDecoratedLine : ShapePrimitive
    {
        public ShapeDecoratedLineData Data
        {
            get { return iShapeDecoratedLineInvoker.GetData(this); }
        }

        /// <summary>
        /// Direction of the line at p1, in radians: the line runs from p1 to p2, so both ends share
        /// it; a decoration at p1 is drawn turned half a turn from it.
        /// </summary>
        public float P1TangentAngle
        {
            get { return LineAngle(Data.line); }
        }

        /// <summary>
        /// Direction of the line at p2, in radians.
        /// </summary>
        public float P2TangentAngle
        {
            get { return LineAngle(Data.line); }
        }

        private static float LineAngle(ShapeLineData line)
        {
            return (float)Math.Atan2(line.p2.y - line.p1.y, line.p2.x - line.p1.x);
        }

        public new ShapeDecoratedLine Acquire()
        {
            return (ShapeDecoratedLine)base.Acquire();
        }

        internal unsafe ShapeDecoratedLine(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeDecoratedLineInvoker iShapeDecoratedLineInvoker = new IShapeDecoratedLineInvoker();
    }

    /// <summary>
    /// An arc of an ellipse (a whole ellipse or circle when it sweeps a full turn).
    /// </summary>
    public sealed class ShapeEllipticArc : ShapePrimitive
    {
        public ShapeEllipticArcData Data
        {
            get { return iShapeEllipticArcInvoker.GetData(this); }
            set { iShapeEllipticArcInvoker.SetData(this, value); }
        }

        public new ShapeEllipticArc Acquire()
        {
            return (ShapeEllipticArc)base.Acquire();
        }

        internal unsafe ShapeEllipticArc(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeEllipticArcInvoker iShapeEllipticArcInvoker = new IShapeEllipticArcInvoker();
    }

    /// <summary>
    /// An elliptic arc with a decoration (arrow head) at its first or last point.
    /// </summary>
    public sealed class ShapeDecoratedEllipticArc : ShapePrimitive
    {
        public ShapeDecoratedEllipticArcData Data
        {
            get { return iShapeDecoratedEllipticArcInvoker.GetData(this); }
        }

        /// <summary>
        /// Direction of the arc at its first point (startAngle), in radians.
        /// </summary>
        public float FirstTangentAngle
        {
            get
            {
                ShapeEllipticArcData arc = Data.arc;
                return EllipseTangentAngle(arc, arc.startAngle);
            }
        }

        /// <summary>
        /// Direction of the arc at its last point (startAngle + sweepAngle), in radians.
        /// </summary>
        public float LastTangentAngle
        {
            get
            {
                ShapeEllipticArcData arc = Data.arc;
                return EllipseTangentAngle(arc, arc.startAngle + arc.sweepAngle);
            }
        }

        public new ShapeDecoratedEllipticArc Acquire()
        {
            return (ShapeDecoratedEllipticArc)base.Acquire();
        }

        internal unsafe ShapeDecoratedEllipticArc(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IShapeDecoratedEllipticArcInvoker iShapeDecoratedEllipticArcInvoker = new IShapeDecoratedEllipticArcInvoker();
    }
}
