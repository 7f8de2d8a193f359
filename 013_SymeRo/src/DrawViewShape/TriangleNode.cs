/*
 * Draws a triangle either from a drag or from three given canvas points. In both cases the
 * geometry is built relative to a local origin, and the container is moved to that origin on the
 * canvas. The drag version makes an isosceles shape with its apex centred on the start edge and
 * its base on the end edge. The three-point version keeps the points' arrangement and shifts them
 * by the smallest X and Y. Both copy the stroke settings from ShapeBase, store the canvas corners
 * in point1 to point3, and record the geometry bounds.
 */
using System.Windows;
using System.Windows.Media;
using System;

namespace SymeRo.DrawViewShape
{
    public class TriangleNode : ShapeBase
    {

        private Point _point1;
        private Point _point2;
        private Point _point3;

        public Point point1
        {
            get
            {
                return this._point1;
            }
            set
            {
                this._point1 = value;
            }
        }


        public Point point2
        {
            get
            {
                return this._point2;
            }
            set
            {
                this._point2 = value;
            }
        }


        public Point point3
        {
            get
            {
                return this._point3;
            }
            set
            {
                this._point3 = value;
            }
        }



        public TriangleNode(ShapeParameter par) : base(par)
        {

        }

        public TriangleNode(ShapeBase shape) : base(shape)
        {
        }

        public override void DrawShape(Point endPoint)
        {
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;

            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;

            // Canvas corners follow the drag direction: dragging upward puts point1's apex below
            // the base.
            this.point1 = new Point((startPoint.X + endPoint.X) / 2, startPoint.Y);
            this.point2 = new Point(startPoint.X, endPoint.Y);
            this.point3 = endPoint;

            double tempWidth = Math.Abs(endPoint.X - startPoint.X);
            double tempHeight = Math.Abs(endPoint.Y - startPoint.Y);
            // These locals hide the properties and hold local coordinates. The apex is always at
            // the top middle, for example (50,0), (0,80) and (100,80) for a drag from (100,100) to
            // (200,180), with the container placed at (100,100).
            Point point1 = new Point(tempWidth / 2, 0);
            Point point2 = new Point(0, tempHeight);
            Point point3 = new Point(tempWidth, tempHeight);
            double tempStartPointX = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
            double tempStartPointY = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;

            PathGeometry pathGeometry = new PathGeometry();
            {
                PathFigure pathFigure = new PathFigure();
                // Closing the figure draws the third edge from point3 back to the apex.
                pathFigure.IsClosed = true;
                pathFigure.StartPoint = point1;

                LineSegment ls1 = new LineSegment();
                LineSegment ls2 = new LineSegment();
                ls1.Point = point2;
                ls2.Point = point3;
                pathFigure.Segments.Add(ls1);
                pathFigure.Segments.Add(ls2);

                pathGeometry.Figures.Add(pathFigure);
            }

            path.Data = pathGeometry;
            this.bound = pathGeometry.Bounds;

            this.SetPathContainerLocation(tempStartPointX, tempStartPointY);
        }

        /// <summary>
        /// Redraws from three explicit canvas points instead of a drag. Each point is placed
        /// relative to the smallest x and y over all three points.
        /// </summary>
        public void DrawShape(Point point1, Point point2, Point point3)
        {

            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;

            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;

            // The stored corners stay in canvas coordinates; only the drawn figure is shifted.
            this.point1 = point1;
            this.point2 = point2;
            this.point3 = point3;

            double tempWidth = Math.Abs(point3.X - point2.X);
            double tempHeight = Math.Abs(point2.Y - point1.Y);
            // Example: points (10,50), (0,100) and (40,90) give a minimum of (0,50), so the local
            // points are (10,0), (0,50) and (40,40).
            double minX = Math.Min(Math.Min(point1.X, point2.X), point3.X);
            double minY = Math.Min(Math.Min(point1.Y, point2.Y), point3.Y);
            Point a = new Point(point1.X - minX, point1.Y - minY);
            Point b = new Point(point2.X - minX, point2.Y - minY);
            Point c = new Point(point3.X - minX, point3.Y - minY);

            PathGeometry pathGeometry = new PathGeometry();

            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = a;

            // The polyline's last point is the start point again, so the outline closes without
            // IsClosed.
            PolyLineSegment polyLineSegment = new PolyLineSegment(new Point[] { b, c, a }, true);
            polyLineSegment.IsSmoothJoin = true;
            pathFigure.Segments.Add(polyLineSegment);

            pathGeometry.Figures.Add(pathFigure);

            path.Data = pathGeometry;
            this.bound = pathGeometry.Bounds;

            // Offset is the minimum over all three points, which matches the local origin.
            this.SetPathContainerLocation(Math.Min(Math.Min(point1.X, point2.X), point3.X), Math.Min(Math.Min(point1.Y, point2.Y), point3.Y));
        }
    }
}
