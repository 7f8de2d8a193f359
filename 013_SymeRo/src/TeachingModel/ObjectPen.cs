/*
 * Draws an ink stroke by stamping one image again and again along its path. DrawCore resamples the
 * stylus points into points one pen width apart, calling GetImagePoint for each segment, and
 * centers a square copy of the image on each of them. Strokes of one or two points get a single
 * stamp at the first point.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;

namespace SymeRo.TeachingModel
{
    class ObjectPen : Stroke
    {
        /// <summary>
        /// Stamp size and spacing, five times the width passed in.
        /// </summary>
        double _PenWidth;
        public ImageSource _ImageSource;
        /// <summary>
        /// Reused buffer: it first holds the stylus points, then the resampled stamp centers.
        /// </summary>
        List<Point> _ListPoint;

        /// <summary>
        /// 自定义绘制笔迹
        /// </summary>
        public ObjectPen(StylusPointCollection stylusPoints, double tWidth, ImageSource tImageSource)
            : base(stylusPoints)
        {
            _PenWidth = tWidth * 5;
            _ListPoint = new List<Point>();
            _ImageSource = tImageSource;

            DrawingAttributes.Width = tWidth * 5;
            DrawingAttributes.Height = tWidth * 5;
        }

        /// <summary>
        /// Adds points every tWidth units from tOldPoint toward tNewPoint and leaves tOldPoint on
        /// the last one added, so leftover distance carries into the next segment. From (0,0) to
        /// (30,40) with width 10, the sin and cos of atan(30/40) give steps of (6,8), adding five
        /// points that end at (30,40). Widths below 1 add nothing.
        /// </summary>
        public static void GetImagePoint(ref Point tOldPoint, Point tNewPoint, double tWidth, ref List<Point> ArrPoint)
        {
            if (tWidth < 1) return;
            double tDistance = Math.Sqrt(Math.Pow((tNewPoint.X - tOldPoint.X), 2) + Math.Pow((tNewPoint.Y - tOldPoint.Y), 2));
            while (tDistance >= tWidth)
            {
                // Atan of |dx|/|dy| gives the angle from the vertical, and the sign tests restore
                // the direction; a zero dy yields atan(infinity) = pi/2, a purely horizontal step.
                double tX = tWidth * Math.Sin(Math.Atan(Math.Abs(tNewPoint.X - tOldPoint.X) / Math.Abs(tNewPoint.Y - tOldPoint.Y))) * (tNewPoint.X > tOldPoint.X ? 1 : -1) + tOldPoint.X;
                double tY = tWidth * Math.Cos(Math.Atan(Math.Abs(tNewPoint.X - tOldPoint.X) / Math.Abs(tNewPoint.Y - tOldPoint.Y))) * (tNewPoint.Y > tOldPoint.Y ? 1 : -1) + tOldPoint.Y;
                tDistance = tDistance - tWidth;
                tOldPoint = new Point(tX, tY);
                ArrPoint.Add(tOldPoint);
            }
        }


        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            // Without an image nothing is drawn.
            if(_ImageSource!=null)
            {
                _ListPoint.Clear();
                for (int i = 0; i < StylusPoints.Count; i++)
                {
                    _ListPoint.Add(StylusPoints[i].ToPoint());
                }
                if (_ListPoint.Count > 2)
                {
                    Point tOldPoint = new Point();
                    List<Point> tPointList = new List<Point>();
                    for (int m = 1; m < _ListPoint.Count; m++)
                    {
                        if (m == 1)
                        {
                            // Seeds the output with the first stylus point so a stamp appears at
                            // the start of the stroke.
                            tOldPoint = _ListPoint[m - 1];
                            tPointList.Add(tOldPoint);
                        }
                        Point tPoint = _ListPoint[m];
                        List<Point> ArrPoint = new List<Point>();
                        GetImagePoint(ref tOldPoint, tPoint, _PenWidth, ref ArrPoint);
                        for (int n = 0; n < ArrPoint.Count; n++)
                        {
                            tPointList.Add(ArrPoint[n]);
                        }
                    }
                    _ListPoint.Clear();
                    for (int m = 0; m < tPointList.Count; m++)
                    {
                        _ListPoint.Add(tPointList[m]);
                    }
                    for (int i = 0; i < _ListPoint.Count; i++)
                    {
                        // Offsets by half the pen width so each stamp is centered on its point.
                        Point xPoint = new Point((_ListPoint[i].X - _PenWidth / 2f), (_ListPoint[i].Y - _PenWidth / 2f));
                        System.Windows.Rect draw = new System.Windows.Rect(xPoint, new System.Windows.Size(_PenWidth, _PenWidth));
                        drawingContext.DrawImage(_ImageSource, draw);
                    }
                }
                else
                {
                    Point xPoint = new Point((_ListPoint[0].X - _PenWidth / 2f), (_ListPoint[0].Y - _PenWidth / 2f));
                    System.Windows.Rect draw = new System.Windows.Rect(xPoint, new System.Windows.Size(_PenWidth, _PenWidth));
                    drawingContext.DrawImage(_ImageSource, draw);
                }
            }
        }
    }
}
