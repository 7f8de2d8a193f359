/*
 * Draws an ellipse that fits inside the box spanned by startPoint and the end point passed to
 * DrawShape. DrawShape stores the center and radii in canvas coordinates, then builds an
 * EllipseGeometry in local coordinates whose box starts at (0,0). It then records the geometry's
 * bounds and places the path container at the top-left corner of the two points.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// 椭圆类
    /// </summary>
    public class EllipseNode : ShapeBase
    {
        /// <summary>
        /// center, radiusX and radiusY are in canvas coordinates and are refreshed by each
        /// DrawShape; the radii are never negative.
        /// </summary>
        private Point _center;//椭圆中心

        public Point center
        {
            get { return _center; }
            set { _center = value; }
        }

        private double _radiusX;//椭圆x轴的半径

        public double radiusX
        {
            get { return _radiusX; }
            set { _radiusX = value; }
        }

        private double _radiusY;//椭圆Y轴的半径

        public double radiusY
        {
            get { return _radiusY; }
            set { _radiusY = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="par"></param>
        public EllipseNode(ShapeParameter par) : base(par) { }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="shape"></param>
        public EllipseNode(ShapeBase shape) : base(shape) { }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="endPoint"></param>
        public override void DrawShape(Point endPoint)
        {
            this.endPoint = endPoint;

            path.StrokeThickness = this.strokeWidth;
            path.Stroke = this.strokeColor;
            path.Fill = this.fillColor;
            path.StrokeDashArray = this.dashArray;
            path.StrokeEndLineCap = lineCap;

            center = new Point((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2);
            radiusX = Math.Abs(endPoint.X - startPoint.X) / 2;
            radiusY = Math.Abs(endPoint.Y - startPoint.Y) / 2;

            // The signs of width and height pick one of four branches. Each branch flips the
            // negative sizes, so the local center is (|width|/2, |height|/2) and the ellipse
            // touches the local origin. For start (50,40) and end (10,100), width −40 and height
            // 60 give center (20,30), radii 20 and 30, and a container at (10,40).
            double width = (endPoint.X - startPoint.X);
            double height = (endPoint.Y - startPoint.Y);

            EllipseGeometry myEG = new EllipseGeometry();

            // A width or height of exactly zero matches no branch, so the geometry keeps its
            // default center and radii.
            if (width > 0 && height > 0)
            {
                myEG.Center = new Point(width / 2, height / 2);
                myEG.RadiusX = width / 2;
                myEG.RadiusY = height / 2;
            }
            if (width > 0 && height < 0)
            {
                myEG.Center = new Point(width / 2, -height / 2);
                myEG.RadiusX = width / 2;
                myEG.RadiusY = -height / 2;
            }
            if (width < 0 && height < 0)
            {
                myEG.Center = new Point(-width / 2, -height / 2);
                myEG.RadiusX = -width / 2;
                myEG.RadiusY = -height / 2;
            }
            if (width < 0 && height > 0)
            {
                myEG.Center = new Point(-width / 2, height / 2);
                myEG.RadiusX = -width / 2;
                myEG.RadiusY = height / 2;
            }

            path.Data = myEG;

            // bound is in local coordinates, so its top-left corner is (0,0); in the example above
            // it is (0,0,40,60).
            this.bound = myEG.Bounds;

            SetPathContainerLocation((startPoint.X < endPoint.X ? startPoint.X : endPoint.X), (startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y));

        }
    }
}
