/*
 * Turns mouse writing on inkCanvas into recognized text candidates. A press starts a new stroke in
 * listList, moves with the left button held add points to it, and a release adds the last point
 * and starts a 500 ms timer. When a tick finds at least 500 ms since the last release,
 * RecontionText sends all collected strokes to the handwriting engine, using the resources chosen
 * by the "Language" config value, and shows each candidate label as a radio button in WrapName.
 * The first candidate, and any clicked one, goes out through ImportText unless it equals the last
 * text sent. The clear button wipes ink, strokes, buttons and that memory, then calls ClearText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Ink;
using System.Windows.Input;
using System.IO;
using DrawView_CommonLib;
using DrawView_UIResource;
using WPF_PopupEx;
using UIElement = System.Windows.UIElement;
using com.gardetix.text;
using com.gardetix.engine;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// NewWriteBoard.xaml 的交互逻辑
    /// </summary>
    public partial class NewWriteBoard : UserControl
    {
        /// <summary>
        /// Receives the chosen candidate text; ShowButton calls it only when it is set and the text
        /// differs from OnlyString.
        /// </summary>
        public Action<string> ImportText;    //筛选出的识别文字委托
        /// <summary>
        /// Called when set, after BtnClear_Click has reset ink, strokes, candidate buttons and
        /// OnlyString.
        /// </summary>
        public Action ClearText; //清除文字委托
        List<Point> listPoint
        {
            get;set;
        }
        /// <summary>
        /// Strokes of the current writing session; each inner list is one stroke, begun on
        /// left-button down and extended on move and release. It is cleared after each recognition
        /// run and by the clear button.
        /// </summary>
        List<List<Point>> listList;
        /// <summary>
        /// Detects the end of writing: started on each release, stopped on press, on a drag, and
        /// after a recognition run.
        /// </summary>
        private DispatcherTimer _curDispatcherTimer = null;
        /// <summary>
        /// DateTime ticks (100 ns units) of the most recent left-button release, compared against
        /// the current time in DispatcherTimer_Tick.
        /// </summary>
        private long _mouseUpTime
        {
            get;
            set;
        }
        /// <summary>
        /// Last text sent through ImportText, used to skip sending the same candidate twice in a
        /// row.
        /// </summary>
        private string OnlyString;
        public NewWriteBoard()
        {
            InitializeComponent();
            listList = new List<List<Point>>();
            listPoint = new List<Point>();
            _curDispatcherTimer = new DispatcherTimer();
            // While running, the timer ticks every 500 ms until stopped; each tick re-checks the
            // time since the last release.
            _curDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);//设置500毫秒
            _curDispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);//定时器中要一直扫描的事件
            // Press and release use tunneling preview events, which run before the canvas's own
            // handling of those events; movement uses the ordinary MouseMove event.
            inkCanvas.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(InkCanvas_MouseLeftButtonDown);
            inkCanvas.MouseMove += new MouseEventHandler(InkCanvas_MouseMove);
            inkCanvas.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(InkCanvas_MouseLeftButtonUp);
        }
       
        /// <summary>
        /// 切换手写内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it bubbling further, so ancestors' mouse-down
            // handling, such as UserControl_MouseDown closing the popup, does not undo the toggle.
            PopReference.IsOpen = !PopReference.IsOpen;
            e.Handled = true;
        }
        /// <summary>
        /// 搜索文本切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioBaidu_Checked(object sender, RoutedEventArgs e)
		{
			// Starts from the "SearchBaidu" resource; Tag "1" or "2" picks another resource, and
			// any other tag keeps the default. The shown text is the chosen resource followed by
			// the "Search" resource.
			string text = System.Windows.Application.Current.FindResource("SearchBaidu").ToString();
			RadioButton radioButton = sender as RadioButton;
			// Throws if the sender is not a RadioButton or has no Tag.
			switch (radioButton.Tag.ToString())
			{
			case "1":
				text = System.Windows.Application.Current.FindResource("SearchBiying").ToString();
				break;
			case "2":
				text = System.Windows.Application.Current.FindResource("SearchSouhu").ToString();
				break;
			}
			SearchText.Text = $"{text}{System.Windows.Application.Current.FindResource("Search")}";
		}

        /// <summary>
        /// 清除内容账本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All steps share one try; an exception in any of them silently skips the rest,
                // including the ClearText call.
                inkCanvas.Strokes.Clear();
                listList.Clear();
                WrapName.Children.Clear();
                // Resetting OnlyString lets ShowButton send the same word again after a clear.
                OnlyString = null;
                //清除数据
                if (ClearText!=null)
                {
                    ClearText();
                }
            }
            catch (Exception)
            {
            }
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse-down anywhere on the control closes the reference popup.
            PopReference.IsOpen = false;
        }
        #region 事件函数

        /// <summary>
        /// 鼠标左键弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Last() throws when no stroke was started, for example when the press did not
                // reach this canvas. The catch then drops the release, and the timer is not
                // started.
                listList.Last().Add(e.GetPosition(inkCanvas));
                // Read by DispatcherTimer_Tick to measure the pause since this release.
                _mouseUpTime = DateTime.Now.Ticks; //获得当前滴答数
                _curDispatcherTimer.Start();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Only drags with the left button held add points. Stopping the timer here keeps
                // recognition waiting while the user keeps writing.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    _curDispatcherTimer.Stop();
                    listList.Last().Add(e.GetPosition(inkCanvas));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 鼠标左键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Each press opens a fresh list, so strokes never share points; the press position
                // is the stroke's first point.
                List<Point> listPoints = new List<Point>();
                listPoints.Clear();
                _curDispatcherTimer.Stop();
                listPoints.Add(e.GetPosition(inkCanvas));
                listList.Add(listPoints);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 定时器Tick事件，识别手写轨迹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            //上升沿和下降沿之间大于500毫秒才表示书写完成
            if (DateTime.Now.Ticks - _mouseUpTime < 5000000) return;
            // 5,000,000 ticks is 500 ms. A tick 300 ms after a release sees 3,000,000 and returns,
            // leaving the timer running for the next tick.
            RecontionText(listList);
            // Clearing starts a new session, so the next press begins a new set of strokes to
            // recognize.
            listList.Clear();
            _curDispatcherTimer.Stop();
        }
        #endregion
        /// <summary>
        /// 展示筛选出的自队
        /// </summary>
        /// <param name="word"></param>
        private void ShowButton(string  word)
        {
            if (ImportText!=null)
            {
                // A repeat of the last sent word does nothing. OnlyString only changes when
                // ImportText is set.
                if (OnlyString == word) return;
                ImportText(word);
                OnlyString = word;
            }
        }
        /// <summary>
        /// 手写识别进行文字转换
        /// </summary>
        /// <param name="listPoint"></param>
        public  void RecontionText(List<List<Point>> listPoint)
        {
            #region 手写识别

            // When the engine is unavailable nothing is recognized and the previous candidate
            // buttons stay. The tick handler still clears the strokes.
            if (!CommonMethod.IsCanEngine()) return;
            // Old candidates are removed before the new ones are added.
            WrapName.Children.Clear();
            //加载初始化引擎
            Engine engine = Engine.Create(Certificate.Bytes);
            StructuredInputRecognizer recognizer = StructuredInputRecognizer.Create(engine);
            //加载资源文件
            LoadLangeRes(engine, recognizer, CommonMethod.GetConfigValue("Language"));
            //设置识别手写的墨水轨迹类别以及文字字符串类型
            FloatStructuredInput  input = FloatStructuredInput.Create(engine);
            // The input is attached as the recognizer's source before any strokes are added to it.
            recognizer.Source = input;
            #region 向文档中添加墨水
            
            try//防止添加轨迹时手写板量控制器报错
            {
                // Each inner list becomes one stroke, with its points split into parallel float
                // arrays: points (10,20),(12,25) give x={10,12} and y={20,25}. An exception ends
                // the loop at that stroke, and recognition still runs on the strokes added before
                // it.
                for (int i = 0; i < listPoint.Count; i++)
                {
                    #region 一条写字笔划坐标点
                    //声明点位置
                    float[] x = new float[listPoint[i].Count];
                    float[] y = new float[listPoint[i].Count];
                    List<Point> points = listPoint[i];
                    for (int j = 0; j < points.Count; j++)
                    {
                        x[j] = (float)points[j].X;
                        y[j] = (float)points[j].Y;
                    }
                    #endregion
                    #region 向句柄中添加轨迹
                    input.AddStroke(x, y);
                    #endregion
                }
            }
            catch(Exception)
            {
            }
            #endregion
            #region 配置手写识别响应参数
            //配置优化

            ConfigureCandidateListProduction(recognizer);
            #endregion
            #region 处理的识别结果
            // Recognition runs only after the candidate list settings have been applied.
            recognizer.Run();//处理结果
            //获取识别文本
            RecognitionResult r = recognizer.GetResult();
            //得到候选集合
            CandidateIterator resultIterator = r.Candidates;
            // The count only marks the first candidate.
            int count = 0;
            while (!resultIterator.AtEnd)
            {
                count++;
                ImageRadioButton radioButton = new ImageRadioButton();
                radioButton.Margin = new Thickness(20, 5, 0, 0);
                radioButton.Width = 70;
                radioButton.Height = 32;
                // The button look comes from the "HandControlTemplate" resource; FindResource
                // throws if it is missing.
                radioButton.Template = (ControlTemplate)(FindResource("HandControlTemplate"));
                radioButton.ToolTip = resultIterator.GetLabel();
                radioButton.Content = resultIterator.GetLabel();
                radioButton.Click += Btn_Click;
                // Only the first candidate is pre-selected and sent right away; the others are
                // sent when clicked through Btn_Click.
                if (count == 1)
                {
                    radioButton.IsChecked = true;
                    ShowButton(radioButton.Content.ToString());

                }
                WrapName.Children.Add(radioButton);
                //获取列表的下一个元素
                resultIterator.Next();
            }
            #endregion
            Console.WriteLine();
            //释放识别结果
            resultIterator.Dispose();
            // Objects are disposed before the engine that created them: iterator, result, input,
            // recognizer, then engine. An exception earlier in the method skips all of this.
            r.Dispose();
            //清除墨水
            input.Clear(false);
            //释放资源
            input.Dispose();
            recognizer.Dispose();
            engine.Dispose();
            #endregion
        }
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            ImageRadioButton radioButton = sender as ImageRadioButton;
            // Sends the clicked label; clicking the label that was last sent does nothing.
            ShowButton(radioButton.Content.ToString());
        }
        /// <summary>
        /// 配置识别手写的候选集
        /// </summary>
        /// <param name="recognizer"></param>
        private static void ConfigureCandidateListProduction(Recognizer recognizer)
        {
            // The assertion only runs in debug builds.
            System.Diagnostics.Debug.Assert(recognizer != null, "未加载识别器");
            //设置识别器的相关参数
            recognizer.CharacterCandidateListSize = 5;
            recognizer.WordCandidateListSize = 5;
            recognizer.TextCandidateListSize = 5;
            recognizer.DiscardCaseVariations = true;
            recognizer.EnableAlienCharacters = true;
        }
       
        /// <summary>
        /// 加载识别内存
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="recognizer"></param>
        /// <param name="flag"></param>
        private void LoadLangeRes( Engine engine, StructuredInputRecognizer recognizer, string flag)
        {
            // The flag picks a pair of resources, one for writing and one for linguistics. Any
            // value not listed, including null, falls to the simplified Chinese paths.
            Resource grammarResource = null;
            Resource linguisticResource =null;
            switch (flag)
            {
                case "Cut":
                    // Both paths are joined to the application base directory.
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.CutWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.CutLinguisticPath) as Resource;
                    break;
                case "cs_CZ":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.CzechWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.CzechLinguisticPath) as Resource;
                    break;
                case "de_DE"://德语文本处理
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.GermanWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.GermanLinguisticPath) as Resource;
                    break;
                case "en_GB":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.BritishEnglishWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.BritishEnglishLinguisticPath) as Resource;
                    break;
                case "en_US":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.AmericanEnglishWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.AmericanEnglishLinguisticPath) as Resource;
                    break;
                case "es_ES":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.SpanishWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.SpanishLinguisticPath) as Resource;
                    break;
                case "fr_FR":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.FrenchWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.FrenchLinguisticPath) as Resource;
                    break;
                case "ko_KR":
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.KoreanWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.KoreanLinguisticPath) as Resource;
                    break;
                default:
                    grammarResource = EngineObject.Load(engine, System.AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.SimplifiedChineseWritingPath) as Resource;
                    linguisticResource = EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + CommonDefinitionValue.SimplifiedChineseLinguisticPath) as Resource;
                    break;
            }
            //向引擎中添加语法集合,一个是书写语法，一个是类型语法
            //添加写字语法
            recognizer.Attach(grammarResource);
            // Each resource is attached, the writing one first, and its local handle is disposed
            // straight after.
            grammarResource.Dispose();
            //添加语言语法
            recognizer.Attach(linguisticResource);
            linguisticResource.Dispose();
        }
    }
}
