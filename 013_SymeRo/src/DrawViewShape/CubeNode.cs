/*
 * Draws a cube outline from a mouse drag: the drag is forced into a square box, and three faces
 * are built as closed polylines in coordinates local to that box. DrawShape first copies the
 * stroke and fill settings held by ShapeBase onto the shared path. It then records six corner
 * points in canvas coordinates and builds the local geometry from absolute sizes. It stores the
 * resulting bounds and places the container at the box's top-left corner. Each call replaces
 * path.Data and rewrites every corner property, so the shape is meant to be redrawn on every drag
 * update.
 */
using System.Windows;
using System.Windows.Media;
using System;

namespace SymeRo.DrawViewShape
{
    public class CubeNode : ShapeBase
    {
        /// <summary>
        /// Canvas-space corners of the outline, overwritten on every DrawShape call; the
        /// constructors leave them at their default value.
        /// </summary>
        private Point _Point1;
        private Point _Point2;
        private Point _Point3;
        private Point _Point4;
        private Point _Point5;
        private Point _Point6;

        public Point Point1
        {
            get
            {
                return _Point1;
            }

            set
            {
                _Point1 = value;
            }
        }

        public Point Point2
        {
            get
            {
                return _Point2;
            }

            set
            {
                _Point2 = value;
            }
        }

        public Point Point3
        {
            get
            {
                return _Point3;
            }

            set
            {
                _Point3 = value;
            }
        }

        public Point Point4
        {
            get
            {
                return _Point4;
            }

            set
            {
                _Point4 = value;
            }
        }

        public Point Point5
        {
            get
            {
                return _Point5;
            }

            set
            {
                _Point5 = value;
            }
        }

        public Point Point6
        {
            get
            {
                return _Point6;
            }

            set
            {
                _Point6 = value;
            }
        }

        public CubeNode(ShapeParameter par) : base(par)
        {

        }

        public CubeNode(ShapeBase shape) : base(shape)
        {
        }

        public override void DrawShape(Point endPoint)
        {
            // Only the horizontal drag distance counts: the end point's Y is replaced so the box
            // is square. For example, start (100,100) and mouse (160,300) give tempHeight 60 and
            // endPoint (160,160); a leftward drag to X 40 gives -60 and endPoint (40,40), so the
            // cube grows up and to the left.
            double tempHeight = (endPoint.X - startPoint.X);
            endPoint = new Point(endPoint.X, startPoint.Y + tempHeight);
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;

            double scaleX = endPoint.X - startPoint.X;
            // These use the signed extent, so the canvas corners follow the drag direction, while
            // the drawn geometry below is always laid out from the box's top-left corner.
            Point1 = new Point(startPoint.X + 0.7 * scaleX, startPoint.Y);
            Point3 = new Point(endPoint.X, startPoint.Y + 0.3 * tempHeight);

            Point2 = new Point(startPoint.X + 0.3 * scaleX, startPoint.Y + 0.3 * tempHeight);
            Point4 = new Point(startPoint.X, startPoint.Y + 0.7 * tempHeight);
            Point5 = new Point(startPoint.X + 0.7 * scaleX, startPoint.Y + 0.7 * tempHeight);
            Point6 = new Point(startPoint.X + 0.3 * scaleX, endPoint.Y);

            // Both values are equal because of the squaring above. With a 60-unit drag, b is
            // (42,0), c (60,18), d (18,18), e (0,42) and g (18,60).
            double tempWidth = Math.Abs(endPoint.X - startPoint.X);
            double tempHeightFinal = Math.Abs(endPoint.Y - startPoint.Y);


            Point a = new Point(0, 0);
            Point b = new Point(0.7 * tempWidth, 0);
            Point c = new Point(tempWidth, 0.3 * tempHeightFinal);
            Point d = new Point(0.3 * tempWidth, 0.3 * tempHeightFinal);
            Point e = new Point(0, 0.7 * tempHeightFinal);
            Point f = new Point(0.7 * tempWidth, 0.7 * tempHeightFinal);
            Point g = new Point(0.3 * tempWidth, tempHeightFinal);
            Point h = new Point(tempWidth, tempHeightFinal);

            // Three figures: a-d-g-e is the left face, a-b-c-d the top face, and d-c-h-g the front
            // face. Each polyline ends back at its own start point, so every outline closes.
            PathGeometry pathGeometry = new PathGeometry();

            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = a;

            PolyLineSegment polyLineSegment = new PolyLineSegment(new Point[] { d, g, e, a }, true);
            polyLineSegment.IsSmoothJoin = true;
            pathFigure.Segments.Add(polyLineSegment);

            pathGeometry.Figures.Add(pathFigure);

            PathFigure pathFigure1 = new PathFigure();
            pathFigure1.StartPoint = a;
            PolyLineSegment polyLineSegment1 = new PolyLineSegment(new Point[] { b, c, d, a }, true);
            pathFigure1.Segments.Add(polyLineSegment1);
            polyLineSegment1.IsSmoothJoin = true;
            pathGeometry.Figures.Add(pathFigure1);

            PathFigure pathFigure2 = new PathFigure();
            pathFigure2.StartPoint = d;
            PolyLineSegment polyLineSegment2 = new PolyLineSegment(new Point[] { c, h, g, d }, true);
            pathFigure2.Segments.Add(polyLineSegment2);
            polyLineSegment2.IsSmoothJoin = true;
            pathGeometry.Figures.Add(pathFigure2);

            // The geometry is wrapped in a group with a Nonzero fill rule, so areas where the
            // faces overlap still count as filled.
            GeometryGroup geometryGroup = new GeometryGroup();

            geometryGroup.Children.Add(pathGeometry);
            geometryGroup.FillRule = FillRule.Nonzero;

            path.Data = geometryGroup;
            // Bounds come from local geometry, so they start near (0,0) rather than at the canvas
            // position.
            this.bound = geometryGroup.Bounds;

            // Smaller coordinates per axis give the top-left of the box. In the leftward example
            // (start (100,100), end (40,40)) the container goes to (40,40).
            double left = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
            double top = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;
            this.SetPathContainerLocation(left, top);
        }
    }
}
