/*
 * Collects pen strokes drawn on inkCanvas and turns them into text with the com.gardetix
 * recognition engine. The mouse down, move and up handlers append canvas positions to one point
 * list, and each pen-down stores in _strokeStarts the index where its stroke begins. Mouse up
 * starts a 500 ms timer that a new pen-down or drag stops again, so recognition waits for a pause
 * in writing. The tick then splits the points into strokes, runs a freshly created engine and
 * recognizer over them, passes the candidate labels to ImportText, and clears the points, stroke
 * starts and ink. The clear button only calls ClearText.
 */
using DrawView_CommonLib;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using com.gardetix.engine;
using com.gardetix.text;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Threading;


namespace SymeRo.TeachingModel
{
    /// <summary>
    /// UCWriteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class UCWriteBoard : UserControl
    {
        public UCWriteBoard()
        {
            InitializeComponent();
            // _listPoint must exist before any mouse handler runs, since every handler appends to
            // it; _strokeStarts is created by its field initializer.
            _listPoint = new List<Point>();

            _curDispatcherTimer = new DispatcherTimer();
            // Each tick fires 500 ms after the timer starts; the tick handler also checks elapsed
            // time itself, since the timer keeps running until recognition happens.
            _curDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _curDispatcherTimer.Tick += DispatcherTimer_Tick;

            // These handlers keep their own point list beside the strokes inkCanvas collects;
            // inkCanvas.Strokes is cleared only after recognition.
            inkCanvas.MouseLeftButtonDown += InkCanvas_MouseLeftButtonDown;
            inkCanvas.MouseMove += InkCanvas_MouseMove;
            inkCanvas.MouseLeftButtonUp += InkCanvas_MouseLeftButtonUp;
            titleStackPanel.MouseMove += TitleStackPanel_MouseMove;
            
        }
 
        /// <summary>
        /// 识别计时器
        /// </summary>
        private DispatcherTimer _curDispatcherTimer;

        /// <summary>
        /// 每一笔在Point列表中的起始位置
        /// </summary>
        private List<int> _strokeStarts = new List<int>();

        #region Props
        /// <summary>
        /// 记录Point列表
        /// </summary>
        private List<Point> _listPoint
        {
            get;
            set;
        }

        /// <summary>
        /// 记录上次鼠标抬起的时间
        /// </summary>
        private long _mouseUpTime
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// 鼠标左键抬起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InkCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The release position closes the current stroke; the time stamp lets the tick measure
            // the pause from this moment.
            _listPoint.Add(e.GetPosition(inkCanvas));
            // DateTime ticks are 100-nanosecond units, which is the scale the tick handler
            // compares against.
            _mouseUpTime = System.DateTime.Now.Ticks;
            _curDispatcherTimer.Start();
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InkCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Stopping the timer while the button is held keeps recognition from starting in
                // the middle of a stroke; moves without the button pressed add no points.
                _curDispatcherTimer.Stop();
                _listPoint.Add(e.GetPosition(inkCanvas));
            }
        }

        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InkCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _curDispatcherTimer.Stop();
            // The new stroke starts at the current point count: after a first stroke of 12 points,
            // the second pen-down records 12.
            _strokeStarts.Add(_listPoint.Count);
            _listPoint.Add(e.GetPosition(inkCanvas));
        }

        /// <summary>
        /// 控制面板鼠标左键移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TitleStackPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
            }
        }

        /// <summary>
        /// 计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // 5 * 1000 * 1000 ticks is 5,000,000 × 100 ns = 0.5 s; an early tick returns without
            // stopping the timer, so the next tick checks again.
            if (DateTime.Now.Ticks - _mouseUpTime < 5 * 1000 * 1000) return;

            // All strokes since the last recognition are sent together, so several strokes
            // written before the pause are recognized together.
            RecontionText(this._listPoint);
            // Clearing happens after RecontionText has read both lists; it runs even when
            // recognition returned early, so the drawn ink is dropped without a result.
            _listPoint.Clear();
            _strokeStarts.Clear();
            _curDispatcherTimer.Stop();
            inkCanvas.Strokes.Clear();
        }

        #region 中间部分

        /// <summary>
        /// 传递识别结果
        /// </summary>
        private void ShowButton(List<string> word)
        {
            // With no ImportText subscriber the candidates are discarded.
            if (ImportText != null)
            {
                this.ImportText(word);
            }
        }

        /// <summary>
        /// 手写文字识别
        /// </summary>
        private void RecontionText(List<Point> listPoint)
        {

            // When the engine is unavailable nothing is recognized or passed on, but the caller
            // still clears the points and ink.
            if (!CommonMethod.IsCanEngine())
            {
                return;
            }

            // Each recognition builds its own engine, recognizer and input and disposes them at
            // the end, so no engine state carries over between pauses.
            com.gardetix.engine.Engine engine = com.gardetix.engine.Engine.Create(Certificate.Bytes);
            com.gardetix.text.StructuredInputRecognizer recognizer = com.gardetix.text.StructuredInputRecognizer.Create(engine);
            // The configured language flag picks which character and word resources are attached
            // before any stroke is added.
            LoadLangeRes(engine, recognizer, CommonMethod.GetConfigValue(StringResources.FlagLanguage));
            com.gardetix.engine.FloatStructuredInput input = com.gardetix.engine.FloatStructuredInput.Create(engine);
            recognizer.Source = input;

            // Each pen-down starts a new stroke. Within a stroke the x and y arrays are parallel
            // and the same length, in the order the points were captured.
            int start = 0;
            // The loop runs one more time than there are stroke starts: with starts [0, 12] and 20
            // points, s = 0 gives end 0 and is skipped, s = 1 sends points 0–11, and s = 2 sends
            // points 12–19.
            for (int s = 0; s <= _strokeStarts.Count; s++)
            {
                // The last pass uses the list end; Math.Min keeps a start index beyond the list
                // from reading past it.
                int end = s < _strokeStarts.Count ? Math.Min(_strokeStarts[s], listPoint.Count) : listPoint.Count;
                // Empty ranges, such as the one before a first stroke starting at 0, add no
                // stroke.
                if (end > start)
                {
                    float[] x = new float[end - start];
                    float[] y = new float[end - start];
                    for (int i = start; i < end; i++)
                    {
                        x[i - start] = (float)listPoint[i].X;
                        y[i - start] = (float)listPoint[i].Y;
                    }
                    input.AddStroke(x, y);
                }
                // Math.Max keeps start from moving backward if a recorded start is smaller than
                // the previous one.
                start = Math.Max(start, end);
            }
            // Candidate list sizes and options are set after the strokes are added and before Run.
            ConfigureCandidateListProduction(recognizer);
            recognizer.Run();
            com.gardetix.text.RecognitionResult result = recognizer.GetResult();
            com.gardetix.text.CandidateIterator candidates = result.Candidates;
            List<string> strResult = new List<string>();
            // Labels are collected in the order the candidate iterator returns them, until AtEnd.
            while (!candidates.AtEnd)
            {
                strResult.Add(candidates.GetLabel());
                candidates.Next();
            }
            // The labels are copied into strResult before the engine objects are disposed below.
            this.ShowButton(strResult);

            Console.WriteLine();
            // Clean up resources before exiting
            candidates.Dispose();
            // Objects are released roughly in the reverse order of their creation, with the engine
            // last.
            result.Dispose();
            input.Clear(false);
            input.Dispose();
            recognizer.Dispose();
            engine.Dispose();
        }

        /// <summary>
        /// 设置一些相关参数
        /// </summary>
        /// <param name="recognizer">识别器</param>
        private static void ConfigureCandidateListProduction(com.gardetix.text.Recognizer recognizer)
        {
            // Debug.Assert only checks in debug builds; release builds go on to the property
            // setters.
            Debug.Assert(recognizer != null, "No recognizer defined");

            // Set candidate list size
            recognizer.CharacterCandidateListSize = 5;
            recognizer.WordCandidateListSize = 5;
            recognizer.TextCandidateListSize = 5;

            // Set several parameters
            recognizer.DiscardCaseVariations = true;	// Remove superfluous case variations that multiply number of candidates
            recognizer.EnableAlienCharacters = true;	// Allow recognition of alien characters
        }

        /// <summary>
        /// 设置并载入sdk引擎识别语种
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="recognizer"></param>
        private void LoadLangeRes(com.gardetix.engine.Engine engine, com.gardetix.text.StructuredInputRecognizer recognizer, String flag)
        {
            // Every switch branch assigns both resources, and the default branch, which also
            // catches a null flag, falls back to the Simplified Chinese files.
            com.gardetix.text.Resource resChars = null;
            com.gardetix.text.Resource resWords = null;
            switch (flag)
            {
                case StringResources.FlagLatin:	//英语
                    // Each path is the application base directory plus a resource file name; the
                    // as cast gives null if the loaded object is not a Resource.
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResLatinChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResLatinWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagFrench://法语
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResFrenchChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResFrenchWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagGerman://德语
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResGermanChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResGermanWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagItalian://意大利语
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResItalianChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResItalianWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagSimplifiedChinese: //简体中文
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSimplifiedChineseChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSimplifiedChineseWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagSpanish://西班牙语
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSpanishChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSpanishWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagTraditionalChinese://繁体中文
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResTraditionalChineseChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResTraditionalChineseWords) as com.gardetix.text.Resource;
                    break;
                case StringResources.FlagJapanese://日语
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResJapaneseChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResJapaneseWords) as com.gardetix.text.Resource;
                    break;
                default://默认语种：简体中文
                    resChars = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSimplifiedChineseChars) as com.gardetix.text.Resource;
                    resWords = com.gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + StringResources.ResSimplifiedChineseWords) as com.gardetix.text.Resource;
                    break;
            }

            // Attach recognition resources
            recognizer.Attach(resChars);
            // The character resource is attached before the word resource, and each local
            // reference is disposed right after its Attach call.
            resChars.Dispose();
            recognizer.Attach(resWords);
            resWords.Dispose();
        }

        /// <summary>
        /// 清除画布
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing here only calls the ClearText delegate; it does not empty the point lists
            // or inkCanvas itself.
            if (this.ClearText != null)
            {
                this.ClearText();
            }
        }

        //清除画布
        public Action ClearText;

        /// <summary>
        /// 文字识别委托引发的事件
        /// </summary>
        public Action<List<string>> ImportText;

        #endregion
    }
}
