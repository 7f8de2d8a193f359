/*
 * Draws a box as three four-sided faces (left, top and front) cut from the dragged rectangle at
 * 0.3 and 0.7 of its width and height. DrawShape applies the stroke and fill settings and records
 * six corner points in canvas coordinates in Point1 to Point6. It then builds the faces in local
 * coordinates, groups them, takes their bounds and places the path at the rectangle's top-left
 * corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace SymeRo.DrawViewShape
{
    #region 绘制3D六面体
    public class CuboidNode: ShapeBase
    {
        /// <summary>
        /// Point1 to Point6 are recalculated on every DrawShape call from the signed start-to-end
        /// offsets, so they are in canvas coordinates and mirror when the drag goes up or left.
        /// </summary>
        public System.Windows.Point Point1
        {
            get;
            set;
        }
        public System.Windows.Point Point2
        {
            get;
            set;
        }
        public System.Windows.Point Point3
        {
            get;
            set;
        }
        public System.Windows.Point Point4
        {
            get;
            set;
        }
        public System.Windows.Point Point5
        {
            get;
            set;
        }
        public System.Windows.Point Point6
        {
            get;
            set;
        }
        public CuboidNode(ShapeParameter par) : base(par) { }

        public CuboidNode(ShapeBase shape) : base(shape) { }
       

        public override void DrawShape(System.Windows.Point endPoint)
        {
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;
            // Signed offsets. For example, start (100, 100) and end (0, 200) give x = -100, so
            // Point1 = (30, 100) and Point3 = (0, 130).
            double y = (endPoint.Y - startPoint.Y);
            double x = (endPoint.X - startPoint.X);
            this.Point1 = new Point(startPoint.X + 0.7 * x, startPoint.Y);
            this.Point3 = new Point(endPoint.X, startPoint.Y + 0.3 * y);
            this.Point2 = new Point(startPoint.X + 0.3 * x, startPoint.Y + 0.3 * y);
            this.Point4 = new Point(startPoint.X, startPoint.Y + 0.7 * y);
            this.Point5 = new Point(startPoint.X + 0.7 * x, startPoint.Y + 0.7 * y);
            this.Point6 = new Point(startPoint.X + 0.3 * x, endPoint.Y);

           
            // The local geometry uses absolute sizes, so the faces are always laid out as if
            // dragged right and down, unlike Point1 to Point6.
            double width = Math.Abs(endPoint.X - startPoint.X);
            double height = Math.Abs(endPoint.Y - startPoint.Y);
            // With width = height = 100: p00 (0,0), p01 (70,0), p02 (100,30), p10 (30,30), p12
            // (0,70), p21 (30,100), p20 (100,100).
            Point p00 = new Point(0, 0);
            Point p01 = new Point(0.7 * width, 0);
            Point p02 = new Point(width, 0.3 * height);
            Point p10 = new Point(0.3 * width, 0.3 * height);
            Point p12 = new Point(0, 0.7 * height);
            Point p21 = new Point(0.3 * width, height);
            Point p20 = new Point(width, height);
            PathGeometry mainPath = new PathGeometry();
            // Left face, a parallelogram: p00, p10, p21, p12. It ends back at p00, which closes
            // the outline.
            PathFigure foldLeft = new PathFigure();
            foldLeft.StartPoint = p00;
            // The true argument makes the polyline stroked.
            PolyLineSegment pathSeg1 = new PolyLineSegment(new Point[] { p10, p21, p12, p00 }, true);
            pathSeg1.IsSmoothJoin = true;
            foldLeft.Segments.Add(pathSeg1);
            mainPath.Figures.Add(foldLeft);
            // Top face, a parallelogram: p00, p01, p02, p10.
            PathFigure foldUp = new PathFigure();
            foldUp.StartPoint = p00;
            PolyLineSegment pathSeg2 = new PolyLineSegment(new Point[] { p01, p02, p10, p00 }, true);
            foldUp.Segments.Add(pathSeg2);
            pathSeg2.IsSmoothJoin = true;
            mainPath.Figures.Add(foldUp);
            // Front face: p10, p02, p20, p21. In the 100 × 100 example this is a 70 × 70 square.
            PathFigure foldMiddle = new PathFigure();
            foldMiddle.StartPoint = p10;
            PolyLineSegment pathSeg3 = new PolyLineSegment(new Point[] { p02, p20, p21, p10 }, true);
            foldMiddle.Segments.Add(pathSeg3);
            pathSeg3.IsSmoothJoin = true;
            mainPath.Figures.Add(foldMiddle);
            // All three faces sit in one PathGeometry inside a GeometryGroup filled with the
            // Nonzero rule. The bounds are taken from this group.
            GeometryGroup foldUpperPathGroup = new GeometryGroup();
            foldUpperPathGroup.Children.Add(mainPath);
            foldUpperPathGroup.FillRule = FillRule.Nonzero;
            path.Data = foldUpperPathGroup;
            //测量几何图形的包围框(宽度和高度) 
            bound = foldUpperPathGroup.Bounds;

            //调整图形起始位置，防止设置left和top时反馈回的坐标是负值
            double left = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
            // The top-left corner of the drag rectangle, whichever way it was dragged.
            double top = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;
            SetPathContainerLocation(left, top);
            
        }
    }
    #endregion 
}
