/*
 * Turns pointer positions into ink on a WPF InkCanvas while a line is drawn. When the line ends,
 * the live ink is replaced by one finished stroke or, for the smart pen, by a recognised shape.
 * DrawLine may smooth each new point, may subdivide it into a curve and may derive a pressure,
 * then hands the segment to DrawingStroke or AddStroke. Those methods grow or start Stroke objects
 * in sc, put them on the canvas and record the points in partLinePoints and finishedCollection.
 * RefreshStroke then builds the final stroke from finishedCollection, or runs shape recognition,
 * removes the live segments and resets the point state. A line needs a first point from
 * AddPoint(Point) before DrawLine is called.
 */
using SymeRo.RecoderAction;
using LRSS;
using ShapMethod;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Holds the drawing state of one InkCanvas for the line being drawn; sc, finishedCollection
    /// and partLinePoints are shared by the methods below and reset by RefreshStroke.
    /// </summary>
    public class DrawingData
    {
        /// <summary>
        /// 当前正在使用的canvas
        /// </summary>
        public InkCanvas curDrawingCanvas { get; set; }

        /// <summary>
        /// 维护画笔点的基层结构
        /// </summary>
        List<Point> partLinePoints;

        /// <summary>
        /// 维护画笔笔迹的集合
        /// </summary>
        StrokeCollection sc;

        /// <summary>
        /// 用于创建笔迹的点的集合
        /// </summary>
        System.Windows.Input.StylusPointCollection finishedCollection;

        /// <summary>
        /// 下一段画笔笔压
        /// </summary>
        private float nextPress;

        /// <summary>
        /// 当前画笔笔压
        /// </summary>
        private float curPress;
        /// <summary>
        /// 默认
        /// </summary>
        public DrawingAttributes _defaultAttribuate { get; set; }

        /// <summary>
        /// Backing field for penType; the constructor sets it to PencilPen.
        /// </summary>
        private EnumTeachingType _penType;

        /// <summary>
        /// Selects the pen behaviour: DrawLine computes pressure and subdivides only for
        /// multiPointPencilPen, and AddStroke and RefreshStroke choose the Stroke subclass and the
        /// attribute changes by this value.
        /// </summary>
        public EnumTeachingType penType
        {
            get
            {
                return _penType;
            }
            set
            {
                _penType = value;
            }
        }

        public DrawingData(InkCanvas _canvas)
        {
            partLinePoints = null;
            _penType = EnumTeachingType.PencilPen;
            // Smoothing window used by DoMoveAgv; it starts empty.
            m_pointLise = new List<Point>();
            // Both pressures start at 0.5, the top of the 0.2 to 0.5 range DrawLine gives
            // nextPress after halving.
            curPress = 0.5f;
            nextPress = 0.5f;
            curDrawingCanvas = _canvas;
            // A copy of the canvas defaults, so the Height and IsHighlighter changes made by
            // AddStroke and RefreshStroke stay out of the canvas's own DefaultDrawingAttributes.
            _defaultAttribuate = _canvas.DefaultDrawingAttributes.Clone();
            partLinePoints = new List<Point>();
            // finishedCollection collects every point of the current line so RefreshStroke can
            // rebuild it as one stroke.
            finishedCollection = new System.Windows.Input.StylusPointCollection();
        }


        /// <summary>
        /// 通过围包法把该点的前后点包围起来构建成贝塞尔曲线.将笔迹画上去
        /// </summary>
        /// <param name="point"></param>
        /// <param name="IsSocket"></param>
        public void DrawLine(Point point, bool IsSocket = false)
        {
            // With IsSocket true the point is used as given; otherwise it is replaced by the
            // average of the latest raw points from DoMoveAgv.
            if (!IsSocket) DoMoveAgv(ref point);
            // The segment runs from the last recorded point to the new one, so partLinePoints must
            // already hold a point, which AddPoint(Point) puts there at the start of a line.
            Point[] pointBezier = new Point[] { partLinePoints[partLinePoints.Count - 1], point };
            if (penType == EnumTeachingType.multiPointPencilPen)
            {
                double x = Math.Abs(pointBezier[0].X - pointBezier[1].X);
                double y = Math.Abs(pointBezier[0].Y - pointBezier[1].Y);
                // Angle of the segment against the horizontal in degrees, from 0 to 90, since both
                // differences are absolute.
                double radian = (180 * Math.Atan2(y, x)) / 3.14159f;
                // Pressure falls linearly from 1 at 0 degrees to 0.4 at 45 and rises back to about
                // 1 at 90, is capped at 1 and halved, so nextPress lies in 0.2 to 0.5. Example: a
                // move of 10 right and 10 down gives about 45 degrees, 0.4 and nextPress 0.2; a
                // purely horizontal move gives 1 and 0.5.
                if (radian > 45)
                    nextPress = (float)(0.4 + 0.01333 * (radian - 45));
                else
                    nextPress = (float)(1 - 0.01333 * radian);
                if (nextPress > 1)
                    nextPress = 1;
                nextPress = nextPress / 2;
                // Replaces the two-point segment with a curve whose step depends on the segment's
                // length.
                GetPointsDistance(point, ref pointBezier);
            }
            // Short lines grow one live stroke through DrawingStroke; once partLinePoints reaches
            // the limit (1600 for BrushPen, 60 for the others), AddStroke starts a new live stroke
            // and trims partLinePoints, so long lines are drawn in chunks.
            switch (penType)
            {
                case EnumTeachingType.BrushPen:
                    {
                        if (partLinePoints.Count < 1600)
                        {
                            DrawingStroke(pointBezier);
                        }
                        else
                        {
                            AddStroke(pointBezier);
                        }
                        break;
                    }
                default:
                    {
                        if (partLinePoints.Count < 60)
                        {
                            DrawingStroke(pointBezier);
                        }
                        else
                        {
                            // mouseDown false marks a continuation chunk; AddStroke passes this
                            // flag only to WatercolorPen.
                            AddStroke(pointBezier, false);
                        }
                        break;
                    }

            }
            // The end pressure of this segment becomes the start pressure of the next, so pressure
            // stays continuous from segment to segment.
            curPress = nextPress;
        }
        #region AGV算法
        List<Point> m_pointLise;
        /// <summary>
        /// 简单平滑未经处理的笔记
        /// </summary>
        /// <param name="_point"></param>
        public void DoMoveAgv(ref Point _point)
        {

            // Moving average: the new point joins the window, the output is the mean of the window
            // (at most four points), and the oldest point is then dropped so three carry over.
            // Example with x values 0, 4, 8, 12 on successive calls: outputs 0, 2, 4, 6, and after
            // the fourth call the window holds 4, 8, 12.
            m_pointLise.Add(_point);
            // _point is reused as the running sum, so the raw value survives only in the list.
            _point = new Point(0, 0);
            foreach (var pt in m_pointLise)
            {
                _point.X += pt.X;
                _point.Y += pt.Y;
            }
            _point.X = _point.X / m_pointLise.Count;
            _point.Y = _point.Y / m_pointLise.Count;
            if (m_pointLise.Count > 3)
            {
                m_pointLise.RemoveAt(0);
            }
        }
        #endregion
        /// <summary>
        /// 根据长度决定细分的等分点
        /// </summary>
        /// <param name="point"></param>
        /// <param name="pointBezier"></param>
        public void GetPointsDistance(Point point, ref Point[] pointBezier)
        {
            // The distance from the segment start to the new point picks the last argument of
            // Draw_bezier_curves, which halves as the distance band doubles: 0.5 for 5 to 10, 0.25
            // for 10 to 20, 0.125 for 20 to 40 and 0.0625 above 40. Distances of 5 or less, or
            // exactly 10, 20 or 40, fall in no band and leave the two points unchanged.
            double distance = Classes_2_point_distance.Distance(pointBezier[0], point);
            if (distance > 5 && distance < 10)
            {
                pointBezier = MyBezier.Draw_bezier_curves(pointBezier, pointBezier.Length, 0.5f);
            }
            else
                if (distance > 10 && distance < 20)
            {
                pointBezier = MyBezier.Draw_bezier_curves(pointBezier, pointBezier.Length, 0.25f);
            }
            else
                    if (distance > 20 && distance < 40)
            {
                pointBezier = MyBezier.Draw_bezier_curves(pointBezier, pointBezier.Length, 0.125f);
            }
            else
                        if (distance > 40)
            {
                pointBezier = MyBezier.Draw_bezier_curves(pointBezier, pointBezier.Length, 0.0625f);
            }
        }

        /// <summary>
        /// 根据荧光笔等宽计算等高度
        /// </summary>
        /// <param name="tHighLightWidth"></param>
        /// <returns></returns>
        public double GetHighLightHeight(double tHighLightWidth)
        {
            // For any width of 1 or more, sqrt(w(w-1)) is at least w-1, so result is at least w+21
            // and the ratio is below 1. The branch below is then always taken and the height is 4
            // times the width. Example: width 10 first gives about 31.5, a ratio of 0.32, so the
            // result is 40.
            double result = Math.Sqrt(tHighLightWidth * (tHighLightWidth - 1)) + 22;
            if ((tHighLightWidth / result) < 4)
            {
                result = tHighLightWidth * 4;
            }

            return result;
        }

        /// <summary>
        /// 添加贝塞尔曲线到canvas集合
        /// </summary>
        /// <param name="pointBezier"></param>
        public void AddStroke(Point[] pointBezier, bool mouseDown = false)
        {
            System.Windows.Ink.Stroke stroke = null;//笔迹
            StylusPointCollection col = new StylusPointCollection();//用于创建笔迹的点的集合
            // For multiPointPencilPen only the first point goes in here, with curPress; the rest
            // are appended after the stroke exists, each with its own stepped pressure. The other
            // pens add every point without a pressure value.
            if (penType == EnumTeachingType.multiPointPencilPen)
            {
                col.Add(new StylusPoint(pointBezier[0].X, pointBezier[0].Y, curPress));
            }
            else
            {
                foreach (var item in pointBezier)
                {
                    col.Add(new StylusPoint(item.X, item.Y));
                }
            }
            // Picks the Stroke type by pen. Several cases change _defaultAttribuate in place, so
            // the Height and IsHighlighter set here remain for later strokes and for pens that do
            // not set them.
            switch (penType)
            {
                case EnumTeachingType.BrushPen:
                    // The brush stroke is built from the points and the pen width only.
                    stroke = new ChinesebrushStroke(col, _defaultAttribuate.Width);

                    break;
                case EnumTeachingType.FluorPen:
                    // Highlighter and marker share the height from GetHighLightHeight (4 times the
                    // width for widths of 1 or more); they differ only in IsHighlighter.
                    _defaultAttribuate.Height = GetHighLightHeight(_defaultAttribuate.Width);
                    _defaultAttribuate.IsHighlighter = true;
                    stroke = new Stroke(col, _defaultAttribuate);
                    break;
                case EnumTeachingType.MarkerPen:
                    _defaultAttribuate.Height = GetHighLightHeight(_defaultAttribuate.Width);
                    _defaultAttribuate.IsHighlighter = false;
                    stroke = new Stroke(col, _defaultAttribuate);
                    break;
                case EnumTeachingType.ObjectPen:
                    // ObjectPen and TexturedPen take their image or brush from the current page
                    // drawing held by FullScreenManager.
                    stroke = new ObjectPen(col, _defaultAttribuate.Width, FullScreenManager.GetInstance().pageDrawing.m_curImage);
                    break;
                case EnumTeachingType.PencilPen:
                case EnumTeachingType.FountainPen:
                case EnumTeachingType.PressurePen:
                    _defaultAttribuate.IsHighlighter = false;
                    _defaultAttribuate.Height = _defaultAttribuate.Width;
                    stroke = new Stroke(col, _defaultAttribuate);
                    break;
                case EnumTeachingType.multiPointPencilPen:
                    _defaultAttribuate.IsHighlighter = false;
                    _defaultAttribuate.Height = _defaultAttribuate.Width;
                    stroke = new Stroke(col, _defaultAttribuate);
                    // Pressure steps linearly from curPress to nextPress across points 1 to n-1,
                    // and the last point reaches nextPress exactly. Example: curPress 0.5,
                    // nextPress 0.2 and four points give a step of 0.1 and pressures 0.4, 0.3,
                    // 0.2. Values of 1 or more are written as 1.
                    float spnew = (curPress - nextPress) / (pointBezier.Count() - 1);
                    for (int k = 1; k < pointBezier.Count(); k++)
                    {
                        if ((curPress - spnew * k) < 1)
                            stroke.StylusPoints.Add(new StylusPoint(pointBezier[k].X, pointBezier[k].Y, curPress - spnew * k));
                        else
                            stroke.StylusPoints.Add(new StylusPoint(pointBezier[k].X, pointBezier[k].Y, 1));
                    }
                    break;
                case EnumTeachingType.SmartPen:
                    _defaultAttribuate.IsHighlighter = false;
                    _defaultAttribuate.Height = _defaultAttribuate.Width;
                    stroke = new Stroke(col, _defaultAttribuate);
                    break;
                case EnumTeachingType.TexturedPen:
                    stroke = new TexturedPen(col, _defaultAttribuate.Width, FullScreenManager.GetInstance().pageDrawing.m_ImageBrush);
                    break;
                case EnumTeachingType.WatercolorPen:
                    // The mouseDown flag reaches only this stroke type, which also takes two fixed
                    // colours and the pen colour.
                    stroke = new WatercolorPen(col, _defaultAttribuate.Width,
                        System.Windows.Media.Colors.Red,
                        System.Windows.Media.Colors.Yellow,
                        _defaultAttribuate.Color, mouseDown);
                    break;
                // Other pen kinds leave stroke null, so nothing is added and the point lists are
                // left as they were.
                default:
                    break;
            }


            if (stroke != null)
            {
                // sc is created by DrawingStroke for the first segment of a line, and every live
                // stroke is kept in it so RefreshStroke can later remove them together.
                sc.Add(stroke);
                // The stroke is added to the canvas inside a lock on the canvas object.
                lock (curDrawingCanvas)
                {
                    curDrawingCanvas.Strokes.Add(stroke);
                }
                // Keeps only the last point, which is this segment's start, so the count restarts
                // toward the chunk limit in DrawLine; finishedCollection is not trimmed and still
                // holds the whole line.
                partLinePoints.RemoveRange(0, partLinePoints.Count - 1);
                // Records points 1 onward; point 0 is the point just kept.
                AddPoint(pointBezier);
            }
        }

        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="pointBezier"></param>
        public void DrawingStroke(Point[] pointBezier)
        {
            // The first segment of a line, or the first after RefreshStroke set sc to null,
            // creates the collection and a new stroke with mouseDown true.
            if (sc == null || sc.Count == 0)//如果为空生成默认笔画
            {
                sc = new StrokeCollection();
                AddStroke(pointBezier, true);
            }
            else
            {
                // Later segments extend the newest live stroke in place and skip point 0, the
                // segment's start.
                var stroke = sc[sc.Count - 1];
                if (penType == EnumTeachingType.multiPointPencilPen)
                {
                    // Uses the same linear pressure steps from curPress to nextPress as AddStroke.
                    float sp = (curPress - nextPress) / (pointBezier.Count() - 1);
                    for (int k = 1; k < pointBezier.Count(); k++)
                    {
                        if ((curPress - sp * k) < 1)
                            stroke.StylusPoints.Add(new StylusPoint(pointBezier[k].X, pointBezier[k].Y, curPress - sp * k));
                        else
                            stroke.StylusPoints.Add(new StylusPoint(pointBezier[k].X, pointBezier[k].Y, 1));
                    }

                }
                else
                {
                    for (int k = 1; k < pointBezier.Count(); k++)
                    {
                        stroke.StylusPoints.Add(new StylusPoint(pointBezier[k].X, pointBezier[k].Y));
                    }
                }
                // Each segment is also recorded, whether it was appended here or started in
                // AddStroke, so RefreshStroke can rebuild the whole line.
                AddPoint(pointBezier);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void RefreshStroke()
        {
            // A line of fewer than two recorded points, such as a single tap, builds no final
            // stroke: the live strokes are removed and the point state is cleared.
            if (partLinePoints.Count < 2)
            {
                try
                {
                    // StrokeCollection.Remove with a collection throws when any of its strokes is
                    // not on the canvas; the empty catch ignores that case.
                    if (curDrawingCanvas != null && curDrawingCanvas.Strokes.Count > 0 && sc != null)
                        curDrawingCanvas.Strokes.Remove(sc);
                }
                catch (Exception)
                {


                }
                finishedCollection.Clear();
                ClearPoint();
                return;
            }
            DrawingAttributes da = _defaultAttribuate.Clone();
            bool mIsBack = false;
            Stroke stroke = null;
            // Builds one stroke of the pen's kind from every point of the line; each collection is
            // cloned because finishedCollection is cleared at the end.
            switch (penType)
            {
                case EnumTeachingType.BrushPen:
                    {
                        stroke = new ChinesebrushStroke(finishedCollection.Clone(), _defaultAttribuate.Width);
                        break;
                    }
                case EnumTeachingType.FluorPen:
                    {
                        _defaultAttribuate.Height = GetHighLightHeight(_defaultAttribuate.Width);
                        _defaultAttribuate.IsHighlighter = true;
                        stroke = new Stroke(finishedCollection.Clone(), _defaultAttribuate);
                        break;
                    }
                case EnumTeachingType.MarkerPen:
                    {
                        _defaultAttribuate.Height = GetHighLightHeight(_defaultAttribuate.Width);
                        _defaultAttribuate.IsHighlighter = false;
                        stroke = new Stroke(finishedCollection.Clone(), _defaultAttribuate);
                        break;
                    }
                case EnumTeachingType.ObjectPen:
                    {
                        stroke = new ObjectPen(finishedCollection.Clone(), _defaultAttribuate.Width, FullScreenManager.GetInstance().pageDrawing.m_curImage);
                        break;
                    }
                case EnumTeachingType.PencilPen:
                case EnumTeachingType.FountainPen:
                case EnumTeachingType.PressurePen:
                // multiPointPencilPen ends as a plain stroke whose points keep the stepped
                // pressures stored in finishedCollection.
                case EnumTeachingType.multiPointPencilPen:
                    {
                        _defaultAttribuate.IsHighlighter = false;
                        _defaultAttribuate.Height = _defaultAttribuate.Width;
                        stroke = new Stroke(finishedCollection.Clone(), _defaultAttribuate);
                        break;
                    }
                case EnumTeachingType.SmartPen:
                    {
                        // SmartPen adds no stroke; recognition may draw a shape instead, and its
                        // return value decides below whether the live ink stays.
                        mIsBack = BeRecognitionShape();
                        break;
                    }
                case EnumTeachingType.TexturedPen:
                    {
                        stroke = new TexturedPen(finishedCollection.Clone(), _defaultAttribuate.Width, FullScreenManager.GetInstance().pageDrawing.m_ImageBrush);
                        break;
                    }
                case EnumTeachingType.WatercolorPen:
                    {
                        stroke = new WatercolorPen(finishedCollection.Clone(), _defaultAttribuate.Width, System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Yellow, _defaultAttribuate.Color);
                        break;
                    }
                default:
                    // Other pen kinds return before the cleanup, leaving sc, finishedCollection
                    // and partLinePoints as they are.
                    return;

            }
            // For SmartPen stroke is null, so it is not added.
            if (penType != EnumTeachingType.SmartPen)
                curDrawingCanvas.Strokes.Add(stroke);

            try
            {
                // The live segments are swapped for the single final stroke. mIsBack true would
                // keep them. BeRecognitionShape returns false once a shape is added or recognition
                // fails, so for SmartPen the freehand ink is then removed.
                if (!mIsBack) curDrawingCanvas.Strokes.Remove(sc);
            }
            catch (Exception)
            {

            }
            // Setting sc to null makes the next DrawingStroke start a new line.
            sc = null;
            finishedCollection.Clear();
            ClearPoint();
        }

        /// <summary>
        /// 添加点 当前画笔的压力
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(Point point)
        {
            // Starts a line: the point goes into both lists with the current pressure and becomes
            // the segment start that DrawLine reads from partLinePoints.
            StylusPoint sp = new StylusPoint(point.X, point.Y, curPress);

            partLinePoints.Add(point);
            finishedCollection.Add(sp);
        }

        /// <summary>
        /// 添加点 压力固定
        /// </summary>
        /// <param name="points"></param>
        public void AddPoint(Point[] points)
        {
            // Index 0 is skipped because it is already recorded. For multiPointPencilPen the
            // pressures follow the same linear steps used for the live strokes, so
            // finishedCollection matches what was drawn.
            if (penType == EnumTeachingType.multiPointPencilPen)
            {
                float spnew = (curPress - nextPress) / (points.Count() - 1);
                for (int k = 1; k < points.Count(); k++)
                {
                    if ((curPress - spnew * k) < 1)
                        finishedCollection.Add(new StylusPoint(points[k].X, points[k].Y, curPress - spnew * k));
                    else
                        finishedCollection.Add(new StylusPoint(points[k].X, points[k].Y, 1));
                    partLinePoints.Add(points[k]);
                }
            }
            else
            {
                // The other pens store points without a pressure value.
                for (int k = 1; k < points.Count(); k++)
                {
                    StylusPoint sp = new StylusPoint(points[k].X, points[k].Y);
                    partLinePoints.Add(points[k]);
                    finishedCollection.Add(sp);
                }
            }
        }

        /// <summary>
        /// Clears only partLinePoints; RefreshStroke clears finishedCollection itself.
        /// </summary>
        public void ClearPoint()
        {
            partLinePoints.Clear();
        }

        /// <summary>
        /// 获取当前笔迹的集合
        /// </summary>
        /// <returns></returns>
        public StrokeCollection GetStrokeCollection()
        {
            // Returns the live segment strokes of the current line. The value is null before the
            // first segment and after RefreshStroke has built a final stroke.
            return sc;
        }
        #region 图形识别
        /// <summary>
        /// 识别是何种图画
        /// </summary>
        private bool BeRecognitionShape()
        {
            // Feeds every point of the line into a RecongPenStroke, derives global geometric
            // features from it and asks LRSS.RecogniseMachine for fuzzy rule results.
            try
            {
                bool isBack = true;
                RecongPenStroke tRecongPenStroke = new RecongPenStroke();
                for (int i = 0; i < finishedCollection.Count; i++)
                {
                    Point point = finishedCollection[i].ToPoint();
                    tRecongPenStroke.AddActivePoint(new Vector2F(point.X, point.Y));
                }

                GlobalGeometricFeatureGenerator featuresGenerator = new GlobalGeometricFeatureGenerator();
                GlobalGeometricFeature features = featuresGenerator.LoadFrom(tRecongPenStroke);


                StrokeFeaturesBase sourceFeature = new StrokeFeaturesBase();
                sourceFeature.ComputeFeatures(features);

                //进行识别
                System.Collections.Generic.List<AI.Fuzzy.Library.RuleResult> results = LRSS.RecogniseMachine.Recognise(sourceFeature);


                // Each rule result becomes a Sharp entry holding its term name and value; after
                // Sort the first entry is taken as the answer.
                if (results != null)
                {
                    AI.Fuzzy.Library.LRSS_SharpResult resultValues = new AI.Fuzzy.Library.LRSS_SharpResult();
                    foreach (AI.Fuzzy.Library.RuleResult ruleResult in results)
                    {
                        resultValues.Add(new AI.Fuzzy.Library.Sharp(ruleResult.FuzzyTermName, ruleResult.Value));
                    }
                    resultValues.Sort();

                    // If the first entry has value 0 or is named Number or Char, no shape is drawn
                    // and isBack stays true.
                    if (resultValues[0].value != 0 && resultValues[0].sharpName != "Number" && resultValues[0].sharpName != "Char")
                    {
                        ManageResult(resultValues, tRecongPenStroke, featuresGenerator);

                        isBack = false;
                    }
                }
                // Returns false when a shape was added and true otherwise, so unrecognised ink is kept.
                return isBack;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // The fuzzy system's output terms and the branches below that draw each shape.
        private static readonly Dictionary<string, string> FuzzyTermBranches = new Dictionary<string, string>
        {
            { "Rectangle", "Square" }, { "Circles", "Circle" }, { "FoldLine", "Polyline" }, { "Curve", "Wave" },
            { "Arc", "Curve" }, { "LineArrow", "Arrow" }, { "ArcArrow", "Arrow2" },
        };

        /// <summary>
        /// 对输入模式进行相应的处理
        /// </summary>
        /// <param name="myResults"></param>
        /// <param name="tRecongPenStroke"></param>
        /// <param name="featuresGenerator"></param>
        private void ManageResult(AI.Fuzzy.Library.LRSS_SharpResult myResults, RecongPenStroke tRecongPenStroke,
            GlobalGeometricFeatureGenerator featuresGenerator)
        {
            // Each branch below sets _SmartPen; the shared tail after the switch then styles and
            // places its path.
            SmartPen _SmartPen = null;//智能笔类
            // The fuzzy system names its shapes by its own terms; each is led to the branch that
            // draws it (a name without an entry is used as it is).
            string sharpName;
            if (!FuzzyTermBranches.TryGetValue(myResults[0].sharpName, out sharpName)) sharpName = myResults[0].sharpName;
            switch (sharpName)
            {
                // Draws a straight segment from the first to the last recognition point.
                case "Line":
                    //只有一条线段  直线
                    {
                        System.Windows.Media.PathGeometry mPathGeometry2 = new System.Windows.Media.PathGeometry();
                        System.Windows.Media.PathFigure mPathFigure2 = new System.Windows.Media.PathFigure();
                        mPathFigure2.Segments.Clear();
                        mPathGeometry2.Figures.Add(mPathFigure2);
                        Vector2F p1 = tRecongPenStroke.Points[0];
                        Vector2F p2 = tRecongPenStroke.Points[tRecongPenStroke.Points.Count - 1];
                        mPathFigure2.StartPoint = new System.Windows.Point(p1.X, p1.Y);
                        System.Windows.Media.LineSegment l = new System.Windows.Media.LineSegment();
                        l.Point = new System.Windows.Point(p2.X, p2.Y);
                        mPathFigure2.Segments.Add(l);
                        _SmartPen = new SmartPen(mPathGeometry2);
                    }

                    break;
                case "Triangle":
                    {
                        // The figure's points come from featuresGenerator.LtPoints in the order
                        // given.
                        Vector2F[] vector2Fs = featuresGenerator.LtPoints;
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Triangle, ltPointVector);
                    }

                    break;
                case "Trapezia":
                    {
                        // Trapezia and Diamond both use LqPoints and differ only in the figure
                        // type.
                        Vector2F[] vector2Fs = featuresGenerator.LqPoints;
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Trapezia, ltPointVector);
                    }
                    break;
                case "Diamond":
                    {
                        Vector2F[] vector2Fs = featuresGenerator.LqPoints;
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Diamond, ltPointVector);
                    }
                    break;
                case "Square":
                    {
                        // Reached by the fuzzy term Rectangle; it uses ErPoints and draws
                        // CapacityFigureType.Rectangle.
                        Vector2F[] vector2Fs = featuresGenerator.ErPoints;
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Rectangle, ltPointVector);
                    }
                    break;
                case "Ellipse":
                    {
                        // Fits 50 points to ChPoints and drops the first, leaving 49 for
                        // GetEllipseFeature. That call returns a transform plus a and b; the shape
                        // gets the points (a, -b) and (a, b) and the transform through LoadMatrix.
                        Vector2F[] lVector2Fs = new Vector2F[50];
                        EllipseFitting.GetEnclosedArcEllipseFeature(featuresGenerator.ChPoints, 50, ref lVector2Fs);
                        Vector2F[] mlVector2Fs = new Vector2F[lVector2Fs.Length - 1];
                        for (int i = 0; i < lVector2Fs.Length - 1; i++)
                            mlVector2Fs[i] = lVector2Fs[i + 1];
                        double a = 0;
                        double b = 0;
                        System.Windows.Media.Matrix matr = new System.Windows.Media.Matrix();
                        EllipseFitting.GetEllipseFeature(mlVector2Fs, out matr, out a, out b);
                        Point c = new Point(a, -b);
                        Point d = new Point(a, b);
                        List<Point> arrayList = new List<Point>();
                        arrayList.Add(c);
                        arrayList.Add(d);
                        _SmartPen = new SmartPen(CapacityFigureType.Ellipse, arrayList);
                        _SmartPen.LoadMatrix(matr);
                    }
                    break;
                case "Circle":
                    {
                        // Reached by the fuzzy term Circles. Three corners of ErPoints are used:
                        // width is the distance from p1 to p2 and height the distance from p2 to
                        // p4.
                        Vector2F p1 = featuresGenerator.ErPoints[0];//1,3 对角 0,2  对角
                        Vector2F p2 = featuresGenerator.ErPoints[1];
                        Vector2F p4 = featuresGenerator.ErPoints[2];
                        double width = DistanceMethods.Distance(p1, p2);
                        double height = DistanceMethods.Distance(p2, p4);

                        Vector2F vL = p1 - p2;
                        float Lengths = vL.GetLength();
                        float x = vL.X / Lengths;
                        float y = vL.Y / Lengths;
                        float MLx = -(vL.Y / Lengths);
                        float MLy = vL.X / Lengths;
                        // The matrix maps a local frame with origin p2, whose x axis runs along
                        // the unit vector toward p1 and whose y axis is perpendicular to it.
                        // Example: p1 (10, 0), p2 (0, 0) and p4 at distance 6 give width 10,
                        // height 6, the identity rotation with offset (0, 0), centre (5, -3) and
                        // radius point (5, 5).
                        Matrix mat = new Matrix(x, y, MLx, MLy, p2.X, p2.Y);
                        Point pCenter = new Point(width / (double)2, -(height / (double)2));
                        Point pRadus = new Point(width / 2, width / 2);
                        List<Point> arrayList = new List<Point>();
                        arrayList.Add(pCenter);
                        arrayList.Add(pRadus);
                        _SmartPen = new SmartPen(CapacityFigureType.Circles, arrayList);
                        _SmartPen.LoadMatrix(mat);
                    }
                    break;
                case "Curve":
                    {
                        // Reached by the fuzzy term Arc. Fits 50 points to ChPoints and keeps the
                        // last 49. GetArcOnEllipseFeature then returns the start, end, centre,
                        // large-arc flag, sweep direction and a_ar, which go to the Arc figure.
                        double x_cen = 0, y_cen = 0, a_ar = 0;
                        Point startP = new Point(), endP = new Point();
                        bool _isLargeArc = false;
                        SweepDirection _SweepDirection = SweepDirection.Clockwise;

                        Vector2F[] nVector2Fs = new Vector2F[50];
                        EllipseFitting.GetEnclosedArcEllipseFeature(featuresGenerator.ChPoints, 50, ref nVector2Fs);
                        Vector2F[] lVector2Fs = new Vector2F[nVector2Fs.Length - 1];
                        for (int i = 0; i < nVector2Fs.Length - 1; i++)
                            lVector2Fs[i] = nVector2Fs[i + 1];


                        // The outline holds ChPoints plus two entries: index 0 is the first
                        // recognition point, indices 1 to n are ChPoints, and the last index is
                        // the final point of finishedCollection.
                        Vector2F[] wlVector2Fs = new Vector2F[featuresGenerator.ChPoints.Length + 2];
                        wlVector2Fs[0] = tRecongPenStroke.Points[0];
                        for (int i = 1; i < wlVector2Fs.Length - 1; i++)
                            wlVector2Fs[i] = featuresGenerator.ChPoints[i - 1];

                        Point EP = finishedCollection[finishedCollection.Count - 1].ToPoint();

                        wlVector2Fs[wlVector2Fs.Length - 1] = new Vector2F(EP.X, EP.Y);
                        EllipseFitting.GetArcOnEllipseFeature(wlVector2Fs, lVector2Fs, out x_cen, out y_cen, out startP, out endP, out _isLargeArc, out _SweepDirection, out a_ar);
                        List<Point> arr = new List<Point>();

                        arr.Add(startP);
                        arr.Add(endP);
                        arr.Add(new Point(x_cen, y_cen));
                        _SmartPen = new SmartPen(CapacityFigureType.Arc, arr
                            , _isLargeArc,
                            _SweepDirection, a_ar);
                    }
                    break;
                case "Wave":
                    {
                        // Reached by the fuzzy term Curve. The stroke goes through
                        // SegmentizeStroke with 5 and RemoveNearPoints with 25, and the remaining
                        // points define the figure; Spiral and Polyline use the same steps with
                        // their own figure types.
                        int[] dividePoints = null;
                        Vector2F[] tDivideResult = StrokeAnalyzer.SegmentizeStroke(tRecongPenStroke, 5, out dividePoints);
                        tDivideResult = StrokeAnalyzer.RemoveNearPoints(tDivideResult, 25);
                        List<Point> ltPointVector = GetArrPoint(tDivideResult);
                        _SmartPen = new SmartPen(CapacityFigureType.Curve, ltPointVector);
                    }
                    break;
                case "Spiral":
                    {
                        int[] dividePoints = null;
                        Vector2F[] tDivideResult = StrokeAnalyzer.SegmentizeStroke(tRecongPenStroke, 5, out dividePoints);
                        tDivideResult = StrokeAnalyzer.RemoveNearPoints(tDivideResult, 25);
                        List<Point> ltPointVector = GetArrPoint(tDivideResult);
                        _SmartPen = new SmartPen(CapacityFigureType.Spiral, ltPointVector);
                    }
                    break;
                case "Pentacle":
                    {
                        Vector2F[] starPoints = new Vector2F[5];
                        // AlFAgeConvexHull fills five points from the stroke's convex hull. They
                        // are reordered 0, 2, 4, 1, 3, so each step skips one point, which is the
                        // order in which a five-pointed star is traced.
                        Vector2F[] convexHullPoints = MathEx.ConvexHull(tRecongPenStroke.Points);
                        MathEx.AlFAgeConvexHull(convexHullPoints, ref starPoints);
                        Vector2F[] vector2Fs = new Vector2F[5];
                        vector2Fs[0] = starPoints[0];
                        vector2Fs[1] = starPoints[2];
                        vector2Fs[2] = starPoints[4];
                        vector2Fs[3] = starPoints[1];
                        vector2Fs[4] = starPoints[3];
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Pentacle, ltPointVector);
                    }
                    break;
                case "Polyline":
                    {
                        int[] dividePoints = null;
                        Vector2F[] tDivideResult = StrokeAnalyzer.SegmentizeStroke(tRecongPenStroke, 5, out dividePoints);
                        tDivideResult = StrokeAnalyzer.RemoveNearPoints(tDivideResult, 25);
                        List<Point> ltPointVector = GetArrPoint(tDivideResult);
                        _SmartPen = new SmartPen(CapacityFigureType.FoldLine, ltPointVector);
                    }
                    break;
                case "Angle":
                    {
                        // Finds which of LtPoints 1 and 2 lie within 2 units of the stroke's start
                        // and end; index 0 stands when neither matches. The ends become entries 0
                        // and 2, and the inner switch puts a remaining point in the middle as the
                        // vertex. Example: start near 0 and end near 2 give 0, 1, 2; start near 1
                        // and end near 2 give 1, 0, 2.
                        int ltIndex = 0;
                        int rtIndex = 0;
                        Point startPoint = finishedCollection[0].ToPoint();
                        Point endPoint = finishedCollection[finishedCollection.Count - 1].ToPoint();
                        for (int i = 1; i < 3; i++)
                        {
                            Vector2F startV = new Vector2F(startPoint.X, startPoint.Y);
                            if (DistanceMethods.Distance(startV, featuresGenerator.LtPoints[i]) < 2)
                                ltIndex = i;
                            Vector2F endV = new Vector2F(endPoint.X, endPoint.Y);
                            if (DistanceMethods.Distance(endV, featuresGenerator.LtPoints[i]) < 2)
                                rtIndex = i;
                        }
                        Vector2F[] vector2Fs = new Vector2F[3];
                        vector2Fs[0] = featuresGenerator.LtPoints[ltIndex];
                        vector2Fs[2] = featuresGenerator.LtPoints[rtIndex];
                        switch (ltIndex)
                        {
                            case 0:
                                {
                                    if (1 == rtIndex)
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[2];
                                    }
                                    else
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[1];
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    if (2 == rtIndex)
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[0];
                                    }
                                    else
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[2];
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    if (1 == rtIndex)
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[0];
                                    }
                                    else
                                    {
                                        vector2Fs[1] = featuresGenerator.LtPoints[1];
                                    }
                                    break;
                                }
                        }
                        List<Point> ltPointVector = GetArrPoint(vector2Fs);
                        _SmartPen = new SmartPen(CapacityFigureType.Angle, ltPointVector);
                    }
                    break;
                case "Arrow":
                    {
                        // Reached by the fuzzy term LineArrow: a line arrow from the first
                        // recognition point to featuresGenerator.ArrowStartPoint.
                        Vector2F[] arrayList = new Vector2F[2];
                        arrayList[0] = tRecongPenStroke.Points[0];
                        arrayList[1] = featuresGenerator.ArrowStartPoint;
                        List<Point> ltPointVector = GetArrPoint(arrayList);
                        _SmartPen = new SmartPen(CapacityFigureType.LineArrow, ltPointVector);
                    }
                    break;
                case "Arrow2":
                    {
                        // Reached by the fuzzy term ArcArrow. Do() is called before Curvatures is
                        // read, and the points from the start up to the largest change in
                        // curvature become stricks.
                        tRecongPenStroke.Do();
                        var curvatures = tRecongPenStroke.Curvatures;
                        double tMax_Delta_curvatures = 0;
                        int tIndex = 0;
                        // Scans neighbouring curvature pairs; because the test is strictly
                        // greater, the first of equal largest changes wins.
                        for (int i = 0; i < curvatures.Count - 1; i++)
                        {
                            if (Math.Abs(curvatures[i] - curvatures[i + 1]) > tMax_Delta_curvatures)
                            {
                                tMax_Delta_curvatures = Math.Abs(curvatures[i] - curvatures[i + 1]);
                                tIndex = i;
                            }

                        }
                        var stricks = tRecongPenStroke.GetStrokePoints(0, tIndex + 1);
                        var arrowends = MathEx.ConvexHull(stricks);

                        double x_cen = 0, y_cen = 0, a_ar = 0;
                        Point startP = new Point(), endP = new Point();
                        bool _isLargeArc = false;
                        SweepDirection _SweepDirection = SweepDirection.Clockwise;


                        Vector2F[] nVector2Fs = new Vector2F[50];
                        // When the hull of stricks has fewer than 6 points and the stroke has more
                        // than 6, the ellipse is fitted to every stroke point; otherwise it is
                        // fitted to the hull.
                        if (arrowends.Length < 6 && tRecongPenStroke.Points.Count > 6)
                        {
                            EllipseFitting.GetEnclosedArcEllipseFeature(tRecongPenStroke.Points.ToArray(), 50, ref nVector2Fs);

                        }
                        else
                            EllipseFitting.GetEnclosedArcEllipseFeature(arrowends, 50, ref nVector2Fs);

                        Vector2F[] lVector2Fs = new Vector2F[nVector2Fs.Length - 1];
                        for (int i = 0; i < nVector2Fs.Length - 1; i++)
                            lVector2Fs[i] = nVector2Fs[i + 1];

                        // The outline is the first point of stricks, then the hull points, then
                        // the last point of stricks. This overload also returns two closest
                        // points, which follow start, end and centre to make five entries.
                        Vector2F[] wlVector2Fs = new Vector2F[arrowends.Length + 2];
                        wlVector2Fs[0] = stricks[0];
                        for (int i = 1; i < arrowends.Length + 1; i++)
                            wlVector2Fs[i] = arrowends[i - 1];
                        wlVector2Fs[wlVector2Fs.Length - 1] = stricks[stricks.Length - 1];


                        Vector2F[] outlineVector = new Vector2F[wlVector2Fs.Length];

                        Point GetClosestPoint;
                        Point GetClosestPoint1;
                        EllipseFitting.GetArcOnEllipseFeature(wlVector2Fs, lVector2Fs, out x_cen, out y_cen, out startP, out endP, out _isLargeArc, out _SweepDirection, out a_ar, out outlineVector, out GetClosestPoint, out GetClosestPoint1);
                        List<Point> arr = new List<Point>();

                        arr.Add(startP);
                        arr.Add(endP);
                        arr.Add(new Point(x_cen, y_cen));
                        arr.Add(GetClosestPoint);
                        arr.Add(GetClosestPoint1);
                        _SmartPen = new SmartPen(CapacityFigureType.ArcArrow, arr
                             , _isLargeArc,
                            _SweepDirection, a_ar);
                    }
                    break;
                default:
                    // Names without a branch return here and nothing is drawn, yet
                    // BeRecognitionShape still returns false and the live ink is removed.
                    return;

            }

            // Shared tail: the path takes the pen's width and colour, its bound comes from the
            // geometry, and it is added to the current page's cache layer.
            _SmartPen.CurPath.path.StrokeThickness = _SmartPen.CurPath.strokeWidth = this._defaultAttribuate.Width;
            _SmartPen.CurPath.path.Stroke = _SmartPen.CurPath.strokeColor = new System.Windows.Media.SolidColorBrush(this._defaultAttribuate.Color); ;
            _SmartPen.CurPath.bound = _SmartPen.CurPath.path.Data.Bounds;
            _SmartPen.CurPath.Width = _SmartPen.CurPath.bound.Width;
            _SmartPen.CurPath.Height = _SmartPen.CurPath.bound.Height;
            PageToolCommand.GetInstance().curPageNode.cacheLayer.Children.Add(_SmartPen.CurPath);
            // The path is shifted by minus the bound's top-left inside its container, while the
            // container sits at that top-left on the InkCanvas; the shape appears where it was
            // drawn and its container spans only the bound.
            _SmartPen.CurPath.path.SetValue(Canvas.LeftProperty, -_SmartPen.CurPath.bound.Left);
            _SmartPen.CurPath.path.SetValue(Canvas.TopProperty, -_SmartPen.CurPath.bound.Top);
            _SmartPen.CurPath.SetValue(InkCanvas.LeftProperty, _SmartPen.CurPath.bound.Left);
            _SmartPen.CurPath.SetValue(InkCanvas.TopProperty, _SmartPen.CurPath.bound.Top);
            // Records the addition of the new path through the teaching tool's recorder.
            TeachingToolCommand.GetInstance().RecorderCollection(new List<FrameworkElement>() { _SmartPen.CurPath }, EnumElementActionType.Add);

        }
        /// <summary>
        /// 获取Vector2F数组的Point集合
        /// </summary>
        /// <param name="tVector2F"></param>
        /// <returns></returns>
        private List<Point> GetArrPoint(Vector2F[] tVector2F)
        {
            // Copies each Vector2F into a Point in order; an empty array gives an empty list.
            List<Point> arr = new List<Point>();
            for (int i = 0; i < tVector2F.Length; i++)
            {
                Point pt = new Point(tVector2F[i].X, tVector2F[i].Y);
                arr.Add(pt);
            }
            return arr;
        }
        #endregion
    }
}
