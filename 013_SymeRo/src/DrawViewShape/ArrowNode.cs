/*
 * Builds a filled arrow as a WPF Path: a shaft from startPoint to endPoint, plus a triangular head
 * at endPoint whose two side points lie arrowLength away at arrowAngle on each side of the shaft.
 * DrawShape first sets endPoint and copies the stroke settings onto the inherited path. It then
 * computes the head points and start-side points in canvas coordinates, rebuilds the figure in
 * local coordinates measured from the top-left corner of the two ends, and places the path
 * container at that corner. ChangeArrowNode moves one end and redraws. SetStartEnd and SetDownSize
 * only rescale the stored ends, so DrawShape must be called afterwards to show the change.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// 箭头类
    /// </summary>
    public class ArrowNode : ShapeBase
    {
        private Point _point1;

        /// <summary>
        /// 线终点
        /// </summary>
        public Point point1
        {
            get { return _point1; }
            set { _point1 = value; }
        }

        private Point _point2;

        /// <summary>
        /// 箭头一侧末端点
        /// </summary>
        public Point point2
        {
            get { return _point2; }
            set { _point2 = value; }
        }

        private Point _point3;

        /// <summary>
        /// 下端点
        /// </summary>
        public Point point3
        {
            get { return _point3; }
            set { _point3 = value; }
        }

        private Point _point4;

        /// <summary>
        /// 下线起点
        /// </summary>
        public Point point4
        {
            get { return _point4; }
            set { _point4 = value; }
        }

        private Point _point5;

        /// <summary>
        /// 箭头另一侧末端点
        /// </summary>
        public Point point5
        {
            get { return _point5; }
            set { _point5 = value; }
        }

        /// <summary>
        /// Angle in radians between the shaft and each side of the head. DrawShape subtracts it
        /// from and adds it to the shaft angle, so the whole head opens to twice this value.
        /// </summary>
        private double _arrowAngle;

        public double arrowAngle
        {
            get { return _arrowAngle; }
            set { _arrowAngle = value; }
        }

        /// <summary>
        /// Length of each side of the head, in the same units as the points; both head points lie
        /// this far from endPoint.
        /// </summary>
        private double _arrowLength;

        public double arrowLength
        {
            get { return _arrowLength; }
            set { _arrowLength = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="par"></param>
        /// <param name="arrowAngle"></param>
        /// <param name="arrowLength"></param>
        public ArrowNode(ShapeParameter par, double arrowAngle, double arrowLength)
            : base(par)
        {
            // These defaults are replaced at once by the arguments below, so the values passed in
            // decide the head.
            _arrowAngle = 0.4;
            _arrowLength = 10;

            this.arrowAngle = arrowAngle;
            this.arrowLength = arrowLength;

            // The fill colour comes from the parameters, although DrawShape paints the head with
            // strokeColor.
            this.fillColor = par.fillColor;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="shape"></param>
        public ArrowNode(ShapeBase shape)
            : base(shape)
        {
            // The head angle and length are set to these values here; they are not read from
            // shape.
            _arrowAngle = 0.4;
            _arrowLength = 10;
        }


        /// <summary>
        /// 绘制箭头
        /// </summary>
        /// <param name="endPoint"></param>
        public override void DrawShape(Point endPoint)
        {
            this.endPoint = endPoint;

            path.StrokeThickness = this.strokeWidth;
            path.Stroke = this.strokeColor;
            // The fill uses the stroke colour, so the head triangle is solid and matches the
            // shaft.
            path.Fill = this.strokeColor;
            path.StrokeDashArray = this.dashArray;
            path.StrokeEndLineCap = lineCap;
            path.StrokeLineJoin = this.lineJoin;

            // point1 is the tip of the arrow, always equal to the new end point.
            point1 = endPoint;

            // This is the slope of the shaft. For a vertical shaft the division gives an infinity
            // and Atan returns ±π/2, so arct is the shaft angle folded into −π/2..π/2.
            double tan = (endPoint.Y - startPoint.Y) / (endPoint.X - startPoint.X);
            double arct = Math.Atan(tan);

            //左边和右边角度
            double a = arct - arrowAngle;
            double b = arct + arrowAngle;

            // Atan only covers −π/2..π/2, so the head points are flipped back toward the start
            // point when the arrow runs right or straight up or down. For example, a horizontal arrow running right gives
            // d=−1, and its head points fall to the left of endPoint.
            int d = (endPoint.X >= startPoint.X ? -1 : 1);

            // Take start (0,0), end (100,0), angle 0.4 and length 10. Then arct is 0 and d is −1,
            // which gives point2 (90.79, 3.89) and point5 (90.79, −3.89).
            double x1 = endPoint.X + d * arrowLength * Math.Cos(a);
            double y1 = endPoint.Y + d * arrowLength * Math.Sin(a);
            double x2 = endPoint.X + d * arrowLength * Math.Cos(b);
            double y2 = endPoint.Y + d * arrowLength * Math.Sin(b);

            point2 = new Point(x1, y1);
            point5 = new Point(x2, y2);

            //起点画线两端的垂线端点
            double tmp1 = arct - Math.PI / 2;
            double tmp2 = arct + Math.PI / 2;

            //这是为了起点必须精确实现的，精确的让线宽的两端　与　箭头　和　起点相交
            double x3 = startPoint.X + d * (strokeWidth / 2) * Math.Cos(tmp1);
            double y3 = startPoint.Y + d * (strokeWidth / 2) * Math.Sin(tmp1);
            double x31 = startPoint.X + d * (strokeWidth / 2) * Math.Cos(tmp2);
            double y31 = startPoint.Y + d * (strokeWidth / 2) * Math.Sin(tmp2);

            // point3 and point4 lie half the stroke width on either side of startPoint, at right
            // angles to the shaft. In the horizontal example with strokeWidth 2 they are (0,−1)
            // and (0,1).
            point3 = new Point(x31, y31);
            point4 = new Point(x3, y3);

            PathGeometry myPathGeometry2 = new PathGeometry();
            PathFigure myPathFigure2 = new PathFigure();

            // In these local copies tempPoint5 is the start, tempPoint6 the tip, and tempPoint7
            // and tempPoint8 the head sides. All are measured from startPoint until the quadrant
            // shift below moves the origin to the top-left corner of the two ends.
            Point tempPoint5 = new Point();
            Point tempPoint6 = new Point(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);
            Point tempPoint7 = new Point((endPoint.X - startPoint.X) + d * arrowLength * Math.Cos(a), (endPoint.Y - startPoint.Y) + d * arrowLength * Math.Sin(a));
            Point tempPoint8 = new Point((endPoint.X - startPoint.X) + d * arrowLength * Math.Cos(b), (endPoint.Y - startPoint.Y) + d * arrowLength * Math.Sin(b));

            // One branch per quadrant shifts every point by the negative offsets. The X>0, Y>0
            // case needs no shift, and a zero component joins the branch that shifts the other one.
            if (tempPoint6.X >= 0 && tempPoint6.Y < 0)
            {
                // For start (0,100) and end (60,40), tempPoint6 is (60,−60). The start therefore
                // moves to (0,60) and the tip to (60,0), which matches a container placed at
                // (0,40).
                tempPoint5 = new Point(0, -tempPoint6.Y);
                tempPoint6 = new Point(tempPoint6.X, 0);
                tempPoint7 = new Point((tempPoint6.X) + d * arrowLength * Math.Cos(a), d * arrowLength * Math.Sin(a));
                tempPoint8 = new Point((tempPoint6.X) + d * arrowLength * Math.Cos(b), d * arrowLength * Math.Sin(b));
            }

            if (tempPoint6.X < 0 && tempPoint6.Y < 0)
            {
                tempPoint5 = new Point(-tempPoint6.X, -tempPoint6.Y);
                tempPoint6 = new Point(0, 0);
                tempPoint7 = new Point(d * arrowLength * Math.Cos(a), d * arrowLength * Math.Sin(a));
                tempPoint8 = new Point(d * arrowLength * Math.Cos(b), d * arrowLength * Math.Sin(b));
            }

            if (tempPoint6.X < 0 && tempPoint6.Y >= 0)
            {
                tempPoint5 = new Point(-tempPoint6.X, 0);
                tempPoint6 = new Point(0, tempPoint6.Y);
                tempPoint7 = new Point(d * arrowLength * Math.Cos(a), (tempPoint6.Y) + d * arrowLength * Math.Sin(a));
                tempPoint8 = new Point(d * arrowLength * Math.Cos(b), (tempPoint6.Y) + d * arrowLength * Math.Sin(b));
            }

            // The figure runs start, tip, one head side, the other head side, then back to the
            // tip. Filling covers the head triangle; the shaft is a line with no area of its own.
            myPathFigure2.IsFilled = true;
            myPathFigure2.StartPoint = tempPoint5;

            PolyLineSegment myBezierSegment2 = new PolyLineSegment(
                new Point[]
                                {
                            tempPoint6,
                            tempPoint7,
                            tempPoint8,
                            tempPoint6,
                                }, true);
            myBezierSegment2.IsSmoothJoin = true;
            myPathFigure2.Segments.Add(myBezierSegment2);
            myPathGeometry2.Figures.Add(myPathFigure2);

            // A frozen geometry is read-only, so each redraw builds a fresh PathGeometry rather
            // than editing this one.
            myPathGeometry2.Freeze();
            path.Data = myPathGeometry2;

            //改变this.bound
            this.bound = myPathGeometry2.Bounds;

            // The container's origin is the top-left corner of the two ends, which is the point
            // the local coordinates above are measured from. bound comes from the geometry, so it
            // includes the head and can start at a negative local coordinate; in the horizontal
            // example its Y runs from −3.89 to 3.89.
            this.SetPathContainerLocation(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));
        }

        /// <summary>
        /// 画笔粗细由线段的strokewidth控制
        /// </summary>
        /// <param name="width"></param>
        public override void ChangeStrokeWidth(double width)
        {
        }

        /// <summary>
        /// 根据对齐方向移动箭头的终点或起点并重画
        /// </summary>
        /// <param name="hor"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        public void ChangeArrowNode(HorizontalAlignment hor, double offsetX, double offsetY)
        {
            //箭头的路径由startPoint和endPoint两点与strokewidth确定
            TransformCollection tcol = ((TransformGroup)this.RenderTransform).Children;

            // This replaces child 1 of the RenderTransform group with an identity scale, so
            // RenderTransform must be a TransformGroup with at least two children. After this the
            // shape is shown at the size of its redrawn points, with no extra scaling.
            ScaleTransform st = new ScaleTransform();
            st.CenterX = 0;
            st.CenterY = 0;
            st.ScaleX = 1;
            st.ScaleY = 1;
            tcol[1] = st;

            // Right moves endPoint by the offsets and Left moves startPoint. Any other alignment
            // leaves both points unchanged, although the scale has already been reset. A move is
            // applied only if the new shaft length stays above s_MinSize.
            switch (hor)
            {
                case HorizontalAlignment.Right:
                    if (DrawView_CommonLib.CommonMethod.CalculateLineLength(startPoint.X, startPoint.Y, endPoint.X + offsetX, endPoint.Y + offsetY) > DrawView_CommonLib.CommonVariable.s_MinSize)
                    {
                        DrawShape(new System.Windows.Point(endPoint.X + offsetX, endPoint.Y + offsetY));
                    }
                    break;
                case HorizontalAlignment.Left:
                    if (DrawView_CommonLib.CommonMethod.CalculateLineLength(startPoint.X + offsetX, startPoint.Y + offsetY, endPoint.X, endPoint.Y) > DrawView_CommonLib.CommonVariable.s_MinSize)
                    {
                        // startPoint must be set before DrawShape runs, because DrawShape reads it
                        // and takes only the end point as an argument.
                        startPoint = new Point(startPoint.X + offsetX, startPoint.Y + offsetY);
                        DrawShape(endPoint);
                    }
                    break;
            }
        }

        /// <summary>
        /// 调整大小
        /// </summary>
        /// <param name="tempScaleX"></param>
        /// <param name="tempScaleY"></param>
        public void SetStartEnd(double tempScaleX, double tempScaleY)
        {
            // Both ends scale about the canvas origin, not about the shape: scales 2 and 0.5 turn
            // a start of (10,20) into (20,10). Nothing is redrawn here.
            startPoint = new Point(startPoint.X * tempScaleX, startPoint.Y * tempScaleY);
            endPoint = new Point(endPoint.X * tempScaleX, endPoint.Y * tempScaleY);
        }
        /// <summary>
        /// Scales the ends exactly as SetStartEnd does, then resets transform child 1 to an
        /// identity scale as ChangeArrowNode does. The path is not redrawn.
        /// </summary>
        public void SetDownSize(double tempScaleX, double tempScaleY)
        {
            startPoint = new Point(startPoint.X * tempScaleX, startPoint.Y * tempScaleY);
            endPoint = new Point(endPoint.X * tempScaleX, endPoint.Y * tempScaleY);
            TransformCollection tcol = ((TransformGroup)this.RenderTransform).Children;

            ScaleTransform st = new ScaleTransform();
            st.CenterX = 0;
            st.CenterY = 0;
            st.ScaleX = 1;
            st.ScaleY = 1;
            tcol[1] = st;
        }
    }
}
