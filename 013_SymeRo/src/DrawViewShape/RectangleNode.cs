/*
 * Draws an axis-aligned rectangle from a drag. Its size is the absolute drag extent, its geometry
 * starts at the local origin, and the container is moved to the drag's top-left corner, so any
 * drag direction gives the same box.
 */
using System.Windows;
using System.Windows.Media;
using System;

namespace SymeRo.DrawViewShape
{
    public class RectangleNode : ShapeBase
    {
        public RectangleNode(ShapeParameter par) : base(par)
        {

        }

        public RectangleNode(ShapeBase shape) : base(shape)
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

            RectangleGeometry roundRect = new RectangleGeometry();
            // Example: start (200,50) and end (120,90) give an 80×40 rectangle placed at (120,50).
            roundRect.Rect = new Rect(0, 0, Math.Abs(endPoint.X - startPoint.X), Math.Abs(endPoint.Y - startPoint.Y));
            path.Data = roundRect;
            this.SetPathContainerLocation(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));
        }
    }
}
