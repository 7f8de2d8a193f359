/*
 * Draws a diamond whose vertices are the edge midpoints of a rectangle. The first DrawShape
 * overload takes the rectangle from the drag start and end points. The second takes the four
 * vertices directly. Both overloads apply the style settings and store the vertices in canvas
 * coordinates in point1 to point4. Both build the same symmetric local geometry, measure its
 * bounds and place the path at the smallest x and y of the vertices.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace SymeRo.DrawViewShape
{
    #region 绘制菱形
    public class DiamondNode: ShapeBase
    {
        /// <summary>
        /// The property point4 reads and writes _point3, and point3 reads and writes _point4. Go
        /// through the properties rather than the fields.
        /// </summary>
        private System.Windows.Point _point1;
        private System.Windows.Point _point2;
        private System.Windows.Point _point3;
        private System.Windows.Point _point4;
        public System.Windows.Point point1
        {
            get
            {
                return _point1;
            }
            set
            {
                _point1 = value;
            }
        }
        public System.Windows.Point point2
        {
            get
            {
                return _point2;
            }
            set
            {
                _point2 = value;
            }
        }
        public System.Windows.Point point4
        {
            get
            {
                return _point3;
            }
            set
            {
                _point3 = value;
            }
        }
        public System.Windows.Point point3
        {
            get
            {
                return _point4;
            }
            set
            {
                _point4 = value;
            }
        }
        public DiamondNode(ShapeParameter par) : base(par) { }
        public DiamondNode(ShapeBase shape) : base(shape) { }
        public override void DrawShape(System.Windows.Point endPoint)
        {
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;
            // Start (0,0) and end (100,60) give point1 top (50,0), point2 left (0,30), point4
            // bottom (50,60) and point3 right (100,30).
            point1 = new Point((startPoint.X + endPoint.X) / 2, startPoint.Y);
            point2 = new Point(startPoint.X, (startPoint.Y + endPoint.Y) / 2);
            point4 = new Point((startPoint.X + endPoint.X) / 2, endPoint.Y);
            point3 = new Point(endPoint.X, (startPoint.Y + endPoint.Y) / 2);
            double width = Math.Abs(endPoint.X - startPoint.X);
            double height = Math.Abs(endPoint.Y - startPoint.Y);
            // The local numbering differs from the properties: p3 is the bottom and p4 is the
            // right. In the same example, p1 (50,0), p2 (0,30), p3 (50,60), p4 (100,30).
            Point p1 = new Point(width / 2, 0);
            Point p2 = new Point(0, height / 2);
            Point p3 = new Point(width / 2, height);
            Point p4 = new Point(width, height / 2);
            PathGeometry mainPath = new PathGeometry();
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = p1;
            // Ending at p1 closes the outline. The true argument makes the polyline stroked.
            PolyLineSegment pathSegment = new PolyLineSegment(new Point[] { p2, p3,p4,p1 }, true);
            pathSegment.IsSmoothJoin = true;
            pathFigure.Segments.Add(pathSegment);
            mainPath.Figures.Add(pathFigure);
            path.Data = mainPath;
            //测量几何图形的包围框(宽度和高度)  
            bound = mainPath.Bounds;
            // point2 and point3 hold the start and end X, and point1 and point4 hold the start and
            // end Y. So these minimums are the rectangle's top-left corner for any drag direction.
            SetPathContainerLocation(Math.Min(point2.X, point3.X), Math.Min(point1.Y, point4.Y));
        }

        /// <summary>
        /// The arguments are the top, right, bottom and left vertices. Only the horizontal span
        /// (right minus left X) and the vertical span (bottom minus top Y) shape the geometry, so
        /// it is always a symmetric diamond. For example, (50,0), (100,30), (50,60), (0,30) give a
        /// width of 100 and a height of 60.
        /// </summary>
        public void DrawShape(Point point1, Point point3, Point point4, Point point2)
        {
            endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;
            this.point1 = point1;
            this.point3 = point3;
            this.point4 = point4;
            this.point2 = point2;
            double width = Math.Abs(point3.X - point2.X);
            double height = Math.Abs(point4.Y - point1.Y);
            Point p1 = new Point(width / 2, 0);
            Point p2 = new Point(0, height / 2);
            Point p3 = new Point(width / 2, height);
            Point p4 = new Point(width, height / 2);
            PathGeometry mainPath = new PathGeometry();
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = p1;
            PolyLineSegment pathSegment = new PolyLineSegment(new Point[] { p2, p3, p4, p1 }, true);
            pathSegment.IsSmoothJoin = true;
            pathFigure.Segments.Add(pathSegment);
            mainPath.Figures.Add(pathFigure);
            path.Data = mainPath;
            //测量几何图形的包围框(宽度和高度)  
            bound = mainPath.Bounds;
            // Taking the minimum over all four vertices places the path correctly even when the
            // vertices are given in an unexpected arrangement.
            SetPathContainerLocation(Math.Min(Math.Min(point1.X, point2.X), Math.Min(point3.X, point4.X)), Math.Min(Math.Min(point1.Y, point2.Y), Math.Min(point3.Y, point4.Y)));

        }
    }
    #endregion 
}
