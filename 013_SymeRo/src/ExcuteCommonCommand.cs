/*
 * Runs the commands of the whiteboard's common toolbar through a singleton built once around the
 * main window. Button clicks raised inside its Cus_Function panel go through ExcuteCommand, which
 * parses the command name into EnumCommonCmdType, closes the other popups, and then toggles a
 * popup, sets the page command, uploads the course or starts teaching. Starting a course moves
 * every page from PageManager.pageList into TeachingCommand.TeachingPages and rescales it for full
 * screen. PrepareCourse and SwitchMode in Edit mode bring pages back to edit size, using the
 * full-screen page size remembered in oldWidth and oldHeihgt. SetPageSize does the rescaling by
 * computing x and y factors and applying them to each child and ink stroke of a page's cacheLayer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewPage;
using SymeRo.RecoderAction;
using SymeRo.CustomControl;
using SymeRo.SaveOpen;
using SymeRo.CourseMana;
using SymeRo.TeachingModel;
using SymeRo.LoginWin;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using DrawView_CommonLib;
using System.Windows.Media.Animation;
using SymeRo.DrawViewTable;
using SymeRo.TextNode;
using SymeRo.DrawViewFormulas;
using SymeRo.MathFormulas;
using LRSS;

namespace SymeRo
{
    /// <summary>
    /// Command handler for the common toolbar; it is reached only through GetInstance, because the
    /// constructor is private.
    /// </summary>
    public class ExcuteCommonCommand : DrawViewCommand
    {
        /// <summary>
        /// The single shared instance, created lazily by GetInstance under _lock.
        /// </summary>
        private static ExcuteCommonCommand instance = null;
        private static object _lock = new object();
        public Cus_Function cusFunction { get; set; }
        public FormulasMain formulas_window { get; set; }
        /// <summary>
        /// The inner panel of cusFunction; the six popup fields below are taken from it once in the
        /// constructor, so they refer to the same Popup objects the panel shows.
        /// </summary>
        private Cus_CommanFun m_commonFun=null;
        private Popup m_shapePopup = null;
        private Popup m_textPopup = null;
        private Popup m_TablePopup = null;
        private Popup m_MediaPopup = null;
        private Popup m_CourseToolPopup = null;
        /// <summary>
        /// Popup for arranging; besides its own toggle, starting a course closes it explicitly.
        /// </summary>
        private Popup m_Arrange = null;

        /// <summary>
        /// Full-screen page size computed by CalculatePageSize when SwitchMode enters FullScreen,
        /// and read back when SwitchMode returns to Edit. A value of 0 in both means nothing is
        /// stored, and Edit then falls back to 1472 by 828.
        /// </summary>
        private double oldWidth = 0, oldHeihgt = 0;

        /// <summary>
        /// Wires the toolbar into the window, so it needs a non-null window: gridFun, MouseDown and
        /// the layout and shape managers are reached through it right away.
        /// </summary>
        private ExcuteCommonCommand(MainWindow window)
        {
           
            mainWindow = window;
            // One FormulasMain is created here and reused by every OpenFormulas call.
            formulas_window = new FormulasMain();
            cusFunction = new Cus_Function();
            m_commonFun = cusFunction.mainFun;
            m_shapePopup = m_commonFun.popupShape;
            m_textPopup = m_commonFun.popupText;
            m_TablePopup = m_commonFun.popupTable;
            m_MediaPopup = m_commonFun.popupMedia;
            m_CourseToolPopup = m_commonFun.popupCourseTool;
            m_Arrange = m_commonFun.popupArrange;
            // Lets the panel report popup selections back to PopupHandler, passing the chosen item
            // name and the popup type.
            m_commonFun.PopupAction = new Action<string, EnumPopupType>(PopupHandler);
            mainWindow.gridFun.Children.Add(cusFunction);
            // Click is a bubbling routed event, so this single handler receives the Click of every
            // button inside cusFunction that is not marked handled on the way up.
            cusFunction.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(CommonFunHandler));

            // Hands the layout panel to the layout command singleton, passing the window in case
            // that singleton is being created now.
            ExcuteLayoutCommand.GetInstance(mainWindow).layoutFun = cusFunction.layoutFun;

            // The shape manager fills the shape popup's grid.
            ShapeManager.GetInstance().InitShape(m_commonFun.gridShape);

            // Any mouse press on the main window that reaches this handler closes popups and the
            // menu; see MainWindow_MouseDown.
            mainWindow.MouseDown += new MouseButtonEventHandler(MainWindow_MouseDown);
            cusFunction.MouseDoubleClick += new MouseButtonEventHandler(CusFunction_MouseDoubleClick);
        }
        /// <summary>
        /// A double click anywhere on the toolbar panel maximizes the window through the menu
        /// command.
        /// </summary>
        private void CusFunction_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().MaxWindow();
        }
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from building two
        /// instances. The window argument is used only on the call that creates the instance, so
        /// that first call must pass it; later calls can omit it.
        /// </summary>
        public static ExcuteCommonCommand GetInstance(MainWindow window = null)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ExcuteCommonCommand(window);
                }
            }
            return instance;
        }

        /// <summary>
        /// 白板图标等处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonFunHandler(object sender, RoutedEventArgs e)
        {
            // Popups owned by the page-manage command are closed before the toolbar command runs,
            // so only the popup toggled by ExcuteCommand stays open.
            ExcutePageManageCommand.GetInstance().CloseOpenedPopup();
            // The command name from the click is passed as a string, and ExcuteCommand parses it
            // back into EnumCommonCmdType.
            string cmd = GetCmdString(e);
            ExcuteCommand(cmd);
        }

        /// <summary>
        /// 子窗口激发事件程序
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void PopupHandler(string arg1,EnumPopupType arg2)
        {
            // Only the Text popup type is handled; other popup types fall through the switch and
            // do nothing.
            switch (arg2)
            {
                case EnumPopupType.Text:
                    string cmd = GetCmdString(arg1);
                    // The current page shows a cross cursor while it waits for the text box to be
                    // placed.
                    PageManager.GetInstance().curPageNode.Cursor = Cursors.Cross;
                    EnumTextCmdType index = StringToEnum<EnumTextCmdType>(cmd);
                    // HorizontalTextCommand selects horizontal text; any other text command name
                    // selects vertical text.
                    if (index == EnumTextCmdType.HorizontalTextCommand)
                        PageManager.GetInstance().curPageCmd = EnumPageCommand.HTextElement;
                    else
                        PageManager.GetInstance().curPageCmd = EnumPageCommand.VTextElement;
                    break;
            }
        }

        /// <summary>
        /// Closes every open popup, removes the selected tool and resets the main menu. Setting
        /// Handled stops the MouseDown from being routed any further.
        /// </summary>
        private void MainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            PageManager.GetInstance().CloseOpenedPopup();
            PageManager.GetInstance().RemoveSelectedTool();
            ExcuteMenuCommand.GetInstance().mainMenu.Custom();
            e.Handled = true;
        }


        /// <summary>
        /// Parses the command name, closes every popup except the one tied to that command, then
        /// acts on it. Because the command's own popup is skipped when closing, the toggles below
        /// open it if it was closed and close it if it was open. For example, a second click on the
        /// shape button closes the shape popup, and a click on the text button closes the shape
        /// popup and opens the text popup.
        /// </summary>
        public override void ExcuteCommand<T>(T para)
        {
            EnumCommonCmdType cmdtype = StringToEnum<EnumCommonCmdType>(para.ToString());
            // Must run before the switch; the toggles below rely on every other popup already
            // being closed.
            CloseOpenedPopup(cmdtype);
            switch (cmdtype)
            {


                // Course management is handed to the CourseManager singleton.
                case EnumCommonCmdType.CourseManaCommand:
                  
                    CourseManager.GetInstance().CourseManagment();
                    break;
                case EnumCommonCmdType.UploadingCommand:
                   

                    //查看是否联网
                    ExcuteCommonCommand.GetInstance().cusFunction.btnUploading.IsEnabled = false;


                    // Without a connection, a localized message from the Err_NetWork resource is
                    // shown through the dispatcher, and nothing is saved.
                    if (!NetCore.IsConnectedInternet())
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() => 
                        {
                            string br = Application.Current.FindResource("Err_NetWork").ToString();

                            MessageBoxEx.TimeShow(br);
                        }));
                    }
                    else
                    {
                        // When m_Direct_login is set, this command does nothing more here.
                        if (DrawView.GetInstance().m_Direct_login) //登录成功
                        {
                        }
                        else
                        {

                            // Marks the panel before its upload button state is refreshed.
                            ExcuteCommonCommand.GetInstance().cusFunction.IsStory = true;
                            //在直接上传的时候，还是要要判断文件是否存在。
                            ExcuteCommonCommand.GetInstance().cusFunction.btnUploading_IsEnabledChanged();
                            // An opened file with a local address is saved again. The save goes to
                            // m_OpenLocal when that is set; otherwise it goes to the local address
                            // and _IsUploading is set to true.
                            if (!string.IsNullOrEmpty(DrawView.GetInstance().m_openFileNameLoaclAddress))
                            {
                                string m_UploadingPath = "";
                                if (!string.IsNullOrEmpty(DrawView.GetInstance().m_OpenLocal))
                                    m_UploadingPath = DrawView.GetInstance().m_OpenLocal;
                                else
                                {
                                    DrawView.GetInstance()._IsUploading = true;
                                    m_UploadingPath = DrawView.GetInstance().m_openFileNameLoaclAddress;
                                }

                                SaveIwbFile save = new SaveIwbFile();
                                save.SaveFile<DrawViewPage.PageNode>(PageManager.GetInstance().GetPages(), m_UploadingPath);
                            }
                            else
                            {
                                // With no local address, the course is saved under m_OpenLocal and
                                // _IsUploading is false. A name is created only when m_OpenLocal
                                // is empty, so later uploads reuse the same name.
                                DrawView.GetInstance()._IsUploading = false;
                                if (string.IsNullOrEmpty(DrawView.GetInstance().m_OpenLocal))
                                {
                                    // The name is the localized Intime_Course text, a dash, the
                                    // current time formatted as year-month-day-hour-minute-second,
                                    // and the program's file extension.
                                    DrawView.GetInstance().m_OpenLocal = Application.Current.FindResource("Intime_Course").ToString()
                                        + "-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + DrawView._FileExtension;
                                }

                                SaveIwbFile save = new SaveIwbFile();
                                save.SaveFile<DrawViewPage.PageNode>(PageManager.GetInstance().GetPages(), DrawView.GetInstance().m_OpenLocal);
                            }
                        }

                    }
                    break;
                // Starts teaching. The order matters: the edit grid is emptied before the pages
                // are moved, the pages are moved before they are rescaled, and the show starts
                // before the main window is hidden.
                case EnumCommonCmdType.StartCourserCommand:
                    PageManager.GetInstance().RemoveSelectedTool();
                    m_Arrange.IsOpen = false;
                    // Called only for its side effects; the returned instance is not used here.
                    FullScreenManager.GetInstance();
                    // Removes the page shown in the edit view from the edit grid before that page
                    // is moved to the teaching list.
                    PageManager.GetInstance().gridPageEdit.Children.Clear();
                    
                    // Moves every page out of pageList, so SwitchMode below works on
                    // TeachingPages, which then holds the same PageNode objects.
                    CopyPageEdit(PageManager.GetInstance().pageList);
                    // The isSaveInk flag is read only by SetPageSize's Edit branch, so it has no
                    // effect when entering FullScreen.
                    SwitchMode(TeachingCommand.TeachingPages, EnumPageMode.FullScreen, true);
                    // The show starts at page 1.
                    FullScreenManager.GetInstance().StartShow(1);
                    ExcuteMenuCommand.GetInstance().mainMenu.Custom();
                    mainWindow.Hide();
                    
                    {
                        {
                            // Teaching statistics: the lesson counter goes up, the teaching start
                            // and preparation end are both stamped with the current time, and
                            // timing is started through TimeMilliseconds(true).
                            DrawView.GetInstance().Count_TeachingLessons++;//授课次数 
                            DrawView.GetInstance().m_StartTeachingLessons = System.DateTime.Now;
                            DrawView.GetInstance().m_EndPrepareLessons = System.DateTime.Now;
                            DrawView.GetInstance().TimeMilliseconds(true);
                            CourseManager.GetInstance().Preparing();
                            CourseManager.GetInstance().m_isActivate = false;
                            SiderMenuCommand.GetInstance().LoginUser(); 
                        }
                    }
                    break;
                // Text, shape and table commands turn the page into operator mode, toggle their
                // popup and set the matching page command.
                case EnumCommonCmdType.TextCommand:
                    PageManager.GetInstance().SetPageNodeToOperator(true);
                    m_textPopup.IsOpen = !(m_textPopup.IsOpen);
                    // The cursor is set for horizontal text by default; PopupHandler can still
                    // switch the command to vertical text.
                    CursouManager.GetInstance().SetCursor(PageManager.GetInstance().curPageNode, EnumPageCommand.HTextElement);
                    PageManager.GetInstance().curPageCmd = EnumPageCommand.HTextElement;
                    break;
                case EnumCommonCmdType.ShapeCommand:
                    PageManager.GetInstance().SetPageNodeToOperator(true);
                    m_shapePopup.IsOpen = !(m_shapePopup.IsOpen);
                    PageManager.GetInstance().curPageCmd = EnumPageCommand.ShapeElement;
                    break;
                // Media only toggles its popup and leaves curPageCmd as it was.
                case EnumCommonCmdType.MediaCommand:
                    PageManager.GetInstance().SetPageNodeToOperator(true);
                    m_MediaPopup.IsOpen = !(m_MediaPopup.IsOpen);
                    break;
                // Mind map only switches the page to operator mode.
                case EnumCommonCmdType.MindMapCommand:
                    PageManager.GetInstance().SetPageNodeToOperator(true);
                    break;
                case EnumCommonCmdType.TableCommand:
                    PageManager.GetInstance().SetPageNodeToOperator(true);
                    m_TablePopup.IsOpen = !(m_TablePopup.IsOpen);
                    PageManager.GetInstance().curPageCmd = EnumPageCommand.TableElement;
                    break;
                case EnumCommonCmdType.CourseToolCommand:
                    m_CourseToolPopup.IsOpen = !(m_CourseToolPopup.IsOpen);
                    break;
                // Course resource has no action here, but it still closes every popup, because
                // CloseOpenedPopup runs before the switch.
                case EnumCommonCmdType.CourseResourceCommand:
                    break;
                case EnumCommonCmdType.ArrangeCommand:
                    m_Arrange.IsOpen = !(m_Arrange.IsOpen);
                    break;
            }
        }
        /// <summary>
        /// Loads the current edit string into the single formulas window, then blocks in ShowDialog
        /// until that window closes.
        /// </summary>
        public void OpenFormulas()
        {
            formulas_window.SetEditStr();
            formulas_window.ShowDialog();
        }
        /// <summary>
        /// 隐藏其它被打开的svg窗口
        /// </summary>
        /// <param name="command">指定某个命令，让该命令对应的窗口不被设置</param>
        public void CloseOpenedPopup(EnumCommonCmdType command)
        {
            // Six independent switches, one per popup, each closing its popup unless the command
            // owns it. A command that owns none of the six, such as UploadingCommand, closes all
            // of them.
            switch (command)
            {
                case EnumCommonCmdType.ShapeCommand:
                    break;
                default:
                    m_shapePopup.IsOpen = false;
                    break;
            }
            switch (command)
            {
                case EnumCommonCmdType.TextCommand:
                    break;
                default:
                    m_textPopup.IsOpen = false;
                    break;
            }
            switch (command)
            {
                case EnumCommonCmdType.TableCommand:
                    break;
                default:
                    m_TablePopup.IsOpen = false;
                    break;
            }
            switch (command)
            {
                case EnumCommonCmdType.ArrangeCommand:
                    break;
                default:
                    m_Arrange.IsOpen = false;
                    break;
            }
            switch (command)
            {
                case EnumCommonCmdType.MediaCommand:
                    break;
                default:
                    m_MediaPopup.IsOpen = false;
                    break;
            }
            switch (command)
            {
                case EnumCommonCmdType.CourseToolCommand:
                    break;
                default:
                    m_CourseToolPopup.IsOpen = false;
                    break;
            }
        }


        /// <summary>
        /// Closes all six popups and resets the main menu without any exception; the IsOpen checks
        /// write only to popups that are open.
        /// </summary>
        public void CloseOpenedPopup()
        {
            //隐藏菜单
            ExcuteMenuCommand.GetInstance().mainMenu.Custom();
            if (m_shapePopup.IsOpen == true)
            {

                m_shapePopup.IsOpen = false;
            }
            if (m_textPopup.IsOpen == true)
            {
                m_textPopup.IsOpen = false;
            }
            if (m_TablePopup.IsOpen == true)
            {

                m_TablePopup.IsOpen = false;
            }
            if (m_Arrange.IsOpen == true)
            {
                m_Arrange.IsOpen = false;
            }
            if (m_MediaPopup.IsOpen == true)
            {
                m_MediaPopup.IsOpen = false;
            }
            if (m_CourseToolPopup.IsOpen == true)
            {
                m_CourseToolPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Returns from teaching to editing. The index is 1-based, so index 3 shows pageList[2].
        /// Pages are resized to the edit size first, then one page is placed in the edit grid and
        /// turned to.
        /// </summary>
        public void PrepareCourse(int index, bool isSaveInk)
        {

            ObservableCollection<PageNode> pageList = PageManager.GetInstance().pageList;
            // Uses the full-screen size stored by SwitchMode when teaching started, or 1472 by 828
            // if none is stored.
            SwitchMode(pageList, EnumPageMode.Edit, isSaveInk);

            try
            {
                // An index outside 1..Count, or a page that already has a parent, throws here; the
                // exception is caught and the method carries on.
                PageManager.GetInstance().gridPageEdit.Children.Add(pageList[index - 1]);
            }
            catch (Exception ex)
            {

            }

            // The undo history is cleared after the size change, so undo in edit mode starts
            // empty.
            HistoryActionManager.GetInstance().HistoryNodeClear();
            PageManager.GetInstance().PageTurning(index);
            // Shows and activates the main window again; starting a course hid it.
            mainWindow.Show();
            mainWindow.Activate();
        }
        /// <summary>
        /// Chooses the reference size for the target mode and hands it to SetPageSize for each
        /// page. The locals oldWidth and oldHeight hide the fields of the same names, so the fields
        /// are reached only through this.
        /// </summary>
        public void SwitchMode(ObservableCollection<PageNode> pageList, EnumPageMode mode, bool isSaveInk)
        {
            double oldWidth = 0, oldHeight = 0;

            switch (mode)
            {
                case EnumPageMode.Edit:
                    // The stored full-screen size is used if either dimension is non-zero.
                    if (this.oldHeihgt != 0 || this.oldWidth != 0)
                    {
                        oldWidth = this.oldWidth;
                        oldHeight = this.oldHeihgt;
                    }
                    else
                    {
                        oldWidth = 1472;
                        oldHeight = 828;
                    }

                    SelectToolManager.GetInstance().InsertAction();
                    break;
                // In FullScreen the first page's ratio decides the size stored for the later
                // return to Edit, so a non-empty list is required. A ratio that is neither 16:9
                // nor 4:3 leaves both fields at 0, and the next switch to Edit uses 1472 by 828.
                case EnumPageMode.FullScreen:
                    this.oldWidth = 0;
                    this.oldHeihgt = 0;
                    PageSizeParameter parameter;
                    switch (pageList[0].pageRation)
                    {
                        case EnumPageRatio.Ration_169:
                            parameter = new PageSizeParameter { width = mainWindow.Width, height = mainWindow.Height, ratioWidth = 16, ratioHeight = 9 };
                            ExcutePageManageCommand.GetInstance().CalculatePageSize(parameter, out this.oldWidth, out this.oldHeihgt);
                            break;
                        case EnumPageRatio.Ratio_43:
                            parameter = new PageSizeParameter { width = mainWindow.Width, height = mainWindow.Height, ratioWidth = 4, ratioHeight = 3 };
                            ExcutePageManageCommand.GetInstance().CalculatePageSize(parameter, out this.oldWidth, out this.oldHeihgt);
                            break;
                    }

                    // In full screen every page is sized to the screen bounds held in
                    // CommonVariable.
                    oldWidth = CommonVariable.s_boundWidth;
                    oldHeight = CommonVariable.s_boundHeight;

                    SelectToolManager.GetInstance().DeleteAction();
                    break;
            }
            // Each page is rescaled with the same reference size; the scale factor still comes
            // from each page's own width and height in SetPageSize.
            foreach (var item in pageList)
                SetPageSize(item, mode, oldWidth, oldHeight, isSaveInk);
            
        }
        /// <summary>
        /// Lighter full-screen resize used by SetFullMode. It sets no Width, Height or page size on
        /// the node; it only shows the cache layer and the full-screen bottom canvas and scales
        /// children by bounds divided by the given size. For example, a given width of 960 with a
        /// bound width of 1920 gives scaleX = 2. A width of 0 makes the double division infinite.
        /// </summary>
        public void SetPageSize(PageNode item, double oldWidth, double oldHeight)
        {
            double scaleX = 1, scaleY = 1;
            item.curPageMode = EnumPageMode.FullScreen;
            item.cacheLayer.Visibility = Visibility.Visible;
            item.fullBottomCanvas.Visibility = Visibility.Visible;

            scaleX = CommonVariable.s_boundWidth/oldWidth;
            scaleY = CommonVariable.s_boundHeight/oldHeight;


            foreach (var child in item.cacheLayer.Children)
            {
                if (child is ShapeBase)
                {
                    ((ShapeBase)child).ScaleTransform(scaleX, scaleY, 0);

                }
                else if (child is TextBoxNode)
                {
                    TextBoxNode textNode = child as TextBoxNode;

                    // A text box whose text is empty once the default text is removed is hidden,
                    // but it is still scaled.
                    if (string.IsNullOrEmpty(textNode.strText.Replace(DrawViewHelper.DefaultText, "")))
                    {
                        textNode.Visibility = Visibility.Hidden;
                    }
                    textNode.ScaleTransform(scaleX, scaleY, 0);

                }
                else if (child is ImageNode)
                {
                    ((ImageNode)child).ScaleTransform(scaleX, scaleY, 0);
                }
                else if (child is VideoNode)
                {
                    ((VideoNode)child).ScaleTransform(scaleX, scaleY, 0);
                }

                else if (child is FlashNode)
                {
                    ((FlashNode)child).ScaleTransform(scaleX, scaleY, 0);
                }
                else if (child is TextTableNode)
                {
                    TextTableNode tableNode = child as TextTableNode;
                    tableNode.ScaleTransform(scaleX, scaleY, 1);
                }
            }
        }

        /// <summary>
        /// Computes the full-screen size for this page's ratio and scales its children to fit the
        /// screen bounds. If the ratio matches neither case, newWidth and newHeight stay 0 when
        /// passed on.
        /// </summary>
        public void SetFullMode(PageNode pagenode)
        {
            double newWidth = 0, newHeight = 0;
            PageSizeParameter parameter;
            switch (pagenode.pageRation)
            {
                case EnumPageRatio.Ration_169:
                    parameter = new PageSizeParameter { width = mainWindow.Width, height = mainWindow.Height, ratioWidth = 16, ratioHeight = 9 };
                    ExcutePageManageCommand.GetInstance().CalculatePageSize(parameter, out newWidth, out newHeight);
                    break;
                case EnumPageRatio.Ratio_43:
                    parameter = new PageSizeParameter { width = mainWindow.Width, height = mainWindow.Height, ratioWidth = 4, ratioHeight = 3 };
                    ExcutePageManageCommand.GetInstance().CalculatePageSize(parameter, out newWidth, out newHeight);
                    break;
            }
            SetPageSize(pagenode, newWidth, newHeight);
           
        }

        /// <summary>
        /// 获取坐标值
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPosition"></param>
        /// <param name="yPosition"></param>
        private void GetPosition(FrameworkElement element, out double xPosition, out double yPosition)
        {
            // The parent is matched by its exact type name, so only a parent whose runtime type is
            // named InkCanvas takes the InkCanvas attached properties; any other parent uses
            // Canvas.Left and Canvas.Top.
            if (element.Parent != null && element.Parent.GetType().Name == "InkCanvas")
            {
                xPosition = InkCanvas.GetLeft(element);
                yPosition = InkCanvas.GetTop(element);
            }
            else
            {
                xPosition = Canvas.GetLeft(element);
                yPosition = Canvas.GetTop(element);
            }
        }


        /// <summary>
        /// 按序复制IninkCanvas上的InkCanvasNodeBace派生的所有子元素到IinkCanvas容器中去
        /// </summary>
        /// <param name="canvas">用于复制的源IninkCanvas</param>
        /// <param name="inkCanvas">复制到的目标IningCanvas</param>
        /// <param name="isTool">是否是Toolcanvas,只限用于Toolcanvas</param>
        /// <returns></returns>
        public InkCanvas CopyElementInkCanvas(InkCanvas canvas, InkCanvas inkCanvas, bool isTool = false)
        {
            // Despite the summary, children are read from inkCanvas, the second argument, and
            // clones are added to canvas, the first argument, which is also the instance returned.
            // Children of types not listed, and Paths whose parent is not a ShapeBase, are
            // skipped.
            FrameworkElement el = null;
            foreach (FrameworkElement child in inkCanvas.Children)
            {
                FrameworkElement old = child;
                // A Path child stands for its ShapeBase parent, so the shape that owns it is
                // cloned instead.
                if (old is ShapeBase || old is Path)
                {
                    ShapeBase shape = old as ShapeBase;
                    if (old is Path)
                    {
                        old = shape = (old.Parent as ShapeBase); //areas  中不能有重复的对象
                    }

                    // A LineNode is rebuilt from its stroke, fill and start point, given the end
                    // style, and drawn to the old end point, instead of using CloneElement.
                    if (shape is LineNode)
                    {
                        ShapeParameter shapeParam = new ShapeParameter();
                        shapeParam.container = shape.container;
                        shapeParam.startPoint = shape.startPoint;
                        shapeParam.strokeWidth = shape.strokeWidth;
                        shapeParam.strokeColor = shape.strokeColor;
                        shapeParam.fillColor = shape.fillColor;
                        el = new LineNode(shapeParam);
                        (el as LineNode).endTopStyle = (shape as LineNode).endTopStyle;
                        (el as LineNode).DrawShape(shape.endPoint);
                    }
                    else if (shape != null)
                        el = shape.CloneElement(shape);
                    else
                        el = null;
                }
                else if (old is ImageNode)
                {
                    ImageNode img = old as ImageNode;
                    el = img.ImageClone(img);
                }
                else if (old is AudioNode)
                {
                    AudioNode audio = old as AudioNode;
                    el = audio.Clone(audio);
                }
                else if (old is VideoNode)
                {
                    VideoNode video = old as VideoNode;
                    el = video.Clone(video);
                }
                else if (old is FlashNode)
                {
                    FlashNode flash = old as FlashNode;
                    el = flash.Clone(flash);
                }
                else if (old is TextBoxNode)
                {
                    TextBoxNode text = old as TextBoxNode;
                    // The isTool flag is passed only to text box clones.
                    el = text.CloneText(text, isTool);
                }
                else if (old is TextTableNode)
                {
                    TextTableNode table = old as TextTableNode;
                    el = table.CloneText(table);
                }
                else
                {
                    el = null;
                }

                if (el != null)
                {
                    canvas.Children.Add(el);
                }
            }

            return canvas;
        }

        /// <summary>
        /// Rescales one page between the edit size and the screen bounds. In FullScreen the factor
        /// is bounds divided by the page's own size; in Edit it is the new size divided by bounds.
        /// For example, with bounds of 1920 by 1080 and a page of 1472 by 828, going to full screen
        /// scales by 1920/1472, about 1.304, and coming back scales by 1472/1920, about 0.767, so
        /// the round trip comes back to 1.
        /// </summary>
        public void SetPageSize(PageNode item, EnumPageMode mode, double newWidth, double newHeight, bool isSaveInk)
        {
            double scaleX = 1, scaleY = 1;
           

            if (mode == EnumPageMode.FullScreen)
            {
                // Both branches resize PageManager's current page node, not item, so every call in
                // SwitchMode's loop writes the same node.
                PageManager.GetInstance().curPageNode.Width = newWidth;
                PageManager.GetInstance().curPageNode.Height = newHeight;
                item.curPageMode = EnumPageMode.FullScreen;
                item.bottomCanvas.Visibility = Visibility.Hidden;
                item.fullBottomCanvas.Visibility = Visibility.Visible;

                scaleX = CommonVariable.s_boundWidth / item.pageWidth;
                scaleY = CommonVariable.s_boundHeight / item.pageHeight;

                // Zoom and pan from any earlier full-screen session are reset before the show.
                item.m_ShortCutScale = 1;
                item.m_RoamPoint = new Point(0, 0);
            }
            else if (mode == EnumPageMode.Edit)
            {
                PageManager.GetInstance().curPageNode.Width = newWidth;
                PageManager.GetInstance().curPageNode.Height = newHeight;
                item.curPageMode = EnumPageMode.Edit;
                item.bottomCanvas.Visibility = Visibility.Visible;
                item.fullBottomCanvas.Visibility = Visibility.Hidden;

                scaleX = newWidth / CommonVariable.s_boundWidth;
                scaleY = newHeight / CommonVariable.s_boundHeight;

            }

            if (mode == EnumPageMode.FullScreen)
            {
                // The full-screen canvas takes the edit background before the edit canvas stays
                // hidden.
                item.fullBottomCanvas.Background = item.bottomCanvas.Background;
                foreach (var child in item.cacheLayer.Children)
                {
                    if (child is ShapeBase)
                    {
                        // Arrow and line end points are updated with SetStartEnd before the
                        // shape's own ScaleTransform.
                        if (child is ArrowNode)
                        {
                            ((ArrowNode)child).SetStartEnd(scaleX, scaleY);
                        }
                        if (child is LineNode)
                        {
                            ((LineNode)child).SetStartEnd(scaleX, scaleY);
                        }
                        ((ShapeBase)child).ScaleTransform(scaleX, scaleY, 0);

                    }
                    else if (child is TextBoxNode)
                    {
                        TextBoxNode textNode = child as TextBoxNode;
                        // Inside this branch the mode is always FullScreen, so text boxes holding
                        // only the default text are hidden and the rest keep their visibility;
                        // text boxes are then disabled so they cannot be edited during the show.
                        if (mode == EnumPageMode.FullScreen)
                        {
                            if (string.IsNullOrEmpty(textNode.strText.Replace(DrawViewHelper.DefaultText, "")))
                            {
                                textNode.Visibility = Visibility.Hidden;
                            }
                        }
                        else
                        {
                            textNode.Visibility = Visibility.Visible;
                        }
                            

                        textNode.ScaleTransform(scaleX, scaleY, 0);
                        textNode.IsEnabled = false;

                    }
                    else if (child is ImageNode)
                    {
                        ((ImageNode)child).ScaleTransform(scaleX, scaleY, 0);
                    }
                    else if (child is VideoNode)
                    {
                        var video = child as VideoNode;
                        ((VideoNode)child).ScaleTransform(video, scaleX, scaleY, 0);
                    }

                    else if (child is FlashNode)
                    {
                        var flash = child as FlashNode;
                        ((FlashNode)child).ScaleTransform(flash, scaleX, scaleY, 0);
                    }
                    else if (child is AudioNode)
                    {
                        ((AudioNode)child).ScaleTransform(scaleX, scaleY, 0);
                    }
                    else if (child is TextTableNode)
                    {
                        TextTableNode tableNode = child as TextTableNode;
                        tableNode.ScaleTransform(scaleX, scaleY, 1);
                        tableNode.IsEnabled = false;
                    }
                    else if (child is FormulasNode)
                    {
                        FormulasNode tableNode = child as FormulasNode;
                        tableNode.ScaleTransform(scaleX, 0);
                    }

                    // A child that matches an entry's AnimationKey in curElementsAnimation starts
                    // hidden in full screen.
                    if (item.curElementsAnimation != null && item.curElementsAnimation.Find(o => o.AnimationKey==child as AnimationBase) != null)
                    {
                        (child as AnimationBase).Visibility = Visibility.Hidden;
                    }
                }
                // Ink strokes are scaled about the origin (0, 0), matching the top-left origin of
                // the canvas coordinates. Passing false to Stroke.Transform leaves the stylus tip
                // shape unchanged, so stroke thickness is not scaled.
                foreach (var child in item.cacheLayer.Strokes)
                {
                    Matrix matrix = new Matrix();
                    double c1x = 0, c1y = 0;
                    matrix.ScaleAt(scaleX, scaleY, c1x, c1y);
                    child.Transform(matrix, false);
                }
            }
            else if (mode == EnumPageMode.Edit && isSaveInk)
            {
                // The teaching node first undoes the page's pan, then scales by the stored
                // m_ShortCutScale, and only then are children scaled back down.
                FullScreenManager.GetInstance().teachingPageNode.UnRoam(item);
                FullScreenManager.GetInstance().teachingPageNode.ScaleTransform(item.m_ShortCutScale, item);
                foreach (var child in item.cacheLayer.Children)
                {
                    // Here ScaleTransform runs before SetDownSize, the reverse of the full-screen
                    // order.
                    if (child is ShapeBase)
                    {
                        ((ShapeBase)child).ScaleTransform(scaleX, scaleY, 0);

                        if (child is ArrowNode)
                            ((ArrowNode)child).SetDownSize(scaleX, scaleY);
                        if (child is LineNode)
                        {
                            ((LineNode)child).SetDownSize(scaleX, scaleY);
                        }
                    }
                    else if (child is TextBoxNode)
                    {
                        TextBoxNode textNode = child as TextBoxNode;
                        // Inside this branch the mode is always Edit, so every text box becomes
                        // visible and enabled again, including those hidden for holding only
                        // default text.
                        if (mode == EnumPageMode.FullScreen)
                        {
                            if (string.IsNullOrEmpty(textNode.strText.Replace(DrawViewHelper.DefaultText, "")))
                            {
                                textNode.Visibility = Visibility.Hidden;
                            }
                        }
                        else
                        {
                            textNode.Visibility = Visibility.Visible;
                        }
                        
                        textNode.ScaleTransform(scaleX, scaleY, 0);
                        textNode.IsEnabled = true;

                    }
                    else if (child is ImageNode)
                    {
                        ((ImageNode)child).ScaleTransform(scaleX, scaleY, 0);
                    }
                    else if (child is VideoNode)
                    {
                        var video = child as VideoNode;
                        ((VideoNode)child).ScaleTransform(video, scaleX, scaleY, 0);
                    }

                    else if (child is FlashNode)
                    {
                        var flash = child as FlashNode;
                        ((FlashNode)child).ScaleTransform(flash, scaleX, scaleY, 0);
                    }
                    else if (child is AudioNode)
                    {
                        ((AudioNode)child).ScaleTransform(scaleX, scaleY, 0);
                    }
                    else if (child is TextTableNode)
                    {
                        TextTableNode tableNode = child as TextTableNode;
                        tableNode.ScaleTransform(scaleX, scaleY, 1);
                        tableNode.IsEnabled = true;
                    }
                    else if (child is FormulasNode)
                    {
                        FormulasNode tableNode = child as FormulasNode;
                        tableNode.ScaleTransform(scaleX, 0);
                    }
                }
                // Strokes are scaled back about the same origin used when entering full screen.
                foreach (var child in item.cacheLayer.Strokes)
                {
                    Matrix matrix = new Matrix();

                    matrix.ScaleAt(scaleX, scaleY, 0, 0);
                    child.Transform(matrix, false);
                }
            }
           
            // The page's own size is set in every mode, including Edit without isSaveInk.
            item.SetPageSize(newWidth, newHeight);
        }
        /// <summary>
        /// Moves the PageNode objects themselves, not copies, from the given collection into a new
        /// TeachingPages collection, marks each one FullScreen and gives it a preview thumbnail.
        /// The given collection ends empty.
        /// </summary>
        public void CopyPageEdit(ObservableCollection<PageNode> pagesCollection)
        {
            TeachingCommand.TeachingPages = new ObservableCollection<PageNode>();
            int i = 0;
            PageToolCommand.GetInstance().CleraPreviewPageThumb();
            for (i = 0; i < pagesCollection.Count; i++)
            {
                // Always takes the first remaining page; the i-- below keeps i at 0, so with 3
                // pages the loop runs 3 times and stops when Count reaches 0.
                PageNode pagenode = pagesCollection[0];
                //重新放置
                pagenode.curPageMode = EnumPageMode.FullScreen;
                pagesCollection.Remove(pagenode);
                TeachingCommand.TeachingPages.Add(pagenode);


                pagenode.InitPageThumb(pagenode.pageIndex);
                PageToolCommand.GetInstance().AddPreviewPageThumb(pagenode.pagePreviewThumb);

                // The preview thumbnail gets a clone of the edit thumbnail's content, not a shared
                // reference.
                pagenode.pagePreviewThumb.contentSource = pagenode.pageThumb.contentSource.Clone();

                i--;

            }


            // The full-screen border is hidden once all pages are moved.
            FullScreenManager.GetInstance().HideBorder();
        }
        /// <summary>
        /// Rebuilds the edit page list from the given pages. pageList is cleared first, so the
        /// argument must be a different collection, such as TeachingPages.
        /// </summary>
        public void CopyPageFullScreen(ObservableCollection<PageNode> pagesCollection)
        {
            PageManager.GetInstance().pageList.Clear();
            PageManager.GetInstance().ClearPageThumb();

            foreach (PageNode node in pagesCollection)
            {
                // Each page in edit mode is a new PageNode built from the full-screen node; the
                // mode change to Edit is set on the source node, not on the new one.
                PageNode node1 = new PageNode(node, node.pageIndex, 4);
                node.curPageMode = EnumPageMode.Edit;
                PageManager.GetInstance().pageList.Add(node1);
                node1.InitPageThumb();
                ExcutePageManageCommand.GetInstance().pageManage.wrpnlpageThumb.Children.Add(node1.pageThumb);

                // The edit thumbnail takes a clone of the full-screen preview thumbnail's content.
                node1.pageThumb.contentSource = node.pagePreviewThumb.contentSource.Clone();
            }

        }
    }
}
