/*
 * Draws a parallelogram as a closed four-point path. The first DrawShape fits a right-leaning
 * parallelogram to the box from startPoint to the end point, with each horizontal edge 80% of the
 * box width. The second DrawShape draws one from four given corners. Both store the corners in
 * canvas coordinates, build the figure in local coordinates from the top-left corner, and set
 * bound and the container position. Each then finishes by setting leftTopPointRadio from point1,
 * point3 and bound.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// 平行四边形类
    /// </summary>
    public class ParallelogramNode : ShapeBase
    {
        private Point _point1;//上边的左点

        public Point point1
        {
            get { return _point1; }
            set { _point1 = value; }
        }

        private Point _point2;//上边的右点

        public Point point2
        {
            get { return _point2; }
            set { _point2 = value; }
        }

        private Point _point3;//下边的左点

        public Point point3
        {
            get { return _point3; }
            set { _point3 = value; }
        }

        private Point _point4;//下边的右点

        public Point point4
        {
            get { return _point4; }
            set { _point4 = value; }
        }

        /// <summary>
        /// Holds the horizontal offset between point1 and point3 as a share of the bound width.
        /// Both DrawShape overloads recompute it last, after bound is set.
        /// </summary>
        private double _leftTopPointRadio;

        /// <summary>
        /// 【下边的左点的x-上边的左点的x】/图元的width
        /// </summary>
        public double leftTopPointRadio
        {
            get { return _leftTopPointRadio; }
            set { _leftTopPointRadio = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="par"></param>
        public ParallelogramNode(ShapeParameter par) : base(par) { }

        public ParallelogramNode(ShapeBase shape) : base(shape) { }

        /// <summary>
        /// 画出平行四边形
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

            //宽度 高度
            double width = endPoint.X - startPoint.X;
            // The signed sizes place the stored corners, so a negative width puts them to the left
            // of startPoint.
            double height = endPoint.Y - startPoint.Y;

            //初始化平行四边形的四个顶点（上边第一个和第二个，下边第三个和第四个）
            this.point1 = new Point(startPoint.X + 0.2 * width, startPoint.Y);
            this.point2 = new Point(startPoint.X + width, startPoint.Y);
            this.point3 = new Point(startPoint.X, endPoint.Y);
            this.point4 = new Point(startPoint.X + 0.8 * width, endPoint.Y);

            // The local corners use absolute sizes, so the drawn figure leans the same way
            // whichever direction the drag goes. For start (100,50) and end (200,120), the stored
            // corners are (120,50), (200,50), (100,120) and (180,120), and the local ones are
            // (20,0), (100,0), (0,70) and (80,70).
            Point tempPoint1 = new Point(0.2 * Math.Abs(width), 0);
            Point tempPoint2 = new Point(Math.Abs(width), 0);
            Point tempPoint3 = new Point(0, Math.Abs(height));
            Point tempPoint4 = new Point(0.8 * Math.Abs(width), Math.Abs(height));

            PathGeometry myPathGeometry = new PathGeometry();
            PathFigure myPathFigure = new PathFigure();

            myPathFigure.StartPoint = tempPoint1;

            // The corners are visited top-left, top-right, bottom-right, bottom-left and back, so
            // the edges never cross.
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

            // The ratio set next is 0.2·|width| over the bound width, which is 0.2 for any nonzero
            // width. A zero width makes it 0/0, which is NaN.
            SetPathContainerLocation(startPoint.X < endPoint.X ? startPoint.X : endPoint.X, startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y);

            //获取左上角x axis与图形的width的比值，用于移动左上顶点
            leftTopPointRadio = Math.Abs(this.point1.X - this.point3.X) / this.bound.Width;
        }

        /// <summary>
        /// 画平行四边形 
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="point4"></param>
        /// <param name="point3"></param>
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


            //左斜平行四边形
            double width = Math.Abs(point2.X - point1.X);//要画的平行四边形两横线的宽度
            double height = Math.Abs(point3.Y - point1.Y);//两横线的的垂直距离

            // The edge whose left point lies further right is offset right by the horizontal gap
            // between point1 and point3, and the other edge starts at local x=0. For example,
            // point1.X=30, point3.X=10 and width=50 give a top edge from 20 to 70 and a bottom
            // edge from 0 to 50.
            Point tempPoint1 = new Point(Math.Max(point1.X - point3.X, 0), 0);
            Point tempPoint2 = new Point(Math.Max(point1.X - point3.X, 0) + width, 0);
            Point tempPoint3 = new Point(Math.Max(point3.X - point1.X, 0), height);
            Point tempPoint4 = new Point(Math.Max(point3.X - point1.X, 0) + width, height);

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

            // The container goes to the smallest X and Y of the four corners. With the numbers in
            // the comment above, the bound width is 70 and the ratio set next is 20/70, about
            // 0.286.
            SetPathContainerLocation(Math.Min(Math.Min(point1.X, point2.X), Math.Min(point3.X, point4.X)),
                Math.Min(Math.Min(point1.Y, point2.Y), Math.Min(point3.Y, point4.Y)));

            //获取左上角x axis与图形的width的比值，用于移动左上顶点
            leftTopPointRadio = Math.Abs(this.point1.X - this.point3.X) / this.bound.Width;
        }
    }
}
