/*
 * Base class for the full-screen teaching commands. Its static members hold state shared across
 * instances: the full-screen window, the collection of teaching pages, the current page number,
 * the PowerPoint-show flag and the saved flag. TeachingCtrlHandler receives button clicks, turns
 * the clicked element's name into an EnumTeachingCommand and forwards it to the singleton command
 * object for that group. ReturnPreCourse tears down the full-screen view and calls SaveInk, which
 * moves the teaching pages back into the page manager and returns to course preparation. Exit
 * records usage statistics and ends the process, optionally after an export, and SavePPT and
 * SavePDF build a presentation or a PDF from a folder of images.
 */
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 教学内容绘制命令监管类
    /// </summary>
    public abstract class TeachingCommand : DrawViewCommand
    {
        /// <summary>
        /// Concrete subclasses must override this to set up their controls from a parameter of any
        /// type.
        /// </summary>
        public abstract void InitContrlInfo<T>(T para);

        /// <summary>
        /// Concrete subclasses must override this to carry out one command; TeachingCtrlHandler
        /// calls ExcuteCommand on several singleton command objects, picking one per command group.
        /// </summary>
        public abstract void ExcuteCommand(EnumTeachingCommand cmd);

        #region Fields
        //全屏窗体对象
        public static FullScreenWin fullScreenWin { get; set; }
        //当前教学页的页号
        public static int curPageIndex { get; set; }
        //当前教学页对象集合
        public static ObservableCollection<PageNode> TeachingPages { get; set; }
        //获取当前教学页对象
        public PageNode curPageNode
        {
            // Matches on each page's own pageIndex field rather than its position in the
            // collection, and returns null when no page matches; reading it before TeachingPages
            // is assigned throws.
            get { return TeachingPages.FirstOrDefault(o => o.pageIndex == curPageIndex); }
        }
        //判断PPT放映是否开启
        private static bool isPPTShow = false;
        /// <summary>
        /// Setting this flag also syncs the full-screen window. When a PowerPoint show starts, the
        /// window becomes topmost and new-page preview is switched off. When the show stops,
        /// topmost is cleared, preview is switched back on and IsNextAddPage is reset to false.
        /// With no full-screen window yet, only the flag is stored.
        /// </summary>
        public static bool IsPPTShow
        {
            get { return isPPTShow; }
            set
            {
                isPPTShow = value;
                if (fullScreenWin != null)
                {
                    fullScreenWin.Topmost = isPPTShow;
                    PageToolCommand.GetInstance().PreviewNewPageState(!isPPTShow);
                    if (!isPPTShow)
                    {
                        PageToolCommand.GetInstance().IsNextAddPage = false;
                    }
                }
            }
        }
        /// <summary>
        /// Starts true; Exit reads it to choose between quitting at once and first asking the user
        /// whether to save.
        /// </summary>
        public static bool isSave = true;
        #endregion
        //储存页面状态
        public bool IsBtnClick;
        private InsertType inreType;
        protected TeachingCommand()
        {
            IsBtnClick = false;
        }

        //截取字符串,返回类型
        public string GetStrCommand(string str)
        {
            string m_str = string.Empty;
            // Drops the first three characters and appends "Command", so an element named
            // "btnUndo" becomes "UndoCommand", the form the enum names use; a name of exactly
            // three characters gives just "Command", and a shorter one makes Substring throw.
            m_str = str.Substring(3)+"Command";
            return m_str;
        }

        /// <summary>
        /// 教学界面通用事件处理句柄
        /// </summary>
        public void TeachingCtrlHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stays true while the command runs and is set back to false after the try/catch,
                // also when an exception was caught and logged.
                IsBtnClick = true;
                // Any selection border on the teaching page is cleared before the command is
                // carried out.
                FullScreenManager.GetInstance().teachingPageNode.ClearSelectedBorder();
                string elementName = GetElementName(e);     //获取事件名
                if (String.IsNullOrEmpty(elementName)) return;
                // Elements whose name starts with "Cmd_Page" and carry a Tag open that Tag's text
                // as the address of a new WebGameWinow; processing then still continues into the
                // command parsing below.
                if (elementName.IndexOf("Cmd_Page") == 0)
                {
                    FrameworkElement element = e.OriginalSource as FrameworkElement;
                    if (element != null && element.Tag != null)
                    {
                        WebGameWinow webGameWinow = new WebGameWinow();
                        webGameWinow.chuangeurl(element.Tag.ToString());
                        webGameWinow.Show();
                    }
                }
                // The element name becomes an enum name here, e.g. "btnRedo" gives "RedoCommand",
                // which is then parsed into EnumTeachingCommand.
                string strCommand = GetStrCommand(elementName);
                EnumTeachingCommand enumCommand = StringToEnum<EnumTeachingCommand>(strCommand); //获取枚举
                // Open popups are closed before dispatch; MenuToolCommand.ClosePopup is given the
                // command being run.
                PageToolCommand.GetInstance().ClosePopupPreviewMore();
                MenuToolCommand.GetInstance().ClosePopup(enumCommand);
                // The More popup stays open for undo and redo; every other command closes it
                // first.
                if (enumCommand != EnumTeachingCommand.RedoCommand && enumCommand != EnumTeachingCommand.UndoCommand)
                    TeachingToolCommand.GetInstance().CloseMorePop();
                // Each group of cases forwards the command to one singleton: menu entries to
                // MenuToolCommand, toolbar actions to TeachingToolCommand, paging to
                // PageToolCommand and side-menu entries to SiderMenuCommand, while the
                // split-screen commands open a dialog here. A command value with no case does
                // nothing.
                switch (enumCommand)
                {
                    #region 菜单操作按钮事件
                    //打开菜单按钮
                    case EnumTeachingCommand.MenuCommand:
                    //打开收藏
                    case EnumTeachingCommand.MenuCollectionCommand:
                    //打开设置
                    case EnumTeachingCommand.MenuSetCommand:
                    //打开帮助
                    case EnumTeachingCommand.MenuHelpCommand:
                    //退出当前课件
                    case EnumTeachingCommand.MenuReturnPreCourseCommand:
                    //新建课件
                    case EnumTeachingCommand.MenuNewCourseCommand:
                    //打开课件操作
                    case EnumTeachingCommand.MenuOpenCommand:
                    //打开ppt
                    case EnumTeachingCommand.MenuOpenPPTCommand:
                    //打开PDF
                    case EnumTeachingCommand.MenuOpenPDFCommand:
                    //插入菜单键
                    case EnumTeachingCommand.MenuInsertCommand:
                    //保存当前课件
                    case EnumTeachingCommand.MenuSaveCommand:
                    //另存为操作
                    case EnumTeachingCommand.MenuSaveAsCommand:
                    //另存为图片
                    case EnumTeachingCommand.MenuExportCommand:
                    //打开云课堂
                    case EnumTeachingCommand.MenuCloudCommand:
                    //打开桌面菜单
                    case EnumTeachingCommand.DeskTopCommand:
                    //打开工具箱按钮
                    case EnumTeachingCommand.ToolBoxCommand:
                    //打开资料库
                    case EnumTeachingCommand.ReferenceCommand:
                        MenuToolCommand.GetInstance().ExcuteCommand(enumCommand);
                        break;
                    //退出应用
                    case EnumTeachingCommand.MenuExitCommand:
                        // Exit can end the process, and in that case nothing after it in this
                        // handler runs.
                        Exit();
                        break;
                    //插入
                    case EnumTeachingCommand.InsertCommand:
                        MenuToolCommand.GetInstance().ExcuteCommand(enumCommand);
                        break;
                    #endregion

                    #region 教学工具栏事件按钮
                    //锁定按钮
                    case EnumTeachingCommand.LockCommand:
                    //选择按钮
                    case EnumTeachingCommand.SelectCommand:
                    //关闭ppt的放映
                    case EnumTeachingCommand.ClosePPTCommand:
                    //撤销上一步批注操作
                    case EnumTeachingCommand.UndoCommand:
                    //撤销上一步撤销操作
                    case EnumTeachingCommand.RedoCommand:
                    //打开更多菜单
                    case EnumTeachingCommand.MoreCommand:
                    //打开其它窗体
                    case EnumTeachingCommand.OtherWinCommand:
                        TeachingToolCommand.GetInstance().ExcuteCommand(enumCommand);
                        break;
                    //画笔按钮
                    case EnumTeachingCommand.PenCommand:
                    //橡皮按钮
                    case EnumTeachingCommand.EraserCommand:
                        // Pen and eraser buttons carry the drawing type in their Tag.
                        strCommand = GetElementTag(e).ToString();
                        // The Tag text is parsed into EnumTeachingType and passed as a second
                        // argument, so a single Pen or Eraser command can carry which kind of pen
                        // or eraser was chosen.
                        EnumTeachingType state = StringToEnum<EnumTeachingType>(strCommand);
                        TeachingToolCommand.GetInstance().ExcuteCommand(enumCommand, state);
                        break;
                    #endregion

                    #region 教学页码事件处理
                    //打开页面设置
                    case EnumTeachingCommand.PageSetCommand:
                    //打开前一页
                    case EnumTeachingCommand.PreviousPageCommand:
                    //打开页码管理
                    case EnumTeachingCommand.PageIndexCommand:
                    //打开下一页
                    case EnumTeachingCommand.NextPageCommand:
                        PageToolCommand.GetInstance().ExcuteCommand(enumCommand);
                        break;
                    #endregion

                    #region 教学工具按钮事件
                    //投影仪
                    case EnumTeachingCommand.ProjectorLampCommand:
                    //展台
                    case EnumTeachingCommand.PlatePlateCommand:
                    //遮罩
                    case EnumTeachingCommand.ShadeCommand:
                    //计时器
                    case EnumTeachingCommand.ClockCommand:
                    //截图
                    case EnumTeachingCommand.ScreenshotCommand:
                    //直尺
                    case EnumTeachingCommand.RulerCommand:
                    //三角板
                    case EnumTeachingCommand.SetSquareCommand:
                    //量角器
                    case EnumTeachingCommand.AmountSquareCommand:
                    //圆规
                    case EnumTeachingCommand.CompassesCommand:
                    //视频展台
                    case EnumTeachingCommand.VisualPresenterCommand:
                    //化学3D
                    case EnumTeachingCommand.ChemistryCommand:
                    //古诗词
                    case EnumTeachingCommand.AncientCommand:
                    //便利贴
                    case EnumTeachingCommand.NoteCommand:
                    //快速投票
                    case EnumTeachingCommand.QuickVoteCommand:
                    //数学公式类
                    case EnumTeachingCommand.FormulasCommand:
                    //数学函数
                    case EnumTeachingCommand.MathFunctionCommand:
                    //金山词霸
                    case EnumTeachingCommand.BengalDictCommand:
                    //物理2D类
                    case EnumTeachingCommand.PhysicsCommand:
                    //化学2D类
                    case EnumTeachingCommand.ChemistrysCommand:
                    //物理2.0
                    case EnumTeachingCommand.ScreenTranscribeCommand:
                    //酒精灯
                    case EnumTeachingCommand.AlcoholLampCommand:
                    //电路
                    case EnumTeachingCommand.CircuitCommand:
                    //随堂练习
                    case EnumTeachingCommand.RandomCommand:
                        // After a tool is opened, Select mode is set in three places: the toolbar
                        // command, FullScreenManager.state and the checked state of the Select
                        // button, so all three agree.
                        MenuToolCommand.GetInstance().ExcuteCommand(enumCommand);
                        TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                        FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                        TeachingToolCommand.GetInstance().m_teachingTool.btnSelect.IsChecked = true;
                        break;
                    #endregion

                    #region 右侧菜单事件
                    //右侧菜单选中用户指导帮助
                    case EnumTeachingCommand.UserCommand:
                    //右侧菜单选中课件管理
                    case EnumTeachingCommand.CoursewareCommand:
                    //右侧菜单选中云课件
                    case EnumTeachingCommand.CloudCoursewareCommand:
                    //右侧菜单选中本地课件
                    case EnumTeachingCommand.LocalCoursewareCommand:
                    //右侧菜单选中屏幕展示
                    case EnumTeachingCommand.ScreenCommand:
                    //右侧菜单选中启动投票
                    case EnumTeachingCommand.VoteCommand:
                    //右侧菜单选中在线教师
                    case EnumTeachingCommand.OthersideCommand:
                        SiderMenuCommand.GetInstance().ExcuteCommand(enumCommand);
                        break;
                    #endregion       

                    #region 其它
                    case EnumTeachingCommand.TwoSplitScreenCommand:
                        //2分屏
                        SplitScreen splitScreen2 = new SplitScreen(true);
                        // ShowDialog blocks until the split-screen window closes; the constructor
                        // argument true selects two panes and false selects three.
                        splitScreen2.ShowDialog();
                        break;
                    case EnumTeachingCommand.ThreeSplitScreenCommand:
                        //3分屏
                        SplitScreen splitScreen3 = new SplitScreen(false);
                        splitScreen3.ShowDialog();
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged by message and not rethrown, so any steps done before
                // the failure stay applied.
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
            IsBtnClick = false;
            // Marking the routed event handled stops it from reaching further handlers up the WPF
            // element tree.
            e.Handled = true;
        }

        /// <summary>
        /// 保存当前教学页的批注笔迹
        /// </summary>
        public void SaveInk()
        {
            bool isPrepareCourseSave = true;
            // Everything is deselected and the hierarchy view is removed before the pages are
            // moved back.
            ElementSelectorCommand.GetInstance().IsSelectOptions(false, MenuToolEnum.SelectOptionsEnum.All);
            ElementSelectorCommand.GetInstance().RemoveHierarchy();
            #region 保存PPT教学笔迹
            // Runs only while the page manager's current page is in FullScreen mode. It then
            // rebuilds the page manager's list and thumbnails from the teaching pages and finally
            // calls PrepareCourse with curPageIndex to return to the preparation view.
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
            {
                // The page list, the thumbnail panel and the full-screen grid are emptied first,
                // because every page is added back to them in the loop below.
                PageManager.GetInstance().pageList.Clear();
                ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Clear();
                fullScreenWin.gridContent.Children.Clear();
                for (int i = 0; i < TeachingPages.Count; i++)
                {
                    // Always takes the first page and removes it from TeachingPages; the i-- below
                    // cancels the loop's i++. Traced with 3 pages: i stays 0 while Count drops 3,
                    // 2, 1, 0, so every page moves over in its original order, and the loop ends
                    // once the collection is empty.
                    PageNode pageNode = TeachingPages[0];
                    pageNode.curPageMode = EnumPageMode.Edit;
                    // The full-screen canvas background is cloned into pageBackground before the
                    // canvas background is set to null further down, so the page keeps its own
                    // copy.
                    pageNode.pageBackground = pageNode.fullBottomCanvas.Background.Clone();
                    pageNode.pageBgType = pageNode.pageBgType;
                    pageNode.animationNo = 1;
                    // Each moved page becomes current in turn, so after the loop the last teaching
                    // page is the page manager's current page.
                    PageManager.GetInstance().curPageNode = pageNode;
                    TeachingPages.Remove(pageNode);
                    PageManager.GetInstance().pageList.Add(pageNode);
                    pageNode.InitPageThumb();
                    ExcutePageManageCommand.GetInstance(null).pageManage.wrpnlpageThumb.Children.Add(pageNode.pageThumb);
                    // The new thumbnail takes a clone of the preview thumbnail's content rather
                    // than sharing it.
                    pageNode.pageThumb.contentSource = pageNode.pagePreviewThumb.contentSource.Clone();
                    pageNode.fullBottomCanvas.Background = null;
                    i--;
                }
                //回到备课课件中
                ExcuteCommonCommand.GetInstance(null).PrepareCourse(curPageIndex, isPrepareCourseSave);
            }
            #endregion
        }

        /// <summary>
        /// 判断是否批注并保存成功
        /// </summary>
        public bool IsSavedInk()
        {
            // Returns true as soon as any teaching page's cacheLayer holds at least one stroke or
            // child element; an empty page collection gives false.
            bool m_isSavedInk = false;
            foreach (var item in TeachingPages)
            {
                if (item.cacheLayer.Strokes.Count != 0 || item.cacheLayer.Children.Count != 0)
                {
                    m_isSavedInk = true;
                    break;
                }
            }
            return m_isSavedInk;
        }

        /// <summary>
        /// 退出教学界面返回到课件备课界面
        /// </summary>
        public void ReturnPreCourse()
        {
             
            try
            {
                // A running PowerPoint show is closed first, before the layers and popups of the
                // full-screen window are hidden.
                if (IsPPTShow) TeachingToolCommand.GetInstance().ClosePPT();
                fullScreenWin.drawingLayer.Visibility = Visibility.Collapsed;
                fullScreenWin.PressureLayer.Visibility = Visibility.Collapsed;
                TeachingToolCommand.GetInstance().ClosePopup();
                TeachingToolCommand.GetInstance().CloseMorePop();
                PageToolCommand.GetInstance().ClosePopupPreviewMore();
                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                DeskTopCommand.GetInstance().ReturnSoft();
                // SaveInk checks that the current page is still in FullScreen mode, so it runs
                // before the window is hidden and before teachingPageNode is cleared.
                SaveInk();
                fullScreenWin.gridContent.Children.Clear();
                fullScreenWin.Hide();
                FullScreenManager.GetInstance().teachingPageNode = null;
                ElementSelectorCommand.GetInstance().VisibilityHierarchy();
                if (MenuToolCommand.GetInstance().shearWindow != null)
                    MenuToolCommand.GetInstance().shearWindow.Close();
                if (MenuToolCommand.GetInstance().winTimepiece != null)
                    MenuToolCommand.GetInstance().winTimepiece.Close();
                if (MenuToolCommand.GetInstance().maskTool != null) MenuToolCommand.GetInstance().maskTool.Close();
                if (MenuToolCommand.GetInstance().whiteBoard != null) MenuToolCommand.GetInstance().whiteBoard.Close();
                // winRandom is closed and also set to null; the other tool windows above are only
                // closed.
                if (MenuToolCommand.GetInstance().winRandom != null)
                {
                    MenuToolCommand.GetInstance().winRandom.Close();
                    MenuToolCommand.GetInstance().winRandom = null;
                }
                // The activation flags of the tool windows are reset so that none of those tools
                // counts as active after leaving teaching.
                MenuToolCommand.GetInstance().m_isActivate = false;
                MenuToolCommand.GetInstance().m_isActivateMaskTool = false;
                MenuToolCommand.GetInstance().m_isActivateTime = false;
                MenuToolCommand.GetInstance().m_isActivatewhiteBoard = false;
                PageManager.GetInstance().curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
                // The preparation counter and timestamps are updated here, then
                // TimeMilliseconds(false) is called.
                DrawView.GetInstance().Count_PrepareLessons++;
                DrawView.GetInstance().m_StartPrepareLessons = DateTime.Now;
                DrawView.GetInstance().m_EndTeachingLessons = DateTime.Now;
                DrawView.GetInstance().TimeMilliseconds(false);
                if (ElementSelectorCommand.GetInstance().win != null)
                    ElementSelectorCommand.GetInstance().win.Close();
                if (DrawVote.VoteManger.GetInstance().votewindow != null)
                    DrawVote.VoteManger.GetInstance().votewindow.Btnclose_Click(null, null);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a step that throws leaves all the steps after it
                // undone.
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 退出应用程序
        /// </summary>
        public void Exit()
        {
            // When isSave is true the application shuts down at once; otherwise the user is asked
            // whether to save first.
            if (isSave)
            {
                DrawView.GetInstance().m_EndTeachingLessons = DateTime.Now;
                DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString();
                DrawView.GetInstance().TimeMilliseconds(false);
                DrawView.GetInstance().statistical();
                if (TeachingCommand.IsPPTShow) PowerPointCommand.GetInstance().PPTClose();
                // Every running process named POWERPNT is killed, not only one started by this
                // program.
                string m_pptprocess = "POWERPNT";
                var SlideShow = System.Diagnostics.Process.GetProcessesByName(m_pptprocess);
                if (SlideShow.Length != 0)
                {
                    foreach (var item in SlideShow)
                    {
                        item.Kill();
                    }
                }
                DrawView.GetInstance().CancleTcp();
                // Killing the current process ends the application immediately, without the normal
                // WPF shutdown.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            else
            {
                string title = Application.Current.FindResource("SaveExit").ToString();
                string content = Application.Current.FindResource("NoSave").ToString();
                MsgBoxDialogResult result = MessageBoxEx.Show(content, title, MsgType.four);
                // OK saves and then exits, No exits without saving, and any other answer returns
                // and leaves the application running.
                if (result == MsgBoxDialogResult.OK || result == MsgBoxDialogResult.No)
                {
                    if (result == MsgBoxDialogResult.OK)
                    {
                        // FilterIndex 1 preselects the png filter, and the suggested file name is
                        // the current time as yyyyMMddHHmmss.
                        Microsoft.Win32.SaveFileDialog m_saveDialog = new Microsoft.Win32.SaveFileDialog
                        {
                            Filter = "png文件(*.png)|*.png|PDF文件(*.pdf)|*.pdf|ppt文件(*.ppt)|*.ppt|图片文件(*.jpg)|*.jpg|图片文件(*.bmp)|*.bmp",
                            FilterIndex = 1,
                            FileName = DateTime.Now.ToString("yyyyMMddHHmmss")
                        };
                        bool? ret = m_saveDialog.ShowDialog();
                        if (ret == true)
                        {
                            string fileName = m_saveDialog.FileName;
                            // Splits at the last dot: for "D:\out\lesson.pdf", dir becomes
                            // "D:\out\lesson" and m_exttype becomes ".pdf"; the comparisons below
                            // ignore case.
                            int ext = fileName.LastIndexOf(".");
                            string dir = fileName.Substring(0, ext);
                            string m_exttype = fileName.Substring(ext, fileName.Length - ext);
                            if (m_exttype.ToLower() == ".pdf")
                            {
                                // For PDF output the pages are first saved as JPG files under the
                                // ToPDF temp folder, then combined into the chosen file.
                                string filenamejpg = DrawView_CommonLib.CommonVariable.s_TempFilePath + @"\ToPDF";
                                MenuToolCommand.GetInstance().SaveImg(filenamejpg, ".jpg");
                                MenuToolCommand.GetInstance().SavePDF(filenamejpg, fileName);
                                string m_Content = Application.Current.FindResource("ExportSuccess").ToString();
                                MessageBoxEx.TimeShow(m_Content);
                                // Pauses for one second after the timed message and before the
                                // process is ended below.
                                System.Threading.Thread.Sleep(1000);
                            }
                            else if (m_exttype.ToLower() == ".ppt" || m_exttype.ToLower() == ".pptx")
                            {
                                // For .ppt or .pptx the pages are first saved as JPG files under
                                // the ToPPT temp folder, then placed into the presentation.
                                string filenamejpg = DrawView_CommonLib.CommonVariable.s_TempFilePath + @"\ToPPT";
                                MenuToolCommand.GetInstance().SaveImg(filenamejpg, ".jpg");
                                MenuToolCommand.GetInstance().SavePPT(filenamejpg, fileName);
                                string m_Content = Application.Current.FindResource("ExportSuccess").ToString();
                                MessageBoxEx.TimeShow(m_Content);
                                System.Threading.Thread.Sleep(1000);
                            }
                            else
                            {
                                // Any other extension is passed straight to SaveImg with the
                                // chosen path without its extension.
                                MenuToolCommand.GetInstance().SaveImg(dir, m_exttype);
                                MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                                string m_Content = Application.Current.FindResource("ExportSuccess").ToString();
                                MessageBoxEx.TimeShow(m_Content);
                                System.Threading.Thread.Sleep(1000);
                            }
                        }
                    }
                    // Same shutdown sequence as the isSave branch, reached after saving (OK) or
                    // without saving (No).
                    DrawView.GetInstance().m_EndTeachingLessons = DateTime.Now;
                    DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString();
                    DrawView.GetInstance().TimeMilliseconds(false);
                    DrawView.GetInstance().statistical();
                    if (TeachingCommand.IsPPTShow) PowerPointCommand.GetInstance().PPTClose();
                    string m_pptprocess = "POWERPNT";
                    var SlideShow = System.Diagnostics.Process.GetProcessesByName(m_pptprocess);
                    if (SlideShow.Length != 0)
                    {
                        foreach (var item in SlideShow)
                        {
                            item.Kill();
                        }
                    }
                    DrawView.GetInstance().CancleTcp();
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        /// <summary>
        /// 转成ppt
        /// </summary>
        public void SavePPT(string imgfilename, string pptfilename)
        {
            // Creates the COM object registered under this CLSID and casts it to the PowerPoint
            // Application interface.
            Microsoft.Office.Interop.PowerPoint.Application m_app = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(
            Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
            string filename = pptfilename;
            // An existing file at the target path is deleted before the presentation is saved
            // there.
            if (File.Exists(filename))
            {
                File.Delete(filename);


            }

            //创建一份文件
            Microsoft.Office.Interop.PowerPoint.Presentation m_pptPresentation = m_app.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse);

            //创建ppt文件，同时新建个相应图片数量的slide

            List<string> fileNameList = new List<string>();
            // imgfilename is a folder path. All of its entries, files and subfolders alike, are
            // ordered by creation time, and one slide is made per entry.
            DirectoryInfo theFolder = new DirectoryInfo(imgfilename);
            FileSystemInfo[] fileInfo = theFolder.GetFileSystemInfos();
            fileInfo = fileInfo.OrderBy(f => f.CreationTime).ToArray();
            string[] fileNames = new string[fileInfo.Length];
            for (int i = 0; i < fileInfo.Length; i++)
            {
                fileNameList.Add(fileInfo[i].FullName);
                // Each blank slide is inserted at position 1; because all slides are still
                // identical, this just leaves the slide count equal to the number of entries.
                m_pptPresentation.Slides.Add(1,Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);
            }

            //把图片写入到ppt中
            int slideIndex = 0;

            // Slides are enumerated in order and slide N gets image N, so slide order follows file
            // creation time. The presentation is then saved to filename, closed, and PowerPoint is
            // quit.
            foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in m_pptPresentation.Slides)
            {

                string imagepath = fileNameList[slideIndex].ToString();
                // The picture is embedded rather than linked (LinkToFile false, SaveWithDocument
                // true) and fills a 960 by 540 point area from the top-left corner.
                slide.Shapes.AddPicture(imagepath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, 0, 960, 540);
                slideIndex++;
            }
            //保存ppt
            m_pptPresentation.SaveAs(filename, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoFalse);

            //关闭文件  
            m_pptPresentation.Close();

            //退出程序  
            m_app.Quit();
        }

        //保存pdf文件
        public void SavePDF(string imgfilename, string savefilename)
        {
            // Image files are collected in creation-time order, so the PDF pages come out in the
            // order the images were written.
            List<string> fileNameList = new List<string>();
            DirectoryInfo theFolder = new DirectoryInfo(imgfilename);
            FileSystemInfo[] fileInfo = theFolder.GetFileSystemInfos();
            fileInfo = fileInfo.OrderBy(f => f.CreationTime).ToArray();
            string[] fileNames = new string[fileInfo.Length];
            for (int i = 0; i < fileInfo.Length; i++)
            {
                fileNameList.Add(fileInfo[i].FullName);
            }
            //新建一个PDF文档,设置大小  

            Rectangle pageSize = new iTextSharp.text.Rectangle(1750, 910);
            // Every page is 1750 by 910 points.
            Document document = new Document(pageSize);
            //产生一个pdf文件  
            PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(savefilename, FileMode.Create));
            // Each image is stretched to exactly the page size, whatever its own aspect ratio,
            // drawn at the bottom-left corner (0,0) through DirectContent, and then NewPage moves
            // on to the next page.
            for (int i = 0; i < fileNameList.Count; i++)
            {
                document.Open();
                //根据图片路径上图片，  
                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(fileNameList[i]);
                //设置PDf中的图片大小，用于自动缩放  
                gif.ScaleAbsolute(1750, 910);
                gif.Alignment = iTextSharp.text.Image.ALIGN_CENTER;
                //插入方位  
                gif.SetAbsolutePosition(0, 0);//左下角坐标  
                writer.DirectContent.AddImage(gif);
                document.NewPage();
            }
            // Closing the document finishes writing the PDF to the FileStream created above.
            document.Close();
        }
    }
}
