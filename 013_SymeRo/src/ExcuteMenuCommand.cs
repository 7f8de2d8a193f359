/*
 * Drives the main menu bar of the drawing window. A single lazily created instance puts a
 * Cus_MainMenu into the window's menu grid and catches every button click that bubbles out of it.
 * It turns each click into a command name, which ExcuteCommand maps to an enum and dispatches.
 * Commands reach the undo/redo history, file saving and opening, copy/cut/paste of page elements,
 * selection of the whole page, and window sizing and closing. Copied elements are kept in
 * CommonVariable.copyElements, and CommonVariable.s_curPasteCount grows with each paste so that
 * repeated pastes are offset further. Closing checks both the edit history and unrecorded text
 * edits, then saves, discards or cancels before it ends the process.
 */
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using SymeRo.SaveOpen;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Shapes;
using static DrawView_CommonLib.CommonVariable;
using SymeRo.RecoderAction;
using DrawView_CommonLib;
using SymeRo.DrawViewTable;
using ShapMethod;
using SymeRo.ScreenShot;
using SymeRo.CourseMana;
using SymeRo.DrawViewPage;
using SymeRo.LoginWin;
using System.Diagnostics;
using System.Threading;
using System.Windows.Controls.Primitives;
using SymeRo.TextNode;
using System.Windows.Input;

namespace SymeRo
{
    /// <summary>
    /// Created only through GetInstance, which makes one shared object. The constructor uses the
    /// window it is given straight away, so the first GetInstance call must pass a real MainWindow.
    /// </summary>
    public class ExcuteMenuCommand : DrawViewCommand
    {
        /// <summary>
        /// Created on the first GetInstance call, guarded by _lock; every later call returns this
        /// same object.
        /// </summary>
        private static ExcuteMenuCommand instance = null;
        private static object _lock = new object();

        /// <summary>
        /// Localized resource text used as the prefix of every generated course name, both in the
        /// menu title and in file names for unsaved courses.
        /// </summary>
        private string m_unnamedCourseName;  //沒有名字的課程

        /// <summary>
        /// Folder under the shared temp path where a logged-in user's new, never-saved course is
        /// written as "&lt;name&gt;.iwb". It is declared dynamic but holds the concatenated string.
        /// </summary>
        private static dynamic RootDirectory = CommonVariable.s_TempFilePath + "\\Temp";

        public Cus_MainMenu 
            mainMenu { get; set; }
        /// <summary>
        /// Toggle state for MaxWindow. While true, the next MaxWindow call shrinks the window to
        /// 70% of the area; while false, the next call fills the whole area. The constructor starts
        /// it at true.
        /// </summary>
        private bool m_max;

        public bool max
        {
            get
            {
                return m_max;
            }
            set
            {
                m_max = value;
            }
        }

        /// <summary>
        /// Builds the menu control, titles it with the unnamed-course prefix plus a timestamp,
        /// mirrors that title into DrawView.m_Obtain, puts the menu in the window, and wires up the
        /// click and double-click handlers.
        /// </summary>
        private ExcuteMenuCommand(MainWindow window)
        {
            m_unnamedCourseName = Application.Current.FindResource("NewtitledCourse").ToString();//"未命名课程";
            m_max = true;
            this.mainWindow = window;
            this.mainMenu = new Cus_MainMenu();
            // The time part uses hyphens instead of colons, so the same text can later serve as
            // part of a file name.
            this.mainMenu.tbCourseName.Text = m_unnamedCourseName + "-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
            DrawView.GetInstance().m_Obtain = m_unnamedCourseName + "-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
            this.mainWindow.gridMenu.Children.Add(this.mainMenu);
            // A single handler on the routed Button.ClickEvent serves every button nested inside
            // the menu, because Click bubbles up to the menu. This is why no per-button handlers
            // are needed.
            this.mainMenu.AddHandler(Button.ClickEvent, new RoutedEventHandler(MenuButtonHandler));
            this.mainMenu.MouseDoubleClick += MainMenu_MouseDoubleClick;
            // Gives the undo and redo buttons to the history manager, so their state can follow
            // the history of changes.
            HistoryActionManager.GetInstance().CanUndoExecute(this.mainMenu.btnUndo);
            HistoryActionManager.GetInstance().CanRedoExecute(this.mainMenu.btnRedo);
        }
        /// <summary>
        /// Uses double-checked locking: the outer null test skips the lock once the instance
        /// exists, and the inner test stops two threads from both constructing it. The window
        /// argument only matters on the very first call and is ignored after that.
        /// </summary>
        public static ExcuteMenuCommand GetInstance(MainWindow window = null)
        {

            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ExcuteMenuCommand(window);
                }
            }
            return instance;


        }

        /// <summary>
        /// A double-click anywhere on the menu bar behaves like the maximize button and toggles the
        /// window size.
        /// </summary>
        private void MainMenu_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.MaxWindow();
        }

        /// <summary>
        /// GetCmdString pulls the command name from the clicked element. Marking the event handled
        /// stops the click from bubbling past the menu after the command has run.
        /// </summary>
        private void MenuButtonHandler(object sender, RoutedEventArgs e)
        {
            string cmdString = this.GetCmdString(e);
            this.ExcuteCommand(cmdString);
            e.Handled = true;
        }

        private void MinWindow()
        {
            this.mainWindow.WindowState = WindowState.Minimized;
        }

        public void RestoreWindow()
        {
            this.mainWindow.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Switches between a centred window at 70% of the area and one that fills it. For example,
        /// with an area of 1920×1080 the reduced window is 1344×756 at Left 288 and Top 162. If the
        /// page manager is in adaptive mode, pages are resized after every toggle.
        /// </summary>
        public void MaxWindow()
        {
            if (max)
            {
                mainWindow.Height = CommonVariable.s_areaHeight * 0.7;
                mainWindow.Width = CommonVariable.s_areaWidth * 0.7;

                // Centres the window: half of the 30% margin goes on each side, (area − area·0.7)
                // / 2.
                mainWindow.Left = (CommonVariable.s_areaWidth - CommonVariable.s_areaWidth * 0.7) / 2;
                mainWindow.Top = (CommonVariable.s_areaHeight - CommonVariable.s_areaHeight * 0.7) / 2;
            }
            else
            {
                mainWindow.Height = CommonVariable.s_areaHeight;
                mainWindow.Width = CommonVariable.s_areaWidth;
                mainWindow.Left = 0;
                mainWindow.Top = 0;                
            }
            // Flipped after the resize, so the next call does the opposite.
            max = !max;

            if (ExcutePageManageCommand.GetInstance().m_IsAdaptive)
                ExcutePageManageCommand.GetInstance().PageSizeAuto();
        }
        /// <summary>
        /// Ends the session. If DrawView is not marked saved, it looks for changes in two places:
        /// the edit history (isNeedSave) and any text box on any page whose rich text can still
        /// undo, since typing there is not counted in that history. When there are changes, a
        /// three-way dialog chooses between save-then-exit, exit without saving, or cancel. Every
        /// exit path records the end time and statistics and then kills the current process.
        /// </summary>
        private void CloseWindow()
        {

            if (!DrawView.GetInstance().m_IsSave)//如果没保存
            {
                // Reset before saving starts. The save sets this flag when it finishes, and the
                // waiting thread below polls for it.
                DrawView.GetInstance().IsCompletionEnforcement = false;//标记强制下载课件是否完成
                bool isSurePage = false;
                // Stops at the first text box with undoable edits; the inner break only leaves the
                // element loop, so isSurePage is checked again to leave the page loop too.
                foreach (PageNode pagenode in PageManager.GetInstance().pageList)
                {
                    foreach (FrameworkElement fw in pagenode.cacheLayer.Children)
                    {
                        if (fw is TextBoxNode)
                        {
                            if ((fw as TextBoxNode).richTextBox.CanUndo)
                            {
                                isSurePage = true;
                                break;
                            }
                        }
                    }
                    if (isSurePage)
                    {
                        break;
                    }
                }

                if (isNeedSave()|| isSurePage)
                {
                    string title = mainMenu.FindResource("ISSaveData").ToString();
                    
                    MsgBoxDialogResult buttonResult = MessageBoxEx.Show(title, "", MsgType.three);

                    if (MsgBoxDialogResult.OK == buttonResult)
                    {
                        // Marks the save as part of closing, and subscribes CloseWinLoading to
                        // FileManager's update action so that any loading window is closed when
                        // the save reports back.
                        DrawView.GetInstance().IsCloseWin = true;
                        FileManager fm = SymeRo.SaveOpen.FileManager.GetInstance();
                        fm._AactionUpdate += CloseWinLoading;
                        SymeRo.SaveOpen.FileManager.GetInstance().SaveFile();

                        // Background thread that repeatedly checks IsCompletionEnforcement. Once
                        // the save marks it complete, the thread records the end time, statistics
                        // and preparation duration, then kills the process. The UI thread stays
                        // free to finish the save in the meantime.
                        Thread td = new Thread(() =>
                        {
                            bool result = true;
                            while (result)
                            {
                                if (DrawView.GetInstance().IsCompletionEnforcement)//如果强制下载课件完成
                                {
                                    DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                                    DrawView.GetInstance().statistical();
                                    DrawView.GetInstance().m_EndPrepareLessons = DateTime.Now;//记录结束备课的时间
                                    DrawView.GetInstance().TimeMilliseconds(true);//备课时长
                                    result = false;
                                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                                    break;
                                }
                            }
                        });
                        td.Start();
                    }
                    else if (MsgBoxDialogResult.Cancel == buttonResult)
                    {
                        // Cancel leaves the window open and returns before m_IsSave is reset, so
                        // nothing changes.
                        return;
                    }
                    else if (MsgBoxDialogResult.No == buttonResult)
                    {
                        this.mainWindow.Close();
                        DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                        DrawView.GetInstance().statistical();
                        DrawView.GetInstance().m_EndPrepareLessons = DateTime.Now;//记录结束备课的时间
                        DrawView.GetInstance().TimeMilliseconds(true);//备课时长
                        Process.GetCurrentProcess().Kill();
                    }
                }
                else
                {
                    // No changes were found, so the app closes without asking. Unlike the "No"
                    // branch, it does not record the preparation duration.
                    this.mainWindow.Close();
                    DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                    DrawView.GetInstance().statistical();
                    Process.GetCurrentProcess().Kill();
                }
            }
            else
            {
                this.mainWindow.Close();
                DrawView.GetInstance().m_endTime = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                DrawView.GetInstance().statistical();
                Process.GetCurrentProcess().Kill();
            }
            // Only reached on the paths that do not return or kill the process straight away, in
            // practice after the save-and-wait thread has been started.
            DrawView.GetInstance().m_IsSave = false;
        }
        /// <summary>
        /// Loading window closed by CloseWinLoading when the save reports back; while it is null,
        /// that callback does nothing.
        /// </summary>
        WaitLoading load;
        private void CloseWinLoading()
        {
            if (load == null)
            {
                return;
            }
            load.Close();
        }
        /// <summary>
        /// Minimizes the main window before the capture starts, so that it does not cover the
        /// screen being captured.
        /// </summary>
        private void StartScreenShot()
        {
            MinWindow();
            ///强制执行截屏
            ScreenShotManager.GetInstance().StartShot();
        }
        /// <summary>
        /// Maps para.ToString() to EnumMenuCmdType by name, so command strings must match enum
        /// member names exactly. CutOperayion relies on this by passing DeleteCommand.ToString()
        /// back in. CustomCommand is accepted but does nothing.
        /// </summary>
        public override void ExcuteCommand<T>(T para)
        {
            EnumMenuCmdType cmdType = this.StringToEnum<EnumMenuCmdType>(para.ToString());
            switch (cmdType)
            {
                case EnumMenuCmdType.UndoCommand:
                    HistoryActionManager.GetInstance().ExecuteUndo();
                    break;
                case EnumMenuCmdType.RedoCommand:
                    HistoryActionManager.GetInstance().ExecuteRedo();
                    break;
                case EnumMenuCmdType.ShotCommand:
                    StartScreenShot();
                    break;
                case EnumMenuCmdType.SaveFileCommond:
                    // The save button is disabled while the user confirms. Only a declined
                    // confirmation turns it back on in this method.
                    mainMenu.btnSave.IsEnabled = false;
                    string title = Application.Current.FindResource("SaveQuestionTip").ToString();//"是否将這门课程保存?";
                    if (MessageBoxEx.Show(title,true) == MsgBoxDialogResult.OK)
                    {
                        // A logged-in user with a known local path gets that file deleted and
                        // rewritten from the current pages. A logged-in user without a path gets a
                        // new timestamped .iwb name under RootDirectory. A user who is not logged
                        // in goes through FileManager.SaveFile with no path.
                        if (DrawView.GetInstance().m_Islogin)
                        {
                          
                            if (!string.IsNullOrEmpty(DrawView.GetInstance().m_openFileNameLoaclAddress))
                            {
                                if (System.IO.File.Exists(DrawView.GetInstance().m_openFileNameLoaclAddress))
                                {
                                    System.IO.File.Delete(DrawView.GetInstance().m_openFileNameLoaclAddress);
                                }
                                SaveIwbFile CourseSave = new SaveIwbFile();
                                CourseSave.SaveFile(PageManager.GetInstance().GetPages(), DrawView.GetInstance().m_openFileNameLoaclAddress, false);
                            }
                            else
                            {

                                // For example, the name is "<prefix>-yyyy-MM-dd HH-mm-ss.iwb",
                                // saved as RootDirectory\<that name>. It is also stored as
                                // m_openFileName.
                                DrawView.GetInstance().m_openFileName = m_unnamedCourseName+"-"+DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".iwb";
                                 FileManager.GetInstance().SaveFile(RootDirectory + "\\" + DrawView.GetInstance().m_openFileName);
                            }
                                

                        }
                        else
                        {
                            DrawView.GetInstance()._IsUploading = false;
                            FileManager.GetInstance().SaveFile();
                        }
                    }
                    else
                    {
                        mainMenu.btnSave.IsEnabled = true;
                    }
                    break;
                case EnumMenuCmdType.SaveFileToLoaclCommond:
                    FileManager.GetInstance().SaveFileToLoacl();
                    break;
                case EnumMenuCmdType.OpenFileCommand:
                    DrawView.GetInstance()._IsUploading = false;
                    FileManager.GetInstance().OpenFile();
                    break;
                case EnumMenuCmdType.NewFileCommond:
                    CourseManager.GetInstance().CourseManagment(true);
                    break;
                case EnumMenuCmdType.CustomCommand:
                    break;
                case EnumMenuCmdType.CopyCommand:
                    // GetInstance() returns this same shared object, so these calls act on the
                    // current instance.
                    GetInstance().CopyOperation();
                    break;
                case EnumMenuCmdType.CutCommand:
                    GetInstance().CutOperayion();
                    break;
                case EnumMenuCmdType.PasteCommand:
                    GetInstance().PasteOperation();
                    break;
                case EnumMenuCmdType.DeleteCommand:
                    // Menu Delete passes false to DeleteElements, while DeleteElementCommand uses
                    // that method's default argument.
                    ExcuteAttribuateCommand.GetInstance().DeleteElements(false); ;
                    break;
                case EnumMenuCmdType.DeleteElementCommand:
                    ExcuteAttribuateCommand.GetInstance().DeleteElements();
                    break;
                case EnumMenuCmdType.MinCommand:
                    this.MinWindow();
                    break;
                case EnumMenuCmdType.MaxCommand:
                    this.MaxWindow();
                    break;
                case EnumMenuCmdType.CloseCommand:
                    this.CloseWindow();
                    break;
                #region 全选和取消全选
                case EnumMenuCmdType.SelectAllCommand:
                    // Selects everything by box-selecting a rectangle from (0,0) that covers the
                    // whole cacheLayer of the current page, so that every child inside the layer's
                    // bounds is picked up.
                    double width = PageManager.GetInstance().curPageNode.cacheLayer.Width, height = PageManager.GetInstance().curPageNode.cacheLayer.Height;
                    Rect selectRect = new Rect(0,0,width,height);
                    UIElementCollection elementChildren = PageManager.GetInstance().curPageNode.cacheLayer.Children;
                    SelectToolManager.GetInstance().BoxSelection(selectRect, elementChildren, PageManager.GetInstance().curPageNode);
                    break;
                case EnumMenuCmdType.CancelSelectAllCommand:
                    // Deselects by point-selecting at (-10,-10), which lies outside the layer, so
                    // nothing is hit. The toolCanvas children are then cleared as well.
                    Point selectPoint = new Point(-10, -10);
                    UIElementCollection elements = PageManager.GetInstance().curPageNode.cacheLayer.Children;
                    SelectToolManager.GetInstance().PointSelection(selectPoint, elements, PageManager.GetInstance().curPageNode);
                    PageManager.GetInstance().curPageNode.toolCanvas.Children.Clear();
                    break;
                #endregion
            }
        }

        /// <summary>
        /// 将元素操作添加到记录集合，供撤销恢复
        /// </summary>
        /// <param name="operatList">操作成员</param>
        /// <param name="elementType">操作类型</param>
        /// <param name="parameters">其他必要参数</param>
        public void RecorderCollection(List<FrameworkElement> operatList, EnumElementActionType elementType, System.Collections.ArrayList parameters = null, StrokeCollection selectedStrokes = null)
        {
            // Wraps an element action as one history entry tied to the current page, so undo and
            // redo can replay it there. The strokes and extra parameters are stored as they are
            // and may be null.
            HistoryNode node = new HistoryNode
            {
                nodeType = EnumHistoryNodeType.Element,
                element = operatList,
                strokes = selectedStrokes,
                parameters = parameters,
                elementType = elementType,
                curPageNode = PageManager.GetInstance().curPageNode,
            };
            HistoryActionManager.GetInstance().ExcuteAddHistoryNode(node as HistoryNode);
        }

        /// <summary>
        /// 将页面操作添加到记录集合，供撤销恢复
        /// </summary>
        /// <param name="pagenode">操作的页面</param>
        /// <param name="pageType">操作类型</param>
        public void RecorderPageCollection(PageNode pagenode, EnumPageActionType pageType, StrokeCollection selectedStrokes = null)
        {
            // Records a page-level action against the given page rather than the current one, so
            // undo and redo target that page.
            HistoryNode node = new HistoryNode
            {
                nodeType = EnumHistoryNodeType.Page,//记录的类型为页面操作
                pageType = pageType,//页面操作的类型
                curPageNode = pagenode,//操作的页面
            };
            HistoryActionManager.GetInstance().ExcuteAddHistoryNode(node as HistoryNode);
        }
        /// <summary>
        /// 是否需要保存
        /// </summary>
        /// <returns></returns>
        public bool isNeedSave()
        {
            // Any nonzero HistoryNumber_Edit, negative included, counts as unsaved edits.
            if (HistoryActionManager.GetInstance().HistoryNumber_Edit != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies a single selected page through PageManager's page copy. Any other selection is
        /// cloned into CommonVariable.copyElements, so later edits to the originals do not change
        /// the clipboard. In both cases the paste counter restarts at 1, so the first paste is
        /// offset by 20.
        /// </summary>
        public void CopyOperation()
        {
             // Count is checked first so that the [0] index is safe on an empty selection.
             if (ExcuteAttribuateCommand.GetInstance().selectedElementList.Count==1&& ExcuteAttribuateCommand.GetInstance().selectedElementList[0] is PageNode)
            {
                PageManager.GetInstance().RightButtonCopy();
            }
            else
            {
                CommonVariable.copyElements = CopySlectElements(ExcuteAttribuateCommand.GetInstance().selectedElementList);
            }
            CommonVariable.s_curPasteCount = 1;
        }

        /// <summary>
        /// A clipboard holding just one page is pasted as a page. Otherwise the clipboard is cloned
        /// again, so each paste adds new elements and the stored copy stays reusable. The clones
        /// are added to the current page's cacheLayer.
        /// </summary>
        public void PasteOperation(double PointX=0, double PointY=0)
        {
            if (CommonVariable.copyElements.Count == 1 && CommonVariable.copyElements[0] is PageNode)
            {
                PageManager.GetInstance().RightButtonPaste();
                return;
            }
            // Cloning here rather than adding copyElements directly means no element is ever added
            // to two parents.
            List<FrameworkElement> list = CopySlectElements(CommonVariable.copyElements);
            if (list.Count > 0)
            {
                foreach (FrameworkElement fw in list)
                {
                    if (fw != null)
                    {
                        double pointX = InkCanvas.GetLeft(fw);
                        double pointY = InkCanvas.GetTop(fw);
                        Point point;
                        // (0,0) means "no target point". In that case each clone moves from its
                        // own source position by 20 × paste count: +20,+20 on the first paste,
                        // +40,+40 on the second. Any other point places every clone exactly there,
                        // so an explicit target of (0,0) cannot be requested.
                        if (PointX == 0 && PointY == 0)
                            point = new Point(pointX + 20 * CommonVariable.s_curPasteCount, pointY + 20 * CommonVariable.s_curPasteCount);
                        else
                            point = new Point(PointX, PointY);

                        // Shapes are positioned through SetPathContainerLocation; all other
                        // elements use the InkCanvas Left/Top attached properties.
                        if (fw is SymeRo.DrawViewShape.ShapeBase)
                        {
                            (fw as SymeRo.DrawViewShape.ShapeBase).SetPathContainerLocation(point.X, point.Y);
                        }
                        else
                        {
                            InkCanvas.SetLeft(fw, point.X);
                            InkCanvas.SetTop(fw, point.Y);
                        }
                        PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(fw);
                    }

                }
            }
            // Increases even when nothing was pasted, so the next default paste sits a further 20
            // units away.
            CommonVariable.s_curPasteCount += 1;
        }

        /// <summary>
        /// Copies first, so the clipboard holds clones before the originals are removed. It then
        /// deletes through the menu DeleteCommand, which calls DeleteElements(false).
        /// </summary>
        public void CutOperayion()
        {
            CopyOperation();
            GetInstance().ExcuteCommand(EnumMenuCmdType.DeleteCommand.ToString());
        }
        /// <summary>
        /// 将选中的图形制作一份副本
        /// </summary>
        /// <param name="elementList">A集合</param>
        /// <returns></returns>
        public List<FrameworkElement> CopySlectElements(List<FrameworkElement> elementList)
        {
            List<FrameworkElement> resultElement = new List<FrameworkElement>();
            FrameworkElement element = null;
            if (elementList == null)
                return null;
            foreach (var item in elementList)
            {
                FrameworkElement tempEle = item;
                if (tempEle is SymeRo.DrawViewShape.ShapeBase || tempEle is Path)
                {
                    SymeRo.DrawViewShape.ShapeBase temp = tempEle as SymeRo.DrawViewShape.ShapeBase;
                    if (tempEle is Path)
                    {
                        // A bare Path is treated as part of its parent ShapeBase, so the whole
                        // shape is cloned rather than just the path inside it.
                        tempEle = temp = tempEle.Parent as SymeRo.DrawViewShape.ShapeBase;


                    }
                    element = temp.CloneElement(temp);
                }
                else if (tempEle is SymeRo.DrawViewMedia.ImageNode)
                {
                    SymeRo.DrawViewMedia.ImageNode tempElement = tempEle as SymeRo.DrawViewMedia.ImageNode;
                    element = tempElement.ImageClone(tempElement);
                }
                else if (tempEle is SymeRo.DrawViewMedia.AudioNode)
                {
                    SymeRo.DrawViewMedia.AudioNode tempElement = tempEle as SymeRo.DrawViewMedia.AudioNode;
                    element = tempElement.Clone(tempElement);
                }
                else if (tempEle is SymeRo.DrawViewMedia.VideoNode)
                {
                    SymeRo.DrawViewMedia.VideoNode tempElement = tempEle as SymeRo.DrawViewMedia.VideoNode;
                    element = tempElement.Clone(tempElement);
                }
             
                else if (tempEle is SymeRo.DrawViewMedia.FlashNode)
                {
                    SymeRo.DrawViewMedia.FlashNode tempElement = tempEle as SymeRo.DrawViewMedia.FlashNode;
                    element = tempElement.Clone(tempElement);
                }
                else if (tempEle is TextBoxNode)
                {
                    TextBoxNode tempElement = tempEle as TextBoxNode;
                    element = tempElement.CloneText(tempElement,false);
                }
                else if (tempEle is TextTableNode)
                {
                    TextTableNode tempElement = tempEle as TextTableNode;
                    element = tempElement.CloneText(tempElement);
                }
                else if (tempEle is SymeRo.DrawViewFormulas.FormulasNode)
                {
                    SymeRo.DrawViewFormulas.FormulasNode tempElement = tempEle as SymeRo.DrawViewFormulas.FormulasNode;
                    element = tempElement.Clone();
                }
                resultElement.Add(element);
            }
            return resultElement;
        }
    }



}
