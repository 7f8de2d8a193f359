/*
 * Draws a cone outline into the shape's path. DrawShape first copies the stroke, fill, dash, cap
 * and join settings onto the path. It then builds a triangle from an apex at the top centre down
 * to both ends of an elliptical base arc. The geometry is in coordinates local to the dragged
 * rectangle, and SetPathContainerLocation then places it at that rectangle's top-left corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace SymeRo.DrawViewShape
{
    #region 绘制3d圆锥体
    public class ConeNode: ShapeBase
    {
        public ConeNode(ShapeParameter par) : base(par) { }
        public ConeNode(ShapeBase shape) : base(shape) { }
        public override void DrawShape(System.Windows.Point endPoint)
        {
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;
            // Abs gives the rectangle's width and height whatever the drag direction, so the same
            // geometry results from dragging left or up.
            double a = Math.Abs(endPoint.X - startPoint.X);
            double b = Math.Abs(endPoint.Y - startPoint.Y);
            // Vertical radius of the base ellipse, one eighth of the width; for example a = 160
            // gives c = 20.
            double c = a / 8;

            // With a = 160 and b = 200: apex (80, 0), base ends (0, 180) and (160, 180). Raising
            // the base ends by c leaves room in height b for the curved base.
            Point p1 = new Point(a / 2, 0);
            Point p2 = new Point(0, b - c);
            Point p3 = new Point(a, b - c);
            // Smaller coordinates give the rectangle's top-left corner for any drag direction.
            double left = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
            double top = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;
            PathGeometry mainPath = new PathGeometry();
            mainPath.FillRule = FillRule.Nonzero;
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = p1;
            LineSegment lineLeft = new LineSegment();
            lineLeft.Point = p2;
            lineLeft.IsSmoothJoin = true;
            ArcSegment arcBottom = new ArcSegment();
            arcBottom.Point = p3;
            // The endpoints are a apart and the x-radius is a/2, so the arc spans exactly half of
            // the ellipse.
            arcBottom.Size = new Size(a / 2, c);
            arcBottom.IsSmoothJoin = true;
            LineSegment lineRight = new LineSegment();
            lineRight.Point = p1;
            lineRight.IsSmoothJoin = true;
            pathFigure.Segments.Add(lineLeft);
            pathFigure.Segments.Add(arcBottom);
            pathFigure.Segments.Add(arcBottom);
            pathFigure.Segments.Add(lineRight);
            mainPath.Figures.Add(pathFigure);
            path.Data = mainPath;
            //测量几何图形的包围框(宽度和高度) 
            bound = mainPath.Bounds;

            //调整图形起始位置，防止设置left和top时反馈回的坐标是负值
            SetPathContainerLocation(left, top);
            
        }
    }
    #endregion 
}
