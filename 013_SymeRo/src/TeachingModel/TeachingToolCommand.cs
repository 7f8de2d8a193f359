/*
 * Wires the teaching toolbar's controls to the drawing state. A single lazily created instance
 * takes the toolbar passed to InitContrlInfo, caches its popups and sub-panels, and attaches
 * routed click, slider and mouse handlers. Handlers and the ExcuteCommand overloads turn toolbar
 * actions into writes on the FullScreenManager singleton (state, pen width, color, image and
 * texture brush). They also change the visibility of the full-screen window's drawing and pressure
 * layers, tool grid and border. Erasing and clearing act on the current page's cacheLayer ink
 * canvas, and removals and element or page changes are pushed to HistoryActionManager as
 * HistoryNode records. InitContrlInfo must run before any handler or command that touches
 * m_teachingTool or the cached popups, because those fields start null.
 */
using DrawView_UIResource;
using DrawView_CommonLib;
using SymeRo.DrawViewPage;
using SymeRo.RecoderAction;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    public class TeachingToolCommand : TeachingCommand
    {
        /// <summary>
        /// Set once by GetInstance and then returned unchanged on every later call.
        /// </summary>
        private static TeachingToolCommand instance = null;
        //实例化静态对象锁
        private static readonly object _lock = new object();
        /// <summary>
        /// The toolbar handed to InitContrlInfo; null until then, and most methods dereference it
        /// or the popups taken from it.
        /// </summary>
        public TeachingTool m_teachingTool = null;
        //锁屏界面
        private LockWin lockWindow = null;
        private Popup penPopup = null; //笔类弹框
        private Popup eraserPopup = null;//橡皮擦类弹框
        /// <summary>
        /// Color palette panel; SelectPenType shows it only for pen types other than the object and
        /// textured pens.
        /// </summary>
        private SlideFillSet colorFillSet = null; //颜色粘贴板(橡皮、笔)Grid
        private Popup PopInsert = null;//快捷菜单
        private Popup PopMore = null;//更多菜单
        private ObjectPenStyle styleSelect = null;//图像笔工具
        private TexturePenStyle textureStyleSelect = null;//纹理笔工具
        /// <summary>
        /// Holds the border's visibility as captured at lock time, so unlocking restores that value
        /// instead of forcing Visible.
        /// </summary>
        private Visibility IsLockborder = Visibility.Visible;

        //构造函数
        private TeachingToolCommand()
        {
            // The lock window is built once here and its unlock button wired, so LockScreen only
            // needs to show or hide the same window.
            lockWindow = new LockWin();
            lockWindow.btnUnLock.Click += BtnUnLock_Click;
        }

        /// <summary>
        /// 实现一个简单的双if+锁机制的线程安全的单例;
        /// 将判空后的实例化过程进行加锁，保证同步。
        /// 两次判断instance是否为空的原因是第一个if语句是为了避免不必要的锁定;
        /// 第二个if语句检查是否有两个线程同时进入锁的临界区。
        /// 这样就保证了两个线程不会创建两个不同的实例了。
        /// </summary>
        /// <returns></returns>
        public static TeachingToolCommand GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new TeachingToolCommand();
                }
            }

            return instance;
        }
    
        //unlock screen
        private void BtnUnLock_Click(object sender, RoutedEventArgs e)
        {
            // Unlocking goes through LockScreen(false), which also restores the tool grid and the
            // saved border visibility.
            LockScreen(false);
        }

        //选择画笔类型
        private void SelectPenType(FrameworkElement element)
        {
            FrameworkElement btn = element as FrameworkElement;
            // The clicked element's Name is converted by StringToEnum into an EnumTeachingType, so
            // pen button names double as pen type identifiers.
            EnumTeachingType elementType = (EnumTeachingType)StringToEnum<EnumTeachingType>(btn.Name);
            SelectPenType(elementType);
            (FullScreenManager.GetInstance().pageDrawing).DrawingClear();
            (FullScreenManager.GetInstance().pressureDrawing).DrawingClear();
        }
        
        //选择画笔线宽
        private void SliderPen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The width is written to both surfaces at once, so moving between the normal and
            // pressure pen keeps the same width.
            FullScreenManager.GetInstance().pageDrawing.penWidth = e.NewValue;
            FullScreenManager.GetInstance().pressureDrawing.penWidth = e.NewValue;
            // Marking the change handled stops it from bubbling past the slider.
            e.Handled = true;
        }

        //slider handled down event  
        private void SliderPen_TouchDown(object sender, TouchEventArgs e)
        {

        }
        //slider mouse down event
        private void SliderPen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled so it does not bubble further up the visual tree from the
            // slider.
            e.Handled = true;
        }
        
        //设置画笔颜色
        private void PenColorChanged(object sender, RoutedEventArgs e)
        {
            // The handler sits on the palette grid, so OriginalSource is whichever child raised
            // Click; a source that is not a ColorBlock changes nothing but is still marked
            // handled.
            ColorBlock cb = e.OriginalSource as ColorBlock;
            if (cb != null)
            {
                PenColorChanged(cb.colorBlockFill);
            }
            e.Handled = true;
        }

        //打开隐藏拓展工具菜单
        private void ToolDown(object sender, RoutedEventArgs e)
        {
            // Both the left and right style tool down buttons are routed here.
            OperateStyleTool();
            e.Handled = true;
        }

        //添加无边框时，白板左上角图标的
        public void NewbtnHoverWhiteBoardUpBg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hides the floating restore icon and the hover window, then brings the tool grid back
            // and activates the window through ReturnWhiteBoard.
            TeachingCommand.fullScreenWin.NewbtnHoverWhiteBoardUpBg.Visibility = Visibility.Collapsed;
            HoverMenuCommand.GetInstance().HideHoverWin();
            ReturnWhiteBoard();
        }
        
       
        //橡皮擦清除事件
        private void EraserClear_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            double num = m_teachingTool.eraserClear.Value;
            // The clear slider works as slide-to-confirm: the page is cleared only when it is
            // released at Maximum; with Maximum 10, a release at 9.5 only resets it.
            if (num == m_teachingTool.eraserClear.Maximum)
            {
                Clear();
            }
            // The slider snaps back to 0 after every release, whether or not a clear happened.
            m_teachingTool.eraserClear.Value = 0;
            PageToolCommand.GetInstance().RefreshPeviewPageThumb();
        }

        //设橡皮大小
        private void EraserSize_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (FullScreenManager.GetInstance().teachingPageNode).eraserSize = m_teachingTool.eraserSize.Value;
            // The eraser rectangle is size wide and size × 9/7 tall; a size of 14 gives a 14 × 18
            // shape, the same formula Eraser uses.
            curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(m_teachingTool.eraserSize.Value, m_teachingTool.eraserSize.Value / 7d * 9d);
            e.Handled = true;
        }

        //选择橡皮类型
        private void SelectEraserType(object sender, RoutedEventArgs e)
        {
            FrameworkElement btn = e.OriginalSource as FrameworkElement;
            // Same name-to-enum convention as the pen buttons, with the clicked eraser button
            // arriving as OriginalSource.
            EnumTeachingType elementType = (EnumTeachingType)StringToEnum<EnumTeachingType>(btn.Name);
            FullScreenManager.GetInstance().state = elementType;
            // Only the object eraser closes the popup; other eraser types leave it open so the
            // size and clear sliders stay reachable.
            if (elementType == EnumTeachingType.ObjectEraser)
                eraserPopup.IsOpen = false;
            e.Handled = true;
        }
        
        //图像笔事件
        private void ObjectStyleChange(object sender, RoutedEventArgs e)
        {
            ImageRadioButton ib = e.OriginalSource as ImageRadioButton;
            if (ib != null)
            {
                // The image pen draws with the clicked button's normalSource, and IsChecked is set
                // explicitly to show it as selected.
                FullScreenManager.GetInstance().pageDrawing.m_curImage = ib.normalSource;
                ib.IsChecked = true;
            }
            e.Handled = true;
        }
        
        //选择纹理笔纹理
        private void TextureStyleChange(object sender, RoutedEventArgs e)
        {
            ImageRadioButton ib = e.OriginalSource as ImageRadioButton;
            if (ib != null)
            {
                //加载本地::自定义样式
                if (ib.Name == "textureBrush_03")
                {
                    Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                    openFileDialog.Multiselect = false;
                    openFileDialog.Filter = "图片文件(*.gif,*.bmp,*.jpg,*.png)|*.gif;*.bmp;*.jpg;*.png";
                    // The picker starts in image\texture under the application's base directory.
                    openFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\image\\texture";
                    // The pen popup is closed before the modal dialog and reopened afterwards,
                    // even when the dialog is cancelled.
                    penPopup.IsOpen = false;
                    var result = openFileDialog.ShowDialog();
                    // ShowDialog returns bool?, and only true replaces the brush, so cancelling
                    // keeps the previous texture.
                    if (result == true)
                    {
                        System.Windows.Media.Imaging.BitmapImage b = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(openFileDialog.FileName, System.UriKind.RelativeOrAbsolute));
                        FullScreenManager.GetInstance().pageDrawing.m_ImageBrush = new ImageBrush(b);
                    }
                    penPopup.IsOpen = true;
                }
                else
                {
                    // Built-in textures use the clicked button's enabledSource image.
                    FullScreenManager.GetInstance().pageDrawing.m_ImageBrush = new ImageBrush(ib.enabledSource);
                    ib.IsChecked = true;
                }
            }
            e.Handled = true;
        }

        //初始化控件操作
        public override void InitContrlInfo<T>(T para)
        {
            // Cast with as: an argument that is not a TeachingTool leaves m_teachingTool null.
            m_teachingTool = para as TeachingTool;
            penPopup = m_teachingTool.popupPen;
            PopInsert = m_teachingTool.PopInsert;
            PopMore = m_teachingTool.PopMore;
            eraserPopup = m_teachingTool.popupEraser;
            // A single Click handler on the whole toolbar receives clicks bubbling from every
            // child button and passes them to TeachingCtrlHandler.
            m_teachingTool.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));
            // The pens panel calls SelectPenType(FrameworkElement) through its PenAction delegate
            // rather than through a routed event.
            m_teachingTool.pens.PenAction = SelectPenType;
            (TeachingCommand.fullScreenWin.styleToolLeft.btnDown).Click += ToolDown;
            (TeachingCommand.fullScreenWin.styleToolRight.btnDown).Click += ToolDown;
            TeachingCommand.fullScreenWin.NewbtnHoverWhiteBoardUpBg.MouseLeftButtonDown += new MouseButtonEventHandler(NewbtnHoverWhiteBoardUpBg_MouseLeftButtonDown);
            colorFillSet = m_teachingTool.slideFillSet;
            // The palette, image-style and texture grids each get one Click handler that serves
            // all of their child buttons.
            colorFillSet.gridFill.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(PenColorChanged));
            styleSelect = m_teachingTool.objectPenStyle;
            styleSelect.ObjectGrid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ObjectStyleChange));
            textureStyleSelect = m_teachingTool.texturePenStyle;
            textureStyleSelect.TextureGrid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TextureStyleChange));
            m_teachingTool.sliderPen.ValueChanged += SliderPen_ValueChanged;
            m_teachingTool.sliderPen.MouseDown += SliderPen_MouseDown;
            m_teachingTool.sliderPen.TouchDown += SliderPen_TouchDown;
            m_teachingTool.erasers.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(SelectEraserType));
            // The true argument (handledEventsToo) lets these mouse-up handlers run even when the
            // slider or its thumb has already marked the event handled.
            m_teachingTool.eraserSize.AddHandler(Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(EraserSize_MouseLeftButtonUp), true);
            m_teachingTool.eraserClear.AddHandler(Slider.MouseLeftButtonUpEvent, new MouseButtonEventHandler(EraserClear_MouseLeftButtonUp), true);
            // The undo and redo buttons are handed to HistoryActionManager for its undo and redo
            // availability handling.
            HistoryActionManager.GetInstance().CanUndoFullExecute(m_teachingTool.btnUndo);
            HistoryActionManager.GetInstance().CanRedoFullExecute(m_teachingTool.btnRedo);
        }

        //执行命令
        public void ExcuteCommand(EnumTeachingCommand cmd, EnumTeachingType state)
        {
            //set operate state
            FullScreenManager.GetInstance().state = state;
            // Only the pen and eraser commands are acted on; for any other command this overload
            // only sets the state above.
            switch (cmd)
            {
                case EnumTeachingCommand.PenCommand:
                    Pen();
                    break;
                case EnumTeachingCommand.EraserCommand:
                    Eraser();
                    break;
            }
        }

        //执行命令
        public override void ExcuteCommand(EnumTeachingCommand cmd)
        {
            // Every command first closes the pen, eraser and insert popups; the More popup is left
            // as it is so MoreCommand can toggle it.
            ClosePopup();

            switch (cmd)
            {
                case EnumTeachingCommand.LockCommand:
                    LockScreen(true);
                    break;
                case EnumTeachingCommand.SelectCommand:
                    Select();
                    break;
                case EnumTeachingCommand.InsertCommand:
                    DrawViewMedia.MediaManager.GetInstance().OpenMedia(SymeRo.DrawViewMedia.EnumOpenStyle.TeachingInsertMedia, DrawViewMedia.EnumMediaReplaceType.None);
                    break;
                case EnumTeachingCommand.UndoCommand:
                    HistoryActionManager.GetInstance().ExecuteUndo();
                    break;
                case EnumTeachingCommand.RedoCommand:
                    HistoryActionManager.GetInstance().ExecuteRedo();
                    break;
                case EnumTeachingCommand.MoreCommand:
                    PopMore.IsOpen = !PopMore.IsOpen;
                    break;
                case EnumTeachingCommand.ClosePPTCommand:
                    ClosePPT();
                    break;
                case EnumTeachingCommand.OtherWinCommand://打开桌面
                    DeskTopCommand.GetInstance().ShowDeskTop();
                    DeskTopCommand.GetInstance().deskTopHoverMenu.HideHoverMenu();
                    OpenPdfFile.GetInstance().Visibility = Visibility.Visible;
                    break;
                // The pen and eraser commands do nothing in this overload; they are carried out
                // through ExcuteCommand(cmd, state).
                case EnumTeachingCommand.PenCommand://笔
                    break;
                case EnumTeachingCommand.EraserCommand://橡皮
                    break;
            }
        }

        //执行命令
        public override void ExcuteCommand<T>(T para)
        {

        }

        //锁屏
        public void LockScreen(bool flag)
        {
            if (flag)
            {
                // Locking hides the tool grid and the border, saving the border's visibility
                // first; unlocking reverses this after hiding the lock window.
                TeachingCommand.fullScreenWin.gridTool.Visibility = Visibility.Collapsed;
                IsLockborder = TeachingCommand.fullScreenWin.border.Visibility;
                TeachingCommand.fullScreenWin.border.Visibility = Visibility.Collapsed;
                lockWindow.Show();
                // Topmost is set after Show so the lock window stays above the full-screen window.
                lockWindow.Topmost = true;
            }
            else
            {
                lockWindow.Hide();
                TeachingCommand.fullScreenWin.gridTool.Visibility = Visibility.Visible;
                TeachingCommand.fullScreenWin.border.Visibility = IsLockborder;
            }
        }

        //关闭弹框
        public void ClosePopup()
        {
            // The More popup is not closed here; CloseMorePop handles it.
            penPopup.IsOpen = false;
            eraserPopup.IsOpen = false;
            PopInsert.IsOpen = false;
        }

        public void CloseMorePop()
        {
            PopMore.IsOpen = false;
        }
        
        //选择对象
        public void Select()
        {
            // Select mode turns off ink editing on the cache layer and collapses both drawing
            // overlays so they no longer cover the page.
            FullScreenManager.GetInstance().state = EnumTeachingType.Select;
            curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
            TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Collapsed;
            TeachingCommand.fullScreenWin.PressureLayer.Visibility = Visibility.Collapsed;
        }

        public void SelectPenType(EnumTeachingType type)
        {
            // The pressure pen draws on PressureLayer and every other pen type on drawingLayer, so
            // exactly one of the two is shown.
            if (type == EnumTeachingType.PressurePen)
            {
                TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Collapsed;
                TeachingCommand.fullScreenWin.PressureLayer.Visibility = Visibility.Visible;
            }
            else
            {
                TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Visible;
                TeachingCommand.fullScreenWin.PressureLayer.Visibility = Visibility.Collapsed;
            }
            FullScreenManager.GetInstance().state = type;

            FullScreenManager.GetInstance().pageDrawing.penType = type;
            // Picks the side panel: image styles for the object pen, textures for the textured
            // pen, the color palette otherwise.
            if (type == EnumTeachingType.ObjectPen)
            {
                styleSelect.Visibility = Visibility.Visible;
                colorFillSet.Visibility = Visibility.Collapsed;
                textureStyleSelect.Visibility = Visibility.Collapsed;
                // The "normalImage" resource is used as the default only when no image was chosen
                // before, so an earlier choice is kept.
                if (FullScreenManager.GetInstance().pageDrawing.m_curImage == null)//默认为非线条
                {
                    FullScreenManager.GetInstance().pageDrawing.m_curImage = styleSelect.FindResource("normalImage") as ImageSource;
                }
            }//添加纹理笔
            else if (type == EnumTeachingType.TexturedPen)
            {
                styleSelect.Visibility = Visibility.Collapsed;
                colorFillSet.Visibility = Visibility.Collapsed;
                textureStyleSelect.Visibility = Visibility.Visible;
                if (FullScreenManager.GetInstance().pageDrawing.m_ImageBrush == null)//默认为非线条
                {
                    // Same default rule for the texture brush, taken from the texture panel's
                    // "normalImage" resource.
                    FullScreenManager.GetInstance().pageDrawing.m_ImageBrush = new ImageBrush(textureStyleSelect.FindResource("normalImage") as ImageSource);
                }
            }
            else
            {
                styleSelect.Visibility = Visibility.Collapsed;
                colorFillSet.Visibility = Visibility.Visible;
                textureStyleSelect.Visibility = Visibility.Collapsed;
            }
        }

        public void Pen()
        {
            // Shows the layer that matches the last chosen penType, but always sets state to
            // PencilPen whatever that type is.
            if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
                TeachingCommand.fullScreenWin.PressureLayer.Visibility = Visibility.Visible;
            else
                TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Visible;
            FullScreenManager.GetInstance().state = EnumTeachingType.PencilPen;
        }

        public void Pen(EnumTeachingType PenType)
        {
            // Always shows drawingLayer, even for PressurePen, and clears the page's selection
            // border before the hierarchy view update.
            TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Visible;
            FullScreenManager.GetInstance().state = PenType;
            FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();
            ElementSelectorCommand.GetInstance().VisibilityHierarchy();
        }
        //橡皮擦
        public void Eraser()
        {
            // Reads the current size slider, switches the cache layer to point erasing with the
            // same 9/7 rectangle as EraserSize, hides the system cursor and collapses both
            // overlays.
            FullScreenManager.GetInstance().teachingPageNode.eraserSize = m_teachingTool.eraserSize.Value;
            FullScreenManager.GetInstance().state = EnumTeachingType.PointEraser;
            curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.EraseByPoint;
            curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(m_teachingTool.eraserSize.Value, m_teachingTool.eraserSize.Value / 7d * 9d);
            Mouse.OverrideCursor = Cursors.None;
            TeachingCommand.fullScreenWin.drawingLayer.Visibility = Visibility.Collapsed;
            TeachingCommand.fullScreenWin.PressureLayer.Visibility = Visibility.Collapsed;
        }

        //清除正在操作的一页
        public void Clear()
        {
            // The strokes are cloned before Clear so that the removed set can still be recorded
            // after the collection is emptied.
            StrokeCollection removeStrokes = curPageNode.cacheLayer.Strokes.Clone();
            curPageNode.cacheLayer.Strokes.Clear();
            curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
            curPageNode.cacheLayer.Children.Clear();
            PageToolCommand.GetInstance().RefreshPeviewPageThumb();
            // After clearing, the toolbar returns to pen mode: the pen button is checked and Pen
            // reshows the matching layer.
            m_teachingTool.btnPen.IsChecked = true;
            Pen();
            if (removeStrokes != null)
            {
                // Recorded as a Dele action that carries only the removed strokes and no element
                // list.
                TeachingToolCommand.GetInstance().RecorderCollection(null, EnumElementActionType.Dele, null, removeStrokes);
            }

        }

        //返回白板
        public void ReturnWhiteBoard()
        {
            TeachingCommand.fullScreenWin.gridTool.Visibility = Visibility.Visible;//返回白板，显示下方tool
            // Activating the window brings the whiteboard back to the foreground after the tool
            // grid is shown.
            TeachingCommand.fullScreenWin.Activate();
        }

        //选中按钮添加状态
        public void SetSelectBtnIsChecked()
        {
            this.m_teachingTool.btnSelect.IsChecked = true;
        }

        public void SetEraserSelectBtnIsChecked()
        {
            this.m_teachingTool.btnEraser.IsChecked = true;
        }

        //记录当前操作到HistoryActionManager
        public void RecorderCollection(System.Collections.Generic.List<FrameworkElement> operatList, EnumElementActionType elementType, System.Collections.ArrayList parameters = null, StrokeCollection selectedStrokes = null)
        {
            // The node is bound to curPageNode at the time of the call, so later page switches do
            // not change which page it refers to.
            HistoryNode cha = new HistoryNode()
            {
                nodeType = EnumHistoryNodeType.Element,
                element = operatList,
                strokes = selectedStrokes,
                parameters = parameters,
                elementType = elementType,
                curPageNode = curPageNode
            };
            // The node is handed to HistoryActionManager to become part of the undo/redo history.
            HistoryActionManager.GetInstance().ExcuteAddHistoryNodeFull(cha);
        }

        //记录当前操作到HistoryActionManager
        public void RecorderPageCollection(PageNode pagenode, EnumPageActionType pageType, StrokeCollection selectedStrokes = null)
        {
            // Page actions record the affected page and the action type, not the current page.
            HistoryNode cha = new HistoryNode()
            {
                nodeType = EnumHistoryNodeType.Page,
                pageType = pageType,
                curPageNode = pagenode,
            };
            HistoryActionManager.GetInstance().ExcuteAddHistoryNodeFull(cha);
        }

        //颜色修改
        public void PenColorChanged(System.Windows.Media.Brush fillcolor)
        {
            // The color is stored on the palette, so it reflects the current choice, and on both
            // drawing surfaces.
            colorFillSet.fillColor = fillcolor;
            FullScreenManager.GetInstance().pageDrawing.penColor = fillcolor;
            FullScreenManager.GetInstance().pressureDrawing.penColor = fillcolor;
        }

        //styleTool展开收缩菜单
        public void OperateStyleTool()
        {
            ClosePopup();
            CloseMorePop();
            FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();
            // Two-step toggle: the first press hides the border; when the border is already
            // hidden, the tool grid is hidden and the floating restore icon shown, which its click
            // handler reverses.
            if (TeachingCommand.fullScreenWin.border.Visibility == Visibility.Visible)
                TeachingCommand.fullScreenWin.border.Visibility = Visibility.Collapsed;
            else
            {
                TeachingCommand.fullScreenWin.gridTool.Visibility = Visibility.Collapsed;
                TeachingCommand.fullScreenWin.NewbtnHoverWhiteBoardUpBg.Visibility = Visibility.Visible;
            }
            PageToolCommand.GetInstance().ClosePopupPreviewMore();
        }
        //显示/隐藏关闭PPT按钮
        public void ShowClosePPTBtn(bool flag)
        {
            if (flag)
            {
                // On short screens the close-PPT and insert buttons live in the More menu,
                // otherwise on the main toolbar; in either place exactly one of the two is
                // visible.
                if (CommonVariable.s_IsShortScreen)
                {
                    m_teachingTool.menuMore.btnClosePPT.Visibility = Visibility.Visible;
                    m_teachingTool.menuMore.btnInsert.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_teachingTool.btnClosePPT.Visibility = Visibility.Visible;
                    m_teachingTool.btnInsert.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (CommonVariable.s_IsShortScreen)
                {
                    m_teachingTool.menuMore.btnClosePPT.Visibility = Visibility.Collapsed;
                    m_teachingTool.menuMore.btnInsert.Visibility = Visibility.Visible;
                }
                else
                {
                    m_teachingTool.btnClosePPT.Visibility = Visibility.Collapsed;
                    m_teachingTool.btnInsert.Visibility = Visibility.Visible;
                }
            }
        }

        public void ClosePPT()
        {
            // Closes the presentation, restores the insert button and clears the PPT flag, then
            // removes the pages and adds one page at index 0 without a refresh before PPTRefresh.
            PowerPointCommand.GetInstance().PPTClose();
            ShowClosePPTBtn(false);//隐藏关闭PPT按钮
            TeachingCommand.IsPPTShow = false;//设置当前PPT是否播放状态
            //Remove
            PageToolCommand.GetInstance().RemovePage();
            //Add 1page
            PageToolCommand.GetInstance().AddPageNoRefresh(0);//添加一页
            PageToolCommand.GetInstance().PPTRefresh();
            // History is cleared last, so no undo step refers to pages of the closed presentation.
            HistoryActionManager.GetInstance().HistoryNodeFullClear();
        }

    }
}
