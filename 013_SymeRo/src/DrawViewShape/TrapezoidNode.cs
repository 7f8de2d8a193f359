/*
 * Draws a four-sided figure with two horizontal edges as a closed path. It is either fitted to the
 * box from startPoint to an end point, or built from four given corners. Both DrawShape overloads
 * copy the stroke settings onto the path, store the corners in canvas coordinates, build the
 * figure in local coordinates from the top-left corner, and set bound and the container position.
 * Each then finishes by setting rightTopPointRadio from point1, point2 and bound.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// 梯形类
    /// </summary>
    public class TrapezoidNode : ShapeBase
    {
        private Point _point1;

        /// <summary>
        /// 左下点，长的一条线
        /// </summary>
        public Point point1
        {
            get { return _point1; }
            set { _point1 = value; }
        }

        private Point _point2;

        /// <summary>
        /// 右下点 长的一条线
        /// </summary>
        public Point point2
        {
            get { return _point2; }
            set { _point2 = value; }
        }

        private Point _point3;

        /// <summary>
        /// 左上点 短的一条线
        /// </summary>
        public Point point3
        {
            get { return _point3; }
            set { _point3 = value; }
        }

        private Point _point4;

        /// <summary>
        /// 右上点 短的一条线
        /// </summary>
        public Point point4
        {
            get { return _point4; }
            set { _point4 = value; }
        }

        /// <summary>
        /// Holds the length of the point1–point2 edge as a share of the bound width. Both DrawShape
        /// overloads recompute it last, after bound is set.
        /// </summary>
        private double _rightTopPointRadio;

        /// <summary>
        /// 正立梯形中【右上点的x-左上点的x】/图元的width 倒立梯子中【左上点的x-右上点的x】/图元的width
        /// </summary>
        public double rightTopPointRadio
        {
            get { return _rightTopPointRadio; }
            set { _rightTopPointRadio = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="par"></param>
        public TrapezoidNode(ShapeParameter par) : base(par) { }

        public TrapezoidNode(ShapeBase shape) : base(shape) { }

        /// <summary>
        /// 画出等腰梯形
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
            path.StrokeLineJoin = this.lineJoin;

            //宽度
            double w = endPoint.X - startPoint.X;

            //梯形长的那条边的左下点
            this.point1 = startPoint;
            //梯形长的那条边的右下点
            this.point2 = new Point(startPoint.X + 0.5 * w, startPoint.Y);
            //梯形短的那条边的左上点
            this.point3 = new Point(startPoint.X, endPoint.Y);
            //梯形短的那条边的左上点
            this.point4 = endPoint;

            // The point1–point2 edge, at startPoint's Y, is half the box width; the point3–point4
            // edge, at the end point's Y, is the full width. Both start at startPoint.X, so the
            // left side is vertical. For start (0,0) and end (80,40), the local corners are (0,0),
            // (40,0), (0,40) and (80,40), the bound width is 80, and the ratio set last is 0.5.
            double width = Math.Abs(endPoint.X - startPoint.X);
            double height = Math.Abs(endPoint.Y - startPoint.Y);

            // Absolute sizes keep the local figure the same whichever way the drag goes, while the
            // stored corners keep the signed direction.
            Point tempPoint1 = new Point(0, 0);
            Point tempPoint2 = new Point(0.5 * width, 0);
            Point tempPoint3 = new Point(0, height);
            Point tempPoint4 = new Point(width, height);

            PathGeometry myPathGeometry = new PathGeometry();
            PathFigure myPathFigure = new PathFigure();

            myPathFigure.StartPoint = tempPoint1;

            PolyLineSegment myBezierSegment = new PolyLineSegment(
                new Point[]
                {
                    tempPoint2,
                    tempPoint4,
                    tempPoint3,
                    tempPoint1,
                }, true);
            myBezierSegment.IsSmoothJoin = true;


            myPathFigure.Segments.Add(myBezierSegment);
            myPathGeometry.Figures.Add(myPathFigure);

            path.Data = myPathGeometry;

            this.bound = myPathGeometry.Bounds;

            // A zero width makes the ratio set next 0/0, which is NaN.
            SetPathContainerLocation(startPoint.X < endPoint.X ? startPoint.X : endPoint.X, startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y);

            //获取正立梯形右上点的x axis与图形的width的比值，用于移动右上顶点
            this.rightTopPointRadio = Math.Abs(this.point2.X - this.point1.X) / this.bound.Width;
        }

        /// <summary>
        /// 画梯形的计算规则，相对于左上角坐标
        /// </summary>
        /// <param name="point1">左下点</param>
        /// <param name="point2">右下点</param>
        /// <param name="point4">右上点</param>
        /// <param name="point3">左上点</param>
        public void DrawShape(Point point1, Point point2, Point point4, Point point3)
        {
            // This overload leaves startPoint and endPoint unchanged and draws from the four
            // corners alone. Note that the parameters arrive in the order point1, point2, point4,
            // point3.
            endPoint = endPoint;

            path.StrokeThickness = this.strokeWidth;
            path.Stroke = this.strokeColor;
            path.Fill = this.fillColor;
            path.StrokeDashArray = this.dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = this.lineJoin;

            this.point1 = point1;
            this.point2 = point2;
            this.point3 = point3;
            this.point4 = point4;

            //倒立等腰梯形
            double width = Math.Abs(point2.X - point1.X);//长的那条线的width
            double recWidth = Math.Abs(point4.X - point3.X);//顶部短的那条线
            double height = Math.Abs(point3.Y - point1.Y);//梯形的高，两长的垂直距离

            // The point1–point2 edge is drawn at local y 0 and shifted right by the absolute X gap
            // between point1 and point3. The point3 edge starts at local x 0. Take point1 (30,10),
            // point2 (70,10), point3 (10,50) and point4 (90,50): width is 40, recWidth 80 and
            // height 40, so the local corners are (20,0), (60,0), (0,40) and (80,40).
            Point tempPoint1 = new Point(Math.Abs(point1.X - point3.X), 0);
            Point tempPoint2 = new Point(Math.Abs(point1.X - point3.X) + width, 0);
            Point tempPoint3 = new Point(0, height);
            Point tempPoint4 = new Point(recWidth, height);

            PathGeometry myPathGeometry = new PathGeometry();
            PathFigure myPathFigure = new PathFigure();

            myPathFigure.StartPoint = tempPoint1;

            PolyLineSegment myBezierSegment = new PolyLineSegment(
                new Point[]
                {
                        tempPoint2,
                        tempPoint4,
                        tempPoint3,
                        tempPoint1,
                }, true);
            myBezierSegment.IsSmoothJoin = true;
            myPathFigure.Segments.Add(myBezierSegment);
            myPathGeometry.Figures.Add(myPathFigure);

            path.Data = myPathGeometry;

            this.bound = myPathGeometry.Bounds;

            // The container goes to the smallest X and Y of the four corners, which is (10,10) in
            // the example above. There the ratio set next is 40/80, or 0.5.
            SetPathContainerLocation(
                Math.Min(Math.Min(point1.X, point2.X), Math.Min(point3.X, point4.X)),
                Math.Min(Math.Min(point1.Y, point2.Y), Math.Min(point3.Y, point4.Y)));

            //获取正立梯形右上点的x axis与图形的width的比值，用于移动右上顶点
            this.rightTopPointRadio = Math.Abs(this.point2.X - this.point1.X) / this.bound.Width;
        }
    }
}
