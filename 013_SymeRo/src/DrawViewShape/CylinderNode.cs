/*
 * Draws a cylinder outline into the shape's path as one figure. The figure uses elliptical arcs
 * with radii a/2 by c, a top ellipse at height c and a bottom one at height b − c, joined by
 * straight vertical sides. DrawShape applies the style settings and builds the figure in local
 * coordinates. It then measures the bounds and places the path at the drag rectangle's top-left
 * corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace SymeRo.DrawViewShape
{
    #region 绘制3d圆柱体
    public class CylinderNode: ShapeBase
    {

        public CylinderNode(ShapeParameter par) : base(par) { }

        public CylinderNode(ShapeBase shape) : base(shape) { }
        

        public override void DrawShape(System.Windows.Point endPoint)
        {
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;
            path.Fill = fillColor;
            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = lineJoin;

            // Absolute width and height, so the shape looks the same for any drag direction.
            double a = Math.Abs(endPoint.X - startPoint.X);
            double b = Math.Abs(endPoint.Y - startPoint.Y);
            // Vertical ellipse radius. For example a = 80 gives c = 10, so every arc uses radii 40
            // × 10. The top ellipse sits at y = 10 and the bottom at y = b − 10, leaving c above
            // and below for the curves.
            double c = a / 8;
            Point p1 = new Point(a, c);
            Point p2 = new Point(0, b - c);
            PathGeometry mainPath = new PathGeometry();
            mainPath.FillRule = FillRule.Nonzero;
            PathFigure pathFigure = new PathFigure();
            // The figure starts at the left end of the top ellipse. p1 is its right end.
            pathFigure.StartPoint = new Point(0, c);
            ArcSegment arcTop = new ArcSegment();
            arcTop.Point = p1;
            // Endpoints a apart with x-radius a/2 make each arc exactly half an ellipse.
            arcTop.Size = new Size(a / 2, c);
            arcTop.IsSmoothJoin = true;
            ArcSegment arcBottom = new ArcSegment();
            arcBottom.Point = new Point(0, c);
            arcBottom.Size = new Size(a / 2, c);
            arcBottom.IsSmoothJoin = true;
            // This line is the left side, from the top ellipse's level down to (0, b − c).
            LineSegment lineLeft = new LineSegment();
            lineLeft.Point = p2;
            lineLeft.IsSmoothJoin = true;
            ArcSegment arcLeft = new ArcSegment();
            arcLeft.Point = new Point(a, b - c);
            arcLeft.Size = new Size(a / 2, c);
            arcLeft.IsSmoothJoin = true;
            ArcSegment arcBack = new ArcSegment();
            arcBack.Point = new Point(a, b - c);
            arcBack.Size = new Size(a / 2, c);
            arcBack.IsSmoothJoin = true;
            // This line is the right side, back up to p1 = (a, c).
            LineSegment lineRight = new LineSegment();
            lineRight.Point = p1;
            lineRight.IsSmoothJoin = true;
            // Each segment starts where the previous one ended, so the order of these calls fixes
            // the outline that is drawn.
            pathFigure.Segments.Add(arcTop);
            pathFigure.Segments.Add(arcBottom);
            pathFigure.Segments.Add(lineLeft);
            pathFigure.Segments.Add(arcLeft);
            pathFigure.Segments.Add(arcBack);
            pathFigure.Segments.Add(lineRight);
            pathFigure.Segments.Add(arcBottom);
            mainPath.Figures.Add(pathFigure);
            path.Data = mainPath;
            //测量几何图形的包围框(宽度和高度) 
            bound = mainPath.Bounds;

            //调整图形起始位置，防止设置left和top时反馈回的坐标是负值
            double left = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
            double top = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;
            SetPathContainerLocation(left, top);
            
        }
    }
    #endregion 
}
