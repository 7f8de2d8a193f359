/*
 * Draws an ink stroke as three stacked lines along the same path, in three colors and widths, to
 * give a layered watercolor look. Either constructor builds the pens. DrawCore turns the stylus
 * points into one polyline geometry and strokes it with each pen in turn.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;

namespace SymeRo.TeachingModel
{
    class WatercolorPen : Stroke
    {
        /// <summary>
        /// Pens for the outer, middle and inner lines: full width, two-thirds of it and one-third
        /// of it.
        /// </summary>
        Pen _Pen1;
        Pen _Pen2;
        Pen _Pen3;

        double _penWidth;
        List<Point> _ListPoint;

        /// <summary>
        /// 自定义绘制笔迹
        /// </summary>
        public WatercolorPen(StylusPointCollection stylusPoints, double tWidth, Color tColor1, Color tColor2, Color tColor3, bool flag)
            : base(stylusPoints)
        {
            _ListPoint = new List<Point>();
            //第一参考线
            SolidColorBrush brush1 = new SolidColorBrush(tColor1);
            _Pen1 = new Pen(brush1, tWidth);
            //第二参考线
            SolidColorBrush brush2 = new SolidColorBrush(tColor2);
            _Pen2 = new Pen(brush2, tWidth / 3f * 2f);
            //主笔迹

            SolidColorBrush brush3 = new SolidColorBrush(tColor3);
            _Pen3 = new Pen(brush3, tWidth / 3f);

            // With flag false, dashes and line ends are rounded while starts keep the Pen default;
            // with flag true only the starts are rounded.
            if (!flag)
            {
                _Pen1.DashCap = PenLineCap.Round;
                _Pen1.EndLineCap = PenLineCap.Round;

                _Pen2.DashCap = PenLineCap.Round;
                _Pen2.EndLineCap = PenLineCap.Round;

                _Pen3.DashCap = PenLineCap.Round;
                _Pen3.EndLineCap = PenLineCap.Round;
            }
            else
            {
                _Pen1.StartLineCap = PenLineCap.Round;

                _Pen2.StartLineCap = PenLineCap.Round;

                _Pen3.StartLineCap = PenLineCap.Round;
            }


            _penWidth = tWidth;

            DrawingAttributes.Width = tWidth;
            DrawingAttributes.Height = tWidth;
            // The stroke's own attributes report the full width and the innermost color.
            DrawingAttributes.Color = tColor3;
        }

        /// <summary>
        /// 自定义绘制笔迹
        /// </summary>
        public WatercolorPen(StylusPointCollection stylusPoints, double tWidth, Color tColor1, Color tColor2, Color tColor3)
            : base(stylusPoints)
        {
            // Same pens as the other constructor, but with start, dash and end caps all rounded.
            _ListPoint = new List<Point>();

            //第一参考线
            SolidColorBrush brush1 = new SolidColorBrush(tColor1);
            _Pen1 = new Pen(brush1, tWidth);
            _Pen1.StartLineCap = PenLineCap.Round;
            _Pen1.DashCap = PenLineCap.Round;
            _Pen1.EndLineCap = PenLineCap.Round;

            //第二参考线
            SolidColorBrush brush2 = new SolidColorBrush(tColor2);
            _Pen2 = new Pen(brush2, tWidth / 3f * 2f);
            _Pen2.StartLineCap = PenLineCap.Round;
            _Pen2.DashCap = PenLineCap.Round;
            _Pen2.EndLineCap = PenLineCap.Round;
            //主笔迹
            SolidColorBrush brush3 = new SolidColorBrush(tColor3);
            _Pen3 = new Pen(brush3, tWidth / 3f);
            _Pen3.StartLineCap = PenLineCap.Round;
            _Pen3.DashCap = PenLineCap.Round;
            _Pen3.EndLineCap = PenLineCap.Round;

            _penWidth = tWidth;

            DrawingAttributes.Width = tWidth;
            DrawingAttributes.Height = tWidth;
            DrawingAttributes.Color = tColor3;
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            _ListPoint.Clear();
            for (int i = 0; i < StylusPoints.Count; i++)
            {
                _ListPoint.Add(StylusPoints[i].ToPoint());
            }
            // A single point draws nothing; the line needs at least two.
            if (_ListPoint.Count > 1)
            {
                StreamGeometry geom = new StreamGeometry();
                using (StreamGeometryContext cxt = geom.Open())
                {
                    // The figure is left open, so the last point is not joined back to the first;
                    // DrawGeometry gets no brush, so only the line itself shows.
                    cxt.BeginFigure(_ListPoint[0], true, false);
                    cxt.PolyLineTo(_ListPoint.GetRange(1, _ListPoint.Count - 1), true, true);
                }
                // One frozen geometry is shared by all three draws.
                geom.Freeze();

                // Widest first, so each narrower line is painted on top and the innermost color
                // ends up in the middle.
                drawingContext.DrawGeometry(null, _Pen1, geom);
                drawingContext.DrawGeometry(null, _Pen2, geom);
                drawingContext.DrawGeometry(null, _Pen3, geom);
            }
        }
    }
}
