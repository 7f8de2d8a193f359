/*
 * Draws an ink stroke with a pen five times as thick as the width passed in, whose brush tiles an
 * image. DrawCore cuts the stylus points into runs of five and strokes each run as its own small
 * geometry. Each run starts at the last point of the run before it, so the pieces join.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 自定义笔迹
    /// </summary>
    class TexturedPen : Stroke
    {
        /// <summary>
        /// 笔迹宽度
        /// </summary>
        double _PenWidth;
        /// <summary>
        /// 画刷
        /// </summary>
        public ImageBrush _ImageBrush;
        /// <summary>
        /// 画笔
        /// </summary>
        protected System.Windows.Media.Pen _Pen;
        /// <summary>
        /// 点集合数组
        /// </summary>
        List<Point> _ListPoint;
        /// <summary>
        /// 自定义绘制笔迹
        /// </summary>
        public TexturedPen(StylusPointCollection stylusPoints, double tWidth, ImageBrush tImageSource)
            : base(stylusPoints)
        {
            _PenWidth = tWidth;

            _ListPoint = new List<Point>();
            _Pen = new System.Windows.Media.Pen();
            _Pen.Thickness = tWidth * 5;
            // The caller's brush itself is reconfigured here, not a copy, so its tiling settings
            // change for every other holder of it.
            _ImageBrush = tImageSource;
            _ImageBrush.TileMode = System.Windows.Media.TileMode.Tile;
            _ImageBrush.ViewportUnits = BrushMappingMode.Absolute;
            // Absolute viewport a third of the image's size, so a 90-pixel-wide image repeats
            // every 30 units.
            _ImageBrush.Viewport = new Rect(0, 0, tImageSource.ImageSource.Width / 3, tImageSource.ImageSource.Height / 3);
            _Pen.Brush = _ImageBrush;
            _Pen.StartLineCap = PenLineCap.Round;
            _Pen.EndLineCap = PenLineCap.Round;

            DrawingAttributes.Width = tWidth * 5;
            DrawingAttributes.Height = tWidth * 5;
        }
        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            _ListPoint.Clear();
            for (int i = 0; i < StylusPoints.Count; i++)
            {
                _ListPoint.Add(StylusPoints[i].ToPoint());
            }
            if (_ListPoint.Count > 1)
            {
                // Each full run of five: run i begins at point i*5-1, the end of run i-1, and the
                // first run begins at point 0.
                for (int i = 0; i < _ListPoint.Count / 5; i++)
                {
                    StreamGeometry geom = new StreamGeometry();
                    using (StreamGeometryContext cxt = geom.Open())
                    {
                        if (i != 0)
                            cxt.BeginFigure(_ListPoint[i * 5 - 1], true, false);
                        else
                            cxt.BeginFigure(_ListPoint[0], true, false);
                        cxt.PolyLineTo(new List<Point>(_ListPoint.GetRange(i * 5, 5)), true, true);
                    }
                    geom.Freeze();
                    drawingContext.DrawGeometry(null, _Pen, geom);
                }
                // Leftover points after the full runs. With 12 points, the runs cover 0-4 and 4-9,
                // and this part begins at 9 and goes through GetRange(10, 1), point 10 only. With
                // 3 points it runs from point 0 through points 0 and 1.
                if (_ListPoint.Count % 5 > 0)
                {
                    StreamGeometry geom = new StreamGeometry();
                    using (StreamGeometryContext cxt = geom.Open())
                    {
                        int space = _ListPoint.Count / 5;
                        if (space != 0)
                            cxt.BeginFigure(_ListPoint[space * 5 - 1], true, false);
                        else
                            cxt.BeginFigure(_ListPoint[space * 5], true, false);
                        cxt.PolyLineTo(new List<Point>(_ListPoint.GetRange(space * 5, _ListPoint.Count - space * 5 - 1)), true, true);
                    }
                    geom.Freeze();
                    drawingContext.DrawGeometry(null, _Pen, geom);
                }
            }
        }
    }
}
