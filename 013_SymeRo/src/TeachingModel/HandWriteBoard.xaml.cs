/*
 * Collects mouse strokes drawn in an always-on-top window, waits for a pause, then feeds them to a
 * handwriting recognizer and shows the candidate labels on buttons. The inkCanvas mouse handlers
 * append positions to _listPoint and record in _strokeStartList where each stroke begins; a press
 * or drag stops the timer and a release restarts it. Once a tick comes at least half a second
 * after the last release, DispatcherTimer_Tick runs RecontionText, which rebuilds the strokes,
 * attaches language resources and fills the button panels, and then clears the points and the
 * drawn ink.
 */
using com.gardetix.engine;
using com.gardetix.text;
using DrawView_CommonLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// HandWriteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class HandWriteBoard : Window
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Point> _pointList;

        /// <summary>
        /// Holds, for each stroke, the index in _listPoint of its first point; RecontionText cuts
        /// the point list at these indexes, so entries must stay ascending and be cleared together
        /// with the points.
        /// </summary>
        private List<int> _strokeStartList = new List<int>();

        private DispatcherTimer _curDispatcherTimer;

        /// <summary>
        /// Time of the last mouse release in DateTime ticks, each 100 nanoseconds, not a DateTime
        /// value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _mouseUpTicks;

        private List<Point> _listPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pointList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _pointList = value;
            }
        }

        private long _mouseUpTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _mouseUpTicks;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _mouseUpTicks = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandWriteBoard()
        {
            InitializeComponent();
            _listPoint = new List<Point>();
            base.Topmost = true;
            _curDispatcherTimer = new DispatcherTimer();
            // The timer fires every 500 ms but acts only once half a second has passed since the
            // last release, so recognition starts roughly 0.5 to 1 s after the pen lifts.
            _curDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _curDispatcherTimer.Tick += DispatcherTimer_Tick;
            inkCanvas.MouseLeftButtonDown += InkCanvas_MouseLeftButtonDown;
            inkCanvas.MouseMove += InkCanvas_MouseMove;
            inkCanvas.MouseLeftButtonUp += InkCanvas_MouseLeftButtonUp;
            titleStackPanel.MouseMove += TitleStackPanel_MouseMove;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InkCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The release position closes the current stroke; starting the timer here begins the
            // pause after which the strokes are recognized, unless another press or drag stops it
            // first.
            _listPoint.Add(e.GetPosition(inkCanvas));
            _mouseUpTime = DateTime.Now.Ticks;
            _curDispatcherTimer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InkCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held add no points; a drag stops the timer so
            // recognition never runs in the middle of a stroke.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _curDispatcherTimer.Stop();
                _listPoint.Add(e.GetPosition(inkCanvas));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InkCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _curDispatcherTimer.Stop();
            // The current point count is the index this stroke's first point is about to take; for
            // example, after a 12-point first stroke the second stroke records 12.
            _strokeStartList.Add(_listPoint.Count);
            _listPoint.Add(e.GetPosition(inkCanvas));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TitleStackPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // WPF's DragMove throws when the left button is not down, so this check is needed
            // before letting the title panel move the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Grid_Click(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // 5,000,000 ticks is 0.5 s; a tick that arrives sooner after the release returns and
            // leaves the timer running for the next one.
            if (DateTime.Now.Ticks - _mouseUpTime < 5000000)
            {
                return;
            }
            // Points, stroke starts and ink are cleared even when RecontionText returns without
            // recognizing, so the next writing starts from an empty board.
            RecontionText(_listPoint);
            _listPoint.Clear();
            _strokeStartList.Clear();
            _curDispatcherTimer.Stop();
            inkCanvas.Strokes.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HiddenButton()
        {
            // Every child of both panels must be a Button, because each foreach casts its items;
            // hiding all of them first keeps labels from an earlier result from staying visible.
            foreach (Button item in stackPanelOne.Children)
            {
                item.Visibility = Visibility.Collapsed;
            }
            foreach (Button item2 in stackPanelTwo.Children)
            {
                item2.Visibility = Visibility.Collapsed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowButton(int num, string word)
        {
            // Slots 0 to 8 map to stackPanelOne and later ones to stackPanelTwo with 9 subtracted,
            // so num 11 shows on stackPanelTwo's third button; the index must exist in that
            // panel's children.
            if (num < 9)
            {
                ((Button)stackPanelOne.Children[num]).Visibility = Visibility.Visible;
                ((Button)stackPanelOne.Children[num]).Content = word;
            }
            else
            {
                ((Button)stackPanelTwo.Children[num - 9]).Visibility = Visibility.Visible;
                ((Button)stackPanelTwo.Children[num - 9]).Content = word;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecontionText(List<Point> listPoint)
        {
            if (!CommonMethod.IsCanEngine())
            {
                return;
            }

            // The engine, recognizer and input are created anew for each recognition and released
            // again at the end of this method.
            Engine engine = Engine.Create(Certificate.Bytes);
            StructuredInputRecognizer recognizer = StructuredInputRecognizer.Create(engine);
            LoadLangeRes(engine, recognizer, CommonMethod.GetConfigValue("BoardLanguage"));
            FloatStructuredInput input = FloatStructuredInput.Create(engine);
            recognizer.Source = input;
            // The points are split at each recorded press, so pen lifts between strokes are kept.
            int start = 0;
            // The loop runs one step past the last stroke start so the final stroke ends at the
            // list's end; for starts 0, 5 and 12 over 20 points, the first range is empty and
            // skipped, then points 0–4, 5–11 and 12–19 become three strokes.
            for (int s = 0; s <= _strokeStartList.Count; s++)
            {
                // Math.Min keeps a stroke start from pointing past the end of listPoint; the
                // points come from the parameter while the starts come from the field, so both
                // must describe the same strokes.
                int end = (s < _strokeStartList.Count) ? Math.Min(_strokeStartList[s], listPoint.Count) : listPoint.Count;
                if (end <= start)
                {
                    continue;
                }
                float[] xs = new float[end - start];
                float[] ys = new float[end - start];
                for (int i = start; i < end; i++)
                {
                    xs[i - start] = (float)listPoint[i].X;
                    ys[i - start] = (float)listPoint[i].Y;
                }
                input.AddStroke(xs, ys);
                start = end;
            }
            recognizer.Run();
            RecognitionResult result = recognizer.GetResult();
            CandidateIterator candidates = result.Candidates;
            int num = 0;
            HiddenButton();
            while (!candidates.AtEnd)
            {
                ShowButton(num, candidates.GetLabel());
                candidates.Next();
                num++;
            }
            Console.WriteLine();
            candidates.Dispose();
            result.Dispose();
            input.Clear(freeFunctions: false);
            input.Dispose();
            recognizer.Dispose();
            engine.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadLangeRes(Engine engine, StructuredInputRecognizer recognizer, string flag)
        {
            Resource mainResource = null;
            Resource sfResource = null;
            // A null or unrecognized flag falls to the default branch, which loads the same two
            // files as EN1.
            switch (flag)
            {
                case "EN2":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/EN2.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/EN2-sf.res") as Resource);
                    break;
                case "CH":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-zh_CN.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-zh_CN-sf.res") as Resource);
                    break;
                case "AR":
                    // Unlike the other cases, these paths are joined to the base directory without
                    // the math folder or a file extension.
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "handWriting") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "handWritingText") as Resource);
                    break;
                case "EN1":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-en_US.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-en_US-sf.res") as Resource);
                    break;
                case "FR":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-fr_FR.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-fr_FR-sf.res") as Resource);
                    break;
                case "EN":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/EN.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/EN-sf.res") as Resource);
                    break;
                case "ES":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-es_ES.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-es_ES-sf.res") as Resource);
                    break;
                case "JP":
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-ja_JP.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-ja_JP-sf.res") as Resource);
                    break;
                default:
                    mainResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-en_US.res") as Resource);
                    sfResource = (EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + "/math/math-en_US-sf.res") as Resource);
                    break;
            }
            // Each resource handle is disposed right after it is attached, and the main resource
            // is attached before the sf one.
            recognizer.Attach(mainResource);
            mainResource.Dispose();
            recognizer.Attach(sfResource);
            sfResource.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BlankSpace_Click(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewLine_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Has no body, so clicking it clears neither the points nor the canvas; only
        /// DispatcherTimer_Tick does that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
