/*
 * Builds WPF geometry for recognized shapes and hosts it in a ShapeBase. A caller passes a figure
 * type and its defining points, optionally with arc settings. CreateFigure then picks a builder
 * that turns those points into a PathGeometry or EllipseGeometry on CurPath.path.Data, and the
 * arrow variants append an arrowhead figure to that same geometry. An existing PathGeometry can
 * also be wrapped directly, and LoadMatrix applies a transform afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using SymeRo.DrawViewShape;

namespace SymeRo.TeachingModel
{
    class SmartPen
    {
        private CapacityFigureType _CapacityFigureType;      // 图形类型
        public ShapeBase CurPath { get; set; }    // 图形元素
        /// <summary>
        /// Defining points for the current figure type; how many are needed, and what each one
        /// means, depends on the type, as CreateFigure shows.
        /// </summary>
        public List<Point> _PointList;                 // 自动生成图形
        PathFigure _PathFigure;

        /// <summary>
        /// Arc settings read by CreateArcPath; they must hold their values before CreateFigure
        /// runs.
        /// </summary>
        private bool _curislargArc;
        private SweepDirection _curDirect;
        private double _curRotataAngle;


        public SmartPen(PathGeometry tPathGeometry)
        {
            CurPath = new ShapeBase(new ShapeParameter());
            CurPath.path.Data = tPathGeometry;
        }

        /// <summary>
        /// Arc settings keep their defaults here: small arc, counterclockwise, no rotation.
        /// </summary>
        public SmartPen(CapacityFigureType tCapacityFigureType, List<Point> tArrPoint)
        {
            CurCapacityFigureType = tCapacityFigureType;
            _PointList = tArrPoint;
            CurPath = new ShapeBase(new ShapeParameter());
            CreateFigure();
        }

        public SmartPen(CapacityFigureType tCapacityFigureType, List<Point> tArrPoint, bool islargArc, SweepDirection Direct, double rotataAngle)
        {
            CurCapacityFigureType = tCapacityFigureType;
            _PointList = tArrPoint;
            CurPath = new ShapeBase(new ShapeParameter());
            // Set before CreateFigure, which reads them when the type is an arc.
            CurIslargArc = islargArc;
            CurDirect = Direct;
            CurRotataAngle = rotataAngle;
            CreateFigure();
        }

        public CapacityFigureType CurCapacityFigureType        // 图形类型
        {
            get { return _CapacityFigureType; }
            set { _CapacityFigureType = value; }
        }

        public bool CurIslargArc                       // 图形是否为弧线
        {
            get { return _curislargArc; }
            set { _curislargArc = value; }
        }

        public SweepDirection CurDirect                  // 图形弧线方向
        {
            get { return _curDirect; }
            set { _curDirect = value; }
        }

        public double CurRotataAngle
        {
            get { return _curRotataAngle; }
            set { _curRotataAngle = value; }
        }

       
        /// <summary>
        /// 创建几何体
        /// </summary>              
        public void CreateFigure()
        {
            // Types not listed here leave CurPath.path.Data unchanged.
            switch (CurCapacityFigureType)
            {
                case CapacityFigureType.Triangle:
                case CapacityFigureType.Trapezia:
                case CapacityFigureType.Diamond:
                case CapacityFigureType.Rectangle:
                case CapacityFigureType.Pentacle:
                    CreateAnglePath(true);
                    break;
                case CapacityFigureType.FoldLine:
                case CapacityFigureType.Angle:
                    CreateAnglePath(false);
                    break;
                // Needs at least two points; the arrowhead goes at the second point, pointing away
                // from the first.
                case CapacityFigureType.LineArrow:
                    CreateAnglePath(false);
                    Point tPoint = _PointList[0];
                    Point tPoint_1 = _PointList[1];
                    CreateArrow(tPoint, tPoint_1);
                    break;
                case CapacityFigureType.ArcArrow:
                    CreateArcPath();
                    // Points 0 to 2 define the arc; only a five-point list adds an arrowhead,
                    // drawn on the line from point 3 to point 4.
                    if (_PointList.Count == 5)
                    {
                        tPoint = _PointList[3];
                        tPoint_1 = _PointList[4];
                        CreateArrow(tPoint, tPoint_1);
                    }
                    break;
                case CapacityFigureType.Ellipse:
                case CapacityFigureType.Circles:
                    // Point 0 is the center; point 1 is not a location but carries the X and Y
                    // radii.
                    EllipseGeometry ellipseGeometry = new EllipseGeometry(_PointList[0], _PointList[1].X, _PointList[1].Y);
                    CurPath.path.Data = ellipseGeometry;
                    break;
                case CapacityFigureType.Arc:
                    CreateArcPath();
                    break;
                case CapacityFigureType.Curve:
                case CapacityFigureType.Spiral:
                    CreateCurvePath();
                    break;
            }
        }


        /// <summary>
        /// 创建直线脚本生成的几何体
        /// </summary>
        private void CreateAnglePath(bool bState)
        {
            // A closed figure joins the last point back to the first, giving polygons; open
            // figures stay polylines.
            _PathFigure = new PathFigure();
            _PathFigure.IsClosed = bState;               
            _PathFigure.StartPoint = _PointList[0];
            // 清空图形
            _PathFigure.Segments.Clear();
            for (int i = 1; i < _PointList.Count; ++i)
            {
                LineSegment linesegm = new LineSegment();
                linesegm.Point = _PointList[i];
                _PathFigure.Segments.Add(linesegm);
            }
            PathGeometry pathgeometry = new PathGeometry();
            pathgeometry.Figures.Add(_PathFigure);
            CurPath.path.Data = pathgeometry;
        }

        /// <summary>
        /// 创建箭头的函数
        /// </summary>
        private void CreateArrow(Point ptstart, Point ptEnd)
        {
            // Atan of dy/dx loses which side the line points to, so the branch below flips the
            // wing direction when the end lies left of the start.
            double lrad = Math.Atan((ptEnd.Y - ptstart.Y) / (ptEnd.X - ptstart.X));
            double tagrad = lrad - (Math.PI / 6);//箭头左边
            double tagrad1 = lrad + (Math.PI / 6);//箭头右边
            Point pttempleft = new Point();
            Point pttempright = new Point();
            // Wings are 15 units long, at 30 degrees on either side of the line, set back from the
            // tip. From (0,0) to (100,0), the angles -30 and 30 degrees give wings at about (87,
            // 7.5) and (87, -7.5).
            if (ptEnd.X < ptstart.X)
            {
                pttempleft = new Point(ptEnd.X + 15 * Math.Cos(tagrad), ptEnd.Y + 15 * Math.Sin(tagrad));
                pttempright = new Point(ptEnd.X + 15 * Math.Cos(tagrad1), ptEnd.Y + 15 * Math.Sin(tagrad1));
            }
            else
            {
                pttempleft = new Point(ptEnd.X - 15 * Math.Cos(tagrad), ptEnd.Y - 15 * Math.Sin(tagrad));
                pttempright = new Point(ptEnd.X - 15 * Math.Cos(tagrad1), ptEnd.Y - 15 * Math.Sin(tagrad1));
            }
            // The arrowhead is an open left-tip-right polyline added as an extra figure, so
            // CurPath.path.Data must already hold a PathGeometry.
            PathFigure arrowpath = new PathFigure();
            arrowpath.StartPoint = pttempleft;
            arrowpath.Segments.Add(new LineSegment(new Point(ptEnd.X, ptEnd.Y), true));
            arrowpath.Segments.Add(new LineSegment(pttempright, true));
            PathGeometry geometry = (PathGeometry)CurPath.path.Data;
            geometry.Figures.Add(arrowpath);
        }

        /// <summary>
        /// 创建弧线脚本生成的几何体
        /// </summary>
        private void CreateArcPath()
        {
            _PathFigure = new PathFigure();
            _PathFigure.StartPoint = _PointList[0];
            _PathFigure.Segments.Clear();
            // Point 1 is the arc's end and point 2's X and Y are its radii, so at least three
            // points are required.
            ArcSegment arcSegment = new ArcSegment(_PointList[1], new Size(_PointList[2].X, _PointList[2].Y), CurRotataAngle, CurIslargArc, CurDirect, true);           
            _PathFigure.Segments.Add(arcSegment);

            PathGeometry pathgeometry = new PathGeometry();
            pathgeometry.Figures.Add(_PathFigure);

            CurPath.path.Data = pathgeometry;
        }

        /// <summary>
        /// 创建曲线或螺线脚本生成的几何体
        /// </summary>
        private void CreateCurvePath()
        {          
            _PathFigure = new PathFigure();
            _PathFigure.StartPoint = _PointList[0];
            _PathFigure.Segments.Clear();
            // WPF reads the points after the start in triples of two control points and an end
            // point.
            PolyBezierSegment p_curvesegm = new PolyBezierSegment(_PointList.GetRange(1, _PointList.Count-1),true);
            _PathFigure.Segments.Add(p_curvesegm);
            PathGeometry pathgeometry = new PathGeometry();
            pathgeometry.Figures.Add(_PathFigure);

            CurPath.path.Data = pathgeometry;
        }

        /// <summary>
        /// 设置容器的图形位置
        /// </summary>
        /// <param name="rect">图形最小包围盒</param>
        private void SetPathContainerLocation(Rect rect)
        {
            // Sizes the container to the box and places it through the InkCanvas Left and Top
            // attached properties.
            CurPath.Width = rect.Width;
            CurPath.Height = rect.Height;
            InkCanvas.SetLeft(CurPath, rect.X);
            InkCanvas.SetTop(CurPath, rect.Y);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadMatrix(Matrix tMatrix)
        {

            MatrixTransform tMatrixTransform = new MatrixTransform();
            tMatrixTransform.Matrix = tMatrix;
            // A null geometry gets no transform.
            if (CurPath.path.Data != null)
            {
                // A frozen geometry cannot take a new Transform, so the matrix goes on the shape's
                // RenderTransform instead; otherwise it is applied to the geometry itself.
                if (CurPath.path.Data.IsFrozen)
                {
                    CurPath.RenderTransform = tMatrixTransform;
                }
                else
                {
                    CurPath.path.Data.Transform = tMatrixTransform;
                }
            }

        }
    }
}
