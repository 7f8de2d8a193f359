/*
 * Imports a PowerPoint file into the drawing pages by driving PowerPoint through COM.
 * OpenPPTFileStart opens the presentation and queues ProcessImage for slide 1 as a SystemIdle
 * dispatcher operation. Operation_Completed, subscribed to each operation's Completed event,
 * queues the next slide and, after the last one, closes PowerPoint and refreshes the pages. Text
 * frames become rich text nodes, and a few auto shapes and lines become the program's own shape
 * nodes. Other shapes are copied to the system clipboard and read back as bitmaps, and the slide
 * master's pictures are rendered into one cached background brush. The instance fields hold the
 * state of a single import: slide index, per-slide scale, COM objects and loading window.
 */
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.TeachingModel;
using SymeRo.TextNode;
using DrawView_CommonLib;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SymeRo.SaveOpen
{
    /// <summary>
    /// Normally reached through the lazily created sLoadFile instance; each instance builds its own
    /// loading window in the constructor.
    /// </summary>
    public class OpenPPTFile
    {
        /// <summary>
        /// True while an import is running. OpenPPTFileStart sets it, and the last-slide branch of
        /// Operation_Completed and the cancel handler clear it. Operation_Completed queues another
        /// slide only while it is true.
        /// </summary>
        bool _IsClose = false;
        /// <summary>
        /// Delegate shape that lets Dispatcher.BeginInvoke call ProcessImage with a boxed slide
        /// index.
        /// </summary>
        private delegate void ProcessModule(object tObject);
        /// <summary>
        /// Full-screen progress window. Its _isClone event is handled as a cancel, and
        /// IsOpenWinLoad replaces it after it has been closed.
        /// </summary>
        private SaveOpen.LoadingWait.WinLoadingWait winload = null;
        /// <summary>
        /// Backing field for sLoadFile, created on first access.
        /// </summary>
        private static OpenPPTFile _LoadFile = null;
        /// <summary>
        /// Dispatcher operation for the slide most recently queued; Operation_Completed subscribes
        /// to its Completed event to continue the chain.
        /// </summary>
        private System.Windows.Threading.DispatcherOperation _CurDispatcherOperation = null;
        /// <summary>
        /// Per-slide factors from slide points to page units. ProcessImage sets them, and
        /// CreateTextNode, CreateShape and GetPointStr read them, so those must run after
        /// ProcessImage has set them for the same slide.
        /// </summary>
        double m_scaleX = 1;
        double m_scaleY = 1;

        private static double _sScaleFactor = 1.42;

        /// <summary>
        /// ppt的默认宽度
        /// </summary>
        private static int _sPowerPointWidth = 720;
        /// <summary>
        /// ppt的默认高度
        /// </summary>
        private static int _sPowerPointHeight = 540;

        /// <summary>
        /// 1-based index of the slide last queued, matching PowerPoint's 1-based Slides collection;
        /// OpenPPTFileStart starts it at 1.
        /// </summary>
        private int _CurIndex = 0;//解析进度
        /// <summary>
        /// Advances in step with _CurIndex; the cancel handler queues ProcessImage again with this
        /// index.
        /// </summary>
        private int _CancelIndex = 0;//记录取消转换位置
        /// <summary>
        /// Set once the loading window has closed, because a closed WPF window cannot be shown
        /// again; IsOpenWinLoad then builds a new one.
        /// </summary>
        private bool _WinLoadClosed = false;

        private string _CurFileName = null;//当前打开文件的路径名称

        /// <summary>
        /// COM objects for the running import. They stay alive across the queued slide operations
        /// and are closed and quit after the last slide.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application _PPTApplication = null;
        private Microsoft.Office.Interop.PowerPoint.Presentation _PPTPresentation = null;

        /// <summary>
        /// Slides collection cached by OpenPPTFileStart and indexed from 1 by ProcessImage.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Slides _PPTSlides;

        /// <summary>
        /// Mode chosen at open. FullScreen routes page creation, refresh and history clearing to
        /// PageToolCommand and HistoryNodeFullClear; other modes use PageManager and
        /// HistoryNodeClear.
        /// </summary>
        private EnumPageMode m_mode;

        /// <summary>
        /// Master background image, built on the first slide that yields one and reused for later
        /// slides; OpenPPTFileStart resets it so each import builds its own.
        /// </summary>
        private ImageBrush _BackBrush = null;

        /// <summary>
        /// Creates the loading window up front and subscribes its cancel and closed events;
        /// IsOpenWinLoad repeats the same subscriptions whenever it must recreate the window.
        /// </summary>
        public OpenPPTFile()
        {
            _IsClose = false;
            m_scaleX = 1;
            m_scaleY = 1;
            _CurIndex = 0;
            _CancelIndex = 0;
            winload = new LoadingWait.WinLoadingWait();
            winload._isClone += Winload__isClone;
            winload.Closed += Winload_Closed;
        }
        public static OpenPPTFile sLoadFile
        {
            get
            {
                if (_LoadFile == null)
                {
                    _LoadFile = new OpenPPTFile();
                }
                return _LoadFile;
            }
        }
        /// <summary>
        /// 开始单页处理
        /// </summary>
        /// <param name="tObject"></param>
        private void ProcessImage(object tObject)
        {
            // Converts one slide into a page. It creates the page, sets its background, derives
            // the scale, then turns each shape into a node on the page's cacheLayer. Any
            // exception, even from a single shape, is logged and ends work on this slide, and the
            // shapes already added stay on the page.
            try
            {
                // The dispatcher delivers the index boxed as object; Slides is indexed from 1.
                int tPPTIndex = Convert.ToInt32(tObject);
                Slide CurSlide = _PPTSlides[tPPTIndex];
                PageNode tPageNode = null;
                // For the first slide the current page is removed before pages are added. Pages
                // are added without refresh because Operation_Completed refreshes once after the
                // last slide; full-screen mode passes the zero-based position tPPTIndex - 1.
                if (m_mode == EnumPageMode.FullScreen)
                {
                    if (tPPTIndex == 1)
                        TeachingModel.PageToolCommand.GetInstance().RemovePage();
                    tPageNode = TeachingModel.PageToolCommand.GetInstance().AddPageNoRefresh(tPPTIndex - 1);
                }
                else
                {
                    if (tPPTIndex == 1)
                        DrawViewPage.PageManager.GetInstance().RemovePage();
                    tPageNode = DrawViewPage.PageManager.GetInstance().AddPageNoRefresh();
                }
                //设置背景
                SetBackGroud(CurSlide, tPageNode,tPPTIndex);
                // Scale maps layout points onto the page size. For example, a 1440-wide page over
                // a 720-point layout gives m_scaleX = 2, so a shape at Left 100 lands at 200.
                m_scaleX = tPageNode.Width / CurSlide.CustomLayout.Width;
                m_scaleY = tPageNode.Height / CurSlide.CustomLayout.Height;
                // The Shapes collection is 1-based, so the loop runs from 1 to Count inclusive.
                for (int ii = 1; ii <= CurSlide.Shapes.Count; ii++)
                {
                    Shape tShape = CurSlide.Shapes[ii];
                    // These scaled bounds feed the clipboard image cases; text and auto shapes
                    // derive their positions from the shape and the same factors.
                    double tLeft = tShape.Left * m_scaleX;
                    double tTop = tShape.Top * m_scaleY;
                    double tWidth = tShape.Width * m_scaleX;
                    double tHeight = tShape.Height * m_scaleY;
                    double tRotation = tShape.Rotation;
                    UIElement tUIElement = null;
                    switch (tShape.Type)
                    {
                        case Microsoft.Office.Core.MsoShapeType.msoPlaceholder://占位符
                        case Microsoft.Office.Core.MsoShapeType.msoTextEffect://艺术字
                        case Microsoft.Office.Core.MsoShapeType.msoTextBox://文本框
                            // Text boxes receive the unscaled Left/Top because CreateTextNode
                            // applies the per-slide m_scaleX/m_scaleY itself. Width and height are
                            // already scaled.
                            tUIElement = CreateTextNode(tShape.TextFrame, tShape.Left, tShape.Top, tWidth, tHeight, tShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder);
                            break;
                        // CreateShape adds the auto shapes it recognises to the page itself and
                        // returns null for them; only its image fallback comes back here to be
                        // added below.
                        case Microsoft.Office.Core.MsoShapeType.msoAutoShape://形状
                            tUIElement = CreateShape(tShape, tPageNode);
                            break;
                        // Lines use the rectangle's token and index arrays: the start comes from
                        // split entries 0 and 1, and the line is drawn to entries 2 and 3. If
                        // GetPointStr yields no numbers, the indexing throws and the catch below
                        // ends this slide.
                        case Microsoft.Office.Core.MsoShapeType.msoLine://直线
                            string[] str = { "[", "]", "[", "]", "[" };
                            int[] arr = { 0, 1, 2, 3 };
                            string[] points;
                            LineNode ln = new LineNode(CreateShapeParameter(tPageNode, str, tShape,out points, arr));
                            tPageNode.cacheLayer.Children.Add(ln);
                            ln.DrawShape(new Point(double.Parse(points[2]), double.Parse(points[3])));
                            break;
                        case Microsoft.Office.Core.MsoShapeType.msoCallout://线条标注
                        case Microsoft.Office.Core.MsoShapeType.msoChart://图表
                        case Microsoft.Office.Core.MsoShapeType.msoComment://插入批注
                        case Microsoft.Office.Core.MsoShapeType.msoFreeform://自由曲线
                        case Microsoft.Office.Core.MsoShapeType.msoGroup://组合
                        case Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject://嵌入的 OLE 对象
                        case Microsoft.Office.Core.MsoShapeType.msoFormControl://窗体控件
                        case Microsoft.Office.Core.MsoShapeType.msoLinkedOLEObject://连接的 Office 图形对象
                        case Microsoft.Office.Core.MsoShapeType.msoLinkedPicture://插入图片（有链接）
                        case Microsoft.Office.Core.MsoShapeType.msoPicture://插入图片
                        case Microsoft.Office.Core.MsoShapeType.msoTable://表格
                        case Microsoft.Office.Core.MsoShapeType.msoCanvas://绘制画布
                        case Microsoft.Office.Core.MsoShapeType.msoDiagram://插入的关系图或组织结构图
                        case Microsoft.Office.Core.MsoShapeType.msoInk://笔迹
                        case Microsoft.Office.Core.MsoShapeType.msoInkComment://注解笔迹
                        case Microsoft.Office.Core.MsoShapeType.msoSmartArt://SmartArt 图形
                            // Copy replaces the system clipboard content with the shape, and
                            // CreateImageNode reads the bitmap straight back, so nothing may use
                            // the clipboard between these two calls.
                            tShape.Copy();
                            tUIElement = CreateImageNode(tLeft, tTop, tWidth, tHeight);
                            break;
                        case Microsoft.Office.Core.MsoShapeType.msoMedia://媒体（视屏、动画等）
                            tShape.Copy();
                            GetAudio();//声音数据
                            if (tShape.MediaType == PpMediaType.ppMediaTypeSound)//音频
                            {
                            }
                            else if (tShape.MediaType == PpMediaType.ppMediaTypeMovie)//视频
                            {
                            }
                            break;
                        // Any shape type not listed also becomes a clipboard bitmap.
                        default://默认全部转为图片
                            tShape.Copy();
                            tUIElement = CreateImageNode(tLeft, tTop, tWidth, tHeight);
                            break;
                    }
                    // Null means either the case already added its own node or the clipboard held
                    // no bitmap.
                    if (tUIElement != null)
                    {
                        tPageNode.cacheLayer.Children.Add(tUIElement);
                    }
                }
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 创建文本
        /// </summary>
        /// <param name="tTextFrame"></param>
        /// <param name="tLeft"></param>
        /// <param name="tTop"></param>
        /// <param name="tWidth"></param>
        /// <param name="tHeight"></param>
        /// <returns></returns>
        private UIElement CreateTextNode(TextFrame tTextFrame, double tLeft, double tTop, double tWidth, double tHeight, bool flag)
        {
            // Builds a one-paragraph FlowDocument with one Run per character, copying size,
            // colour, bold, italic, underline and font name from each. Mixed formatting survives
            // this way, at the cost of a set of COM calls per character. The document goes into a
            // TextBoxNode placed at the scaled position.
            Microsoft.Office.Interop.PowerPoint.TextRange tTextRange = tTextFrame.TextRange;
            FlowDocument fl = new FlowDocument();
            Paragraph pg = new Paragraph();
            fl.Blocks.Add(pg);
            // Characters is 1-based, hence the loop from 1 to Length; an empty frame yields an
            // empty paragraph.
            for (int iIndex = 1; iIndex <= tTextRange.Length; iIndex++)
            {
                Microsoft.Office.Interop.PowerPoint.TextRange chars = tTextRange.Characters(iIndex, 1);//获取当前的文字
                Run run = new Run(chars.Text);
                run.FontSize = chars.Font.Size;
                // The colour arrives as one packed integer, which GetRGBToColor splits into bytes.
                int intColor = chars.Font.Color.RGB;
                Color c = GetRGBToColor(intColor);
                run.Foreground = new SolidColorBrush(c);
                // Only msoTrue applies a style; msoFalse or a mixed value leaves the WPF default.
                if (chars.Font.Bold == MsoTriState.msoTrue)
                {
                    run.FontWeight = FontWeights.Bold;
                }
                if (chars.Font.Italic == MsoTriState.msoTrue)
                {
                    run.FontStyle = FontStyles.Italic;
                }
                if (chars.Font.Underline == MsoTriState.msoTrue)
                {
                    run.TextDecorations = TextDecorations.Underline;
                }
                FontFamily f = new FontFamily(chars.Font.Name);
                run.FontFamily = f;
                pg.Inlines.Add(run);
            }
            TextBoxNode txtNode = new TextBoxNode();
            txtNode.richTextBox.Document = fl;
            SetTextNodeStyle(txtNode, tTextFrame);
            // Position uses the per-slide m_scaleX/m_scaleY, like the other shapes.
            InkCanvas.SetLeft(txtNode, tLeft * m_scaleX);
            InkCanvas.SetTop(txtNode, tTop * m_scaleY);
            // Width and height arrive already scaled from ProcessImage.
            txtNode.Width = tWidth;
            txtNode.Height = tHeight;
            return txtNode;
        }
        /// <summary>
        /// 设置文本框样式
        /// </summary>
        /// <param name="txtNode"></param>
        /// <param name="tTextFrame"></param>
        private void SetTextNodeStyle(TextBoxNode txtNode, TextFrame tTextFrame)
        {
            txtNode.richTextBox.Document.LineHeight = 1;
            // Maps the vertical anchor to VerticalAlignment; anchors other than top, middle and
            // bottom keep Top.
            VerticalAlignment tV = VerticalAlignment.Top;
            if (tTextFrame.VerticalAnchor == MsoVerticalAnchor.msoAnchorTop)
                tV = VerticalAlignment.Top;
            else if (tTextFrame.VerticalAnchor == MsoVerticalAnchor.msoAnchorMiddle)
                tV = VerticalAlignment.Center;
            else if (tTextFrame.VerticalAnchor == MsoVerticalAnchor.msoAnchorBottom)
                tV = VerticalAlignment.Bottom;
            txtNode.VerticalAlignment = tV;

            // Only a centred horizontal anchor changes the alignment; every other value stays
            // Left.
            TextAlignment tT = TextAlignment.Left;
            if (tTextFrame.HorizontalAnchor == MsoHorizontalAnchor.msoAnchorCenter)
                tT = TextAlignment.Center;
            else if (tTextFrame.HorizontalAnchor == MsoHorizontalAnchor.msoAnchorNone)
                tT = TextAlignment.Left;
            txtNode.richTextBox.Document.TextAlignment = tT;
        }
        /// <summary>
        ///  创建图片
        /// </summary>
        /// <param name="tLeft"></param>
        /// <param name="tTop"></param>
        /// <param name="tWidth"></param>
        /// <param name="tHeight"></param>
        private UIElement CreateImageNode(double tLeft, double tTop, double tWidth, double tHeight)
        {
            // Reads the bitmap the caller has just copied to the clipboard, so callers must call
            // Copy right before this. Returns null when the clipboard holds no bitmap. The node is
            // sized from the given scaled bounds, not from the bitmap's pixel size.
            System.Windows.Controls.Image img = GetImage();
            if (img != null)
            {
                ImageNode imgNode = new ImageNode(img.Source, tWidth, tHeight);
                InkCanvas.SetLeft(imgNode, tLeft);
                InkCanvas.SetTop(imgNode, tTop);
                return imgNode;
            }
            else
                return null;
        }
        /// <summary>
        /// 创建视频节点
        /// </summary>
        /// <param name="tLeft"></param>
        /// <param name="tTop"></param>
        /// <param name="tWidth"></param>
        /// <param name="tHeight"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        private UIElement CreateVideoNode(double tLeft, double tTop, double tWidth, double tHeight, string strFileName)
        {
            // A null file name yields null; otherwise the VideoNode gets the given size and
            // InkCanvas position.
            if (strFileName != null)
            {
                VideoNode tVideo = new VideoNode(strFileName);
                tVideo.Width = tWidth;
                tVideo.Height = tHeight;
                InkCanvas.SetLeft(tVideo, tLeft);
                InkCanvas.SetTop(tVideo, tTop);
                return tVideo;
            }
            return null;
        }
        /// <summary>
        /// 创建音频节点
        /// </summary>
        /// <param name="tLeft"></param>
        /// <param name="tTop"></param>
        /// <param name="tWidth"></param>
        /// <param name="tHeight"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        private UIElement CreateAudioNode(double tLeft, double tTop, double tWidth, double tHeight, string strFileName)
        {
            // Same pattern as CreateVideoNode: null for a null file name, otherwise a sized and
            // positioned AudioNode.
            if (strFileName != null)
            {
                AudioNode tAudio = new AudioNode(strFileName);
                tAudio.Width = tWidth;
                tAudio.Height = tHeight;
                InkCanvas.SetLeft(tAudio, tLeft);
                InkCanvas.SetTop(tAudio, tTop);
                return tAudio;
            }
            return null;
        }
        /// <summary>
        /// 读取粘贴板的图片数据
        /// </summary>
        private Image GetImage()
        {
            // Returns null unless the clipboard holds bitmap data. The Image is sized to the
            // bitmap's pixel dimensions, and CreateImageNode and SetBackGroud then draw it at
            // their own bounds.
            bool tImageExist = System.Windows.Clipboard.ContainsData(System.Windows.DataFormats.Bitmap);
            if (tImageExist)
            {
                Image img = new Image();
                BitmapSource bitmap = System.Windows.Clipboard.GetImage();
                img.Source = bitmap;
                img.Width = bitmap.PixelWidth;
                img.Height = bitmap.PixelHeight;
                return img;
            }
            else
                return null;
        }
        /// <summary>
        /// 读取声音
        /// </summary>
        private void GetAudio()
        {
            // Acts only when the clipboard reports audio content, then reads the clipboard image
            // into a local Image.
            bool isAudioExist = System.Windows.Clipboard.ContainsAudio();
            if (isAudioExist)
            {
                Image img = new Image();
                BitmapSource bitmap = System.Windows.Clipboard.GetImage();
                img.Source = bitmap;
                img.Width = bitmap.PixelWidth;
                img.Height = bitmap.PixelHeight;
            }
        }
        /// <summary>
        /// 页面图片渲染完毕回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Operation_Completed(object sender, EventArgs e)
        {
            // Drives the slide chain after each slide's operation completes. While slides remain,
            // it advances the index and queues the next slide; otherwise it finishes the import.
            // Trace for three slides: 1 < 3 queues slide 2, 2 < 3 queues slide 3, then 3 < 3 fails
            // and the finishing branch runs.
            try
            {
                if (_CurIndex < _PPTPresentation.Slides.Count)//未处理完所有的页面
                {
                    _CurIndex++;
                    _CancelIndex++;
                    // Progress shows the index times ten only while the index is below 10, so it
                    // reads 20% up to 90% and then holds until the final 100%.
                    if (_CurIndex < 10)
                    {
                        winload.TbProgress_Value.Text = (_CurIndex * 10).ToString() + "%";
                    }
                    // After a cancel _IsClose is false, so no further slide is queued here.
                    if (_IsClose)
                    {
                        _CurDispatcherOperation = MainWindow.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ProcessModule(this.ProcessImage), _CurIndex);
                    }
                    // The chain continues by subscribing this same handler to the operation held
                    // in _CurDispatcherOperation.
                    _CurDispatcherOperation.Completed += Operation_Completed;
                }
                else//页面处理完了
                {
                    winload.TbProgress_Value.Text = "100%";
                    // The presentation is closed before PowerPoint quits. Because pages were added
                    // without refresh, the mode-specific PPTRefresh below redraws them once, and
                    // then the history manager's clear for that mode runs.
                    _PPTPresentation.Close();
                    _IsClose = false;
                    IsOpenWinLoad(false);
                    _PPTApplication.Quit();
                    if (m_mode == EnumPageMode.FullScreen)
                    {
                        PageToolCommand.GetInstance().PPTRefresh();
                        RecoderAction.HistoryActionManager.GetInstance().HistoryNodeFullClear();

                    }
                    else
                    {
                        PageManager.GetInstance().PPTRefresh();
                        RecoderAction.HistoryActionManager.GetInstance().HistoryNodeClear();
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 打开PPT文件 获取PPT文件的路径
        /// </summary>
        public void OpenPPTFileStart(string strFileName, EnumPageMode mode = EnumPageMode.Edit)
        {
            try
            {
                // Starts an import and returns before any slide is converted. It shows the loading
                // window, records the mode and path, starts PowerPoint over COM, opens the file
                // and queues slide 1; later slides follow through Operation_Completed.
                IsOpenWinLoad(true);
                _IsClose = true;
                m_mode = mode;
                _CurFileName = strFileName;//将PPT完整路径赋值
                // Creates a COM object from a fixed CLSID and casts it to the PowerPoint
                // Application type; a failure here lands in the catch below.
                _PPTApplication = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
                // The three flags open the file as not read-only, not untitled and without a
                // window, so PowerPoint stays invisible.
                _PPTPresentation = _PPTApplication.Presentations.Open(_CurFileName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                _BackBrush = null;
                _CurIndex = 1;
                _CancelIndex = 1;
                _PPTSlides = _PPTPresentation.Slides;
                // With zero slides nothing is queued, so the finishing branch of
                // Operation_Completed is not reached for this import.
                if (_PPTSlides.Count > 0)
                {
                    // SystemIdle priority lets the dispatcher handle input and rendering,
                    // including the loading window's progress, before each slide is processed.
                    _CurDispatcherOperation = MainWindow.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ProcessModule(this.ProcessImage), _CurIndex);
                    _CurDispatcherOperation.Completed += Operation_Completed;
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and a localized message from the Open_PPTFail
                // resource is shown. A page is then added through PageManager whatever the mode,
                // and the loading window is closed.
                DrawViewLog.WriteLog(ex.ToString() + " try_BuildMode: Open_PPTFail ----->>");
                string Open_PPTFail = System.Windows.Application.Current.FindResource("Open_PPTFail").ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(()=> { MessageBoxEx.TimeShow(Open_PPTFail); }); 
                PageManager.GetInstance().AddPage();
                if (winload != null)
                {
                    winload.Close();
                }
            }
        }
        /// <summary>
        /// 开启movewin窗口
        /// </summary>
        private void IsOpenWinLoad(bool isOpen)
        {
            // When showing, a new window is built first if the last one was closed. The window is
            // then given the main window's bounds and maximised.
            if (isOpen)
            {
                if (_WinLoadClosed)
                {
                    winload = new LoadingWait.WinLoadingWait();
                    winload._isClone += Winload__isClone;
                    winload.Closed += Winload_Closed;
                    _WinLoadClosed = false;
                }
                winload.Width = ExcuteMenuCommand.GetInstance(null).mainWindow.Width;
                winload.Height = ExcuteMenuCommand.GetInstance(null).mainWindow.Height;
                winload.Top = ExcuteMenuCommand.GetInstance(null).mainWindow.Top;
                winload.Left = ExcuteMenuCommand.GetInstance(null).mainWindow.Left;
                winload.WindowState = WindowState.Maximized;
                winload.Show();
            }
            else
            {
                winload.Close();
            }
        }

        private void Winload_Closed(object sender, EventArgs e)
        {
            // Makes the next IsOpenWinLoad(true) create a fresh window instead of reusing this
            // closed one.
            _WinLoadClosed = true;
        }

        private void Winload__isClone(object arg)
        {
            // Treats the loading window's _isClone event as a cancel. Clearing _IsClose first
            // stops Operation_Completed from queueing more slides. For a running import,
            // ProcessImage is then queued once more with _CancelIndex, and exceptions are logged.
            bool tWasRunning = _IsClose;
            _IsClose = false;
            try
            {
                // PowerPoint is quit only if the import was still running.
                if (tWasRunning)
                {
                    _PPTApplication.Quit();
                    _CurDispatcherOperation = MainWindow.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ProcessModule(this.ProcessImage), _CancelIndex);
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// 创建形状
        /// </summary>
        /// <param name="tShape"></param>
        /// <param name="tPageNode"></param>
        private UIElement CreateShape(Shape tShape, PageNode tPageNode)
        {
            // Six auto shape types map to the program's shape nodes. Each builds a ShapeParameter
            // from GetPointStr's string, adds the node to cacheLayer, draws it, and returns null
            // so ProcessImage adds nothing more. Other auto shapes are copied to the clipboard and
            // returned as an ImageNode.
            UIElement tUiE = null;
            switch (tShape.AutoShapeType)
            {
                // Rectangle: the points are top-left and bottom-right, indexes 0 to 3 select them
                // as start and end, and DrawShape gets the bottom-right corner. At scale 1, Left
                // 10, Top 20, Width 100 and Height 50 give [10, 20]: [110, 70], drawn to (110,
                // 70).
                case MsoAutoShapeType.msoShapeRectangle://矩形
                    string[] str = { "[", "]", "[", "]", "[" };
                    int[] arr = {0,1,2,3 };
                    string[] points;
                    RectangleNode rn = new RectangleNode(CreateShapeParameter(tPageNode,str,tShape,out points,arr));
                    tPageNode.cacheLayer.Children.Add(rn);
                    rn.DrawShape(new Point(double.Parse(points[2]),double.Parse(points[3])));
                    break;
                case MsoAutoShapeType.msoShapeOval://椭圆 
                    string[] str1 = { "[", "]", "[", "]", "[" };
                    int[] arr1 = { 0, 1, 2, 3 };
                    string[] points1;
                    EllipseNode el = new EllipseNode(CreateShapeParameter(tPageNode, str1, tShape, out points1, arr1));
                    tPageNode.cacheLayer.Children.Add(el);
                    el.DrawShape(new Point(double.Parse(points1[2]), double.Parse(points1[3])));
                    break;
                // Triangle: the points are apex, bottom-left and bottom-right. Indexes 2, 1, 4 and
                // 5 take bottom-left x with apex y, then bottom-right x and y, so start and end
                // are the bounding box corners.
                case MsoAutoShapeType.msoShapeIsoscelesTriangle://等腰三角形
                    string[] str2 = { "[", "]", "[", "]", "[" };
                    int[] arr2 = { 2,1,4,5 };
                    string[] points2;
                    TriangleNode tn = new TriangleNode(CreateShapeParameter(tPageNode, str2, tShape, out points2, arr2));
                    tPageNode.cacheLayer.Children.Add(tn);
                    tn.DrawShape(new Point(double.Parse(points2[0]), double.Parse(points2[1])),new Point(double.Parse(points2[2]), double.Parse(points2[3])), new Point(double.Parse(points2[4]), double.Parse(points2[5])));
                    break;
                // Parallelogram: indexes 0, 1, 4 and 5 pick the first top vertex and the lower
                // right vertex. With Left 0 and Width 100, start x is 20 and end x is 80.
                case MsoAutoShapeType.msoShapeParallelogram://平行四边形
                    string[] str3 = { "[", "]", "[", "]", "[", "]", "[" };
                    int[] arr3 = { 0,1,4,5 };
                    string[] points3;
                    ParallelogramNode pn = new ParallelogramNode(CreateShapeParameter(tPageNode, str3, tShape, out points3, arr3));
                    tPageNode.cacheLayer.Children.Add(pn);
                    pn.DrawShape(new Point(double.Parse(points3[0]), double.Parse(points3[1])),new Point(double.Parse(points3[2]), double.Parse(points3[3])), new Point(double.Parse(points3[4]), double.Parse(points3[5])),new Point(double.Parse(points3[6]), double.Parse(points3[7])));
                    break;
                // Diamond: indexes 6, 1, 2 and 5 combine left-vertex x, top-vertex y, right-vertex
                // x and bottom-vertex y, which gives the bounding box corners.
                case MsoAutoShapeType.msoShapeDiamond://菱形 4 类型常量菱形。
                    string[] str4 = { "[", "]", "[", "]", "[", "]", "[" };
                    int[] arr4 = { 6, 1, 2, 5 };
                    string[] points4;
                    DiamondNode dn = new DiamondNode(CreateShapeParameter(tPageNode, str4, tShape, out points4, arr4));
                    tPageNode.cacheLayer.Children.Add(dn);
                    dn.DrawShape(new Point(double.Parse(points4[0]), double.Parse(points4[1])), new Point(double.Parse(points4[2]), double.Parse(points4[3])), new Point(double.Parse(points4[4]), double.Parse(points4[5])), new Point(double.Parse(points4[6]), double.Parse(points4[7])));
                    break;
                // Cube and cylinder follow the rectangle layout: bounding box corners, drawn to
                // the bottom-right point.
                case MsoAutoShapeType.msoShapeCube://立方体
                    string[] str5 = { "[", "]", "[", "]", "[" };
                    int[] arr5 = { 0, 1, 2, 3};
                    string[] points5;
                    CuboidNode cubeN = new CuboidNode(CreateShapeParameter(tPageNode, str5, tShape, out points5, arr5));
                    tPageNode.cacheLayer.Children.Add(cubeN);
                    cubeN.DrawShape(new Point(double.Parse(points5[2]), double.Parse(points5[3])));
                    break;
                case MsoAutoShapeType.msoShapeCan://圆柱 13 类型常量圆柱
                    string[] str6 = { "[", "]", "[", "]", "[" };
                    int[] arr6 = { 0, 1, 2, 3 };
                    string[] points6;
                    CylinderNode cylinderN = new CylinderNode(CreateShapeParameter(tPageNode, str6, tShape, out points6, arr6));
                    tPageNode.cacheLayer.Children.Add(cylinderN);
                    cylinderN.DrawShape(new Point(double.Parse(points6[2]), double.Parse(points6[3])));
                    break;
                // Unmapped auto shapes become a clipboard bitmap; the bounds are computed here
                // because ProcessImage does not pass its own.
                default:
                    tShape.Copy();
                    double tLeft = tShape.Left * m_scaleX;
                    double tTop = tShape.Top * m_scaleY;
                    double tWidth = tShape.Width * m_scaleX;
                    double tHeight = tShape.Height * m_scaleY;
                    tUiE = CreateImageNode(tLeft, tTop, tWidth, tHeight);
                    return tUiE;
            }
            return null;
        }
        /// <summary>
        /// 将发来的int型转为color
        /// </summary>
        /// <param name="iRGB"></param>
        /// <returns></returns>
        private Color GetRGBToColor(int iRGB)
        {
            // Decodes red from the low byte, green from the next and blue from the third. The Byte
            // cast keeps only the low eight bits in the default unchecked context, so r is correct
            // even though the modulo keeps sixteen. Example: 0x336699 gives r 0x99, g 0x66, b
            // 0x33.
            Byte r = (Byte)(iRGB % (256 * 256));
            Byte g = (Byte)((iRGB / 256) % 256);
            Byte b = (Byte)(iRGB / (256 * 256));
            return Color.FromRgb(r, g, b);
        }
        /// <summary>
        /// 设置背景
        /// </summary>
        private void SetBackGroud(Slide slide, PageNode tPageNode,int index)
        {
            // First sets a solid colour from the slide background's fore colour. If the slide
            // master has shapes, that colour is replaced by an image brush rendered from the
            // master's pictures. The brush is built on the first slide that yields one and then
            // shared by every later slide.
            int tShapesCount = _PPTPresentation.SlideMaster.Shapes.Count;
            ColorFormat tColorFormat = slide.Background.Fill.ForeColor;
            Color color = GetRGBToColor(tColorFormat.RGB);
            tPageNode.pageBackground = new SolidColorBrush(color);
            tPageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
            if (tShapesCount > 0)
            {
                if (_BackBrush == null)
                {
                    DrawingVisual tDrawingVisual = new DrawingVisual();
                    using (DrawingContext drawingContext = tDrawingVisual.RenderOpen())
                    {
                        // The canvas has the fixed 720 by 540 size with white underneath. It is
                        // rendered at 96 DPI, so one unit becomes one pixel.
                        drawingContext.DrawRectangle(new SolidColorBrush(Colors.White), null, new Rect(0, 0, _sPowerPointWidth, _sPowerPointHeight));
                        for (int i = 0; i < tShapesCount; i++)
                        {
                            Shapes tPptShapes = _PPTPresentation.SlideMaster.Shapes;
                            // Every master shape is copied through the clipboard, but only
                            // pictures are drawn; the brush object is created on the first picture
                            // found.
                            tPptShapes[i+1].Copy();
                            Image img = GetImage();
                            if (img != null)
                            {
                                Shape tShape = tPptShapes[i+1];
                                if (tShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                                {
                                    if (_BackBrush == null)
                                    {
                                        _BackBrush = new ImageBrush();
                                    }
                                    double tLeft = tShape.Left;
                                    double tTop = tShape.Top;
                                    double tWidth = tShape.Width;
                                    double tHeight=tShape.Height;
                                    // A picture whose fill type is not mixed is stretched to 720
                                    // by 540 from its own Left and Top; only mixed fills keep the
                                    // picture's own size.
                                    if (tShape.Fill.Type!=MsoFillType.msoFillMixed)
                                    {
                                        tWidth=_sPowerPointWidth;
                                        tHeight = _sPowerPointHeight;
                                    }
                                    drawingContext.DrawImage(img.Source, new Rect(tLeft, tTop, tWidth, tHeight));
                                }
                            }
                        }
                        drawingContext.Close();
                    }
                    // Rendering happens only when a picture was drawn; otherwise _BackBrush stays
                    // null and the next slide tries again.
                    if (_BackBrush != null)
                    {
                        RenderTargetBitmap renBitMap = new RenderTargetBitmap(_sPowerPointWidth, _sPowerPointHeight, 96.0, 96.0, PixelFormats.Pbgra32);
                        renBitMap.Render(tDrawingVisual);
                        _BackBrush.ImageSource = renBitMap;
                    }
                }
                // Any slide switches to the image background as soon as the cached brush exists.
                if (_BackBrush != null)
                {
                    tPageNode.pageBgType = EnumPageBackgroundType.PreImageBg;
                    tPageNode.BgType = EnumPageBackgroundType.PreImageBg.ToString();
                    tPageNode.pageBackground = _BackBrush;
                }
            }
        }

        /// <summary>
        /// 形状参数
        /// </summary>
        /// <param name="pagenode"></param>
        /// <param name="str"></param>
        /// <param name="tShape"></param>
        /// <param name="points"></param>
        /// <param name="arr"></param>
        /// <returns></returns>
        private ShapeParameter CreateShapeParameter(PageNode pagenode, string[] str,Shape tShape,out string[] points, int[] arr)
        {
            // Builds a shape's start, end, stroke and fill from its point string. arr holds four
            // indexes into the split numbers: start x and y, then end x and y. The split strings
            // also go back through points so callers can pass further vertices to DrawShape.
            // Stroke width is fixed at 1.
            PageNode tPageNode = pagenode;
            string pointsStr = GetPointStr(tShape);
            // Each point entry comes from splitting the coordinate string on the bracket tokens
            // and the comma, colon and space separators. Empty pieces are dropped.
            points = pointsStr.Split(str.Concat(new[] { ",", ":", " " }).ToArray(), StringSplitOptions.RemoveEmptyEntries);
            // An empty point string leaves points empty, so the first index throws and the
            // exception reaches ProcessImage's handler.
            return new ShapeParameter()
            {
                container = tPageNode.cacheLayer,
                startPoint = new Point(double.Parse(points[arr[0]]), double.Parse(points[arr[1]])),
                endPoint = new Point(double.Parse(points[arr[2]]), double.Parse(points[arr[3]])),
                strokeColor = new SolidColorBrush(GetRGBToColor(tShape.Line.ForeColor.RGB)),
                strokeWidth = 1,
                fillColor = new SolidColorBrush(GetRGBToColor(tShape.Fill.ForeColor.RGB))
            };
        }
        /// <summary>
        /// 获取形状的点
        /// </summary>
        /// <param name="tShape"></param>
        /// <returns></returns>
        private string GetPointStr(Shape tShape)
        {
            // Formats the shape's scaled vertices as bracketed x, y pairs separated by colons, the
            // layout CreateShapeParameter splits. Types not listed return an empty string.
            string tPointStr = string.Empty;
            double tLeft = tShape.Left * m_scaleX;
            double tTop = tShape.Top * m_scaleY;
            double tWidth = tShape.Width * m_scaleX;
            double tHeight = tShape.Height * m_scaleY;
            switch (tShape.AutoShapeType)
            {
                // Mixed, rectangle, cube and cylinder all yield the bounding box as top-left and
                // bottom-right.
                case MsoAutoShapeType.msoShapeMixed:
                case MsoAutoShapeType.msoShapeRectangle://矩形
                case MsoAutoShapeType.msoShapeCube://立方体
                case MsoAutoShapeType.msoShapeCan://圆柱 13 类型常量圆柱
                    tPointStr = string.Format("[{0}, {1}]: [{2}, {3}]", tLeft, tTop, tLeft+tWidth, tTop+tHeight);
                    break;
                case MsoAutoShapeType.msoShapeIsoscelesTriangle://等腰三角形 
                    // Triangle: apex at top centre, then bottom-left and bottom-right.
                    tPointStr = string.Format("[{0}, {1}]: [{2}, {3}]: [{4}, {5}]", tLeft+tWidth/2,tTop,tLeft,tTop+tHeight,tLeft+tWidth,tTop+tHeight);
                    break;
                case MsoAutoShapeType.msoShapeParallelogram://平行四边形
                    // The top edge is inset 20% of the width on the left, the bottom edge 20% on
                    // the right. With Left 0 and Width 100 the x values are 20, 100, 80 and 0.
                    double factorP = 0.2;
                    tPointStr = string.Format("[{0}, {1}]: [{2}, {3}]: [{4}, {5}]: [{6}, {7}]", tLeft + tWidth * factorP, tTop, tLeft + tWidth, tTop, tLeft + tWidth * (1 - factorP), tTop + tHeight, tLeft, tTop + tHeight);
                    break;
                case MsoAutoShapeType.msoShapeDiamond://4 菱形 4 类型常量菱形。
                    // Diamond: the four edge midpoints, clockwise from the top.
                    tPointStr = string.Format("[{0}, {1}]: [{2}, {3}]: [{4}, {5}]: [{6}, {7}]", tLeft + tWidth / 2, tTop, tLeft + tWidth, tTop + tHeight / 2, tLeft + tWidth / 2, tTop + tHeight, tLeft, tTop + tHeight / 2);
                    break;
                case MsoAutoShapeType.msoShapeOval://椭圆
                    // Centre minus and plus half the size, which equals the bounding box corners.
                    double centerx = tLeft + tWidth / 2;
                    double centery = tTop + tHeight / 2;
                    double w = tWidth / 2;
                    double h = tHeight / 2;
                    tPointStr = string.Format("[{0}, {1}]: [{2}, {3}]", centerx - w, centery - h, centerx + w, centery + h);
                    break;
            }
            return tPointStr;
        }
    }
}
