/*
 * Owns the single full-screen teaching window: on first access it builds the window, hands its
 * tool panels to the command singletons, creates the page and pressure drawing objects on the
 * window's layers, and wires the right- and left-button preview handlers. StartShow has to run
 * before teaching input is handled, because it creates the TeachingPageNode that the
 * left-button-up handler reads; until then that handler does nothing. The command classes reach
 * the window through the static TeachingCommand.fullScreenWin field set in the constructor, so
 * they share the window through that field rather than having it passed in.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.CustomCommand;
using SymeRo.RecoderAction;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
    public class FullScreenManager
    {

        /// <summary>
        /// Created lazily by GetInstance; the constructor is private, so that is the only way an
        /// instance is made.
        /// </summary>
        private static FullScreenManager instance = null;
        private static object _lock = new object();

        public FullScreenWin m_fullSreenWin;
        public bool touchDown;

        /// <summary>
        /// Runs once, inside the lock in GetInstance. TeachingCommand.fullScreenWin is assigned
        /// before the language block below, and that block reaches the window through the static
        /// field rather than through m_fullSreenWin.
        /// </summary>
        private FullScreenManager()
        {
            m_fullSreenWin = null;
            touchDown = false;

            m_fullSreenWin = new FullScreenWin();

            TeachingCommand.fullScreenWin = m_fullSreenWin;

            //创建模式控制对象
            MenuToolCommand.GetInstance().InitContrlInfo<MenuTool>(m_fullSreenWin.menuTool);
            TeachingToolCommand.GetInstance().InitContrlInfo<TeachingTool>(m_fullSreenWin.teachingTool);
            PageToolCommand.GetInstance().InitContrlInfo<PageTool>(m_fullSreenWin.pageTool);
            SiderMenuCommand.GetInstance().InitContrlInfo<VoteTool>(m_fullSreenWin.sidermenu);
            HoverMenuCommand.GetInstance();

            //创建绘图对象
            pageDrawing = new PageDrawing(m_fullSreenWin.drawingLayer);
            pressureDrawing = new PressureDrawing(m_fullSreenWin.PressureLayer);

            //注册事件
            m_fullSreenWin.PreviewMouseRightButtonDown += M_fullSreenWin_PreviewMouseRightButtonDown;
            m_fullSreenWin.PreviewMouseLeftButtonUp += M_fullSreenWin_PreviewMouseleftButtonUp;

            //给全局对象赋值
            CommonVariable.lbltool = m_fullSreenWin.lbltootip;
            CommonVariable.icontool = m_fullSreenWin.bgrect;

            //专业增加
            if(CommonVariable.s_languageId != "zh")
            {
                // For any language id other than zh, the ancient-discipline button is hidden and
                // the circuit button goes to row 0, column 4. For zh the ancient button is shown
                // and the circuit button goes to row 2, column 0.
                TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnAncient.Visibility = Visibility.Collapsed;
                Grid.SetRow(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 0);
                Grid.SetColumn(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 4);
            }
            else
            {
                TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnAncient.Visibility = Visibility.Visible;
                Grid.SetRow(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 2);
                Grid.SetColumn(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 0);
            }
        }

        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        public static FullScreenManager GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each building a window.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new FullScreenManager();
                }
            }
            return instance;
        }

        //当前的模式管理
        public EnumTeachingType state { get; set; }

        //上次的模式管理
        public EnumTeachingType old_state { get; set; }

        //页面节点
        public TeachingPageNode teachingPageNode { get; set; }

        //当前的绘图
        public PageDrawing pageDrawing { get; set; }
        public PressureDrawing pressureDrawing { get; set; }


        /// <summary>
        /// 翻页
        /// </summary>
        private void Paging()
        {
            PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.NextPageCommand);
        }

        //处理一些右键的事件
        private void M_fullSreenWin_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // While the global pause flag is set, marking the preview event handled keeps the
            // right click from reaching the controls inside the window.
            if(CommonVariable.s_RightPause)
                e.Handled = true;
        }

        /// <summary>
        /// Ends a mouse stroke only when a page node exists and its current page's m_mouseDown flag
        /// is set. In FullScreen page mode the release becomes a touch-up with id 0 and a fixed
        /// 60×60 size, placed relative to the drawing layer, and is passed to TeachingModelUp;
        /// other modes forward nothing. Either way the flag is cleared and the event is marked
        /// handled, so the release is not routed further.
        /// </summary>
        private void M_fullSreenWin_PreviewMouseleftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (teachingPageNode != null)
            {
                if (teachingPageNode.curPageNode.m_mouseDown == true)
                {
                    Point pos = e.GetPosition(m_fullSreenWin.drawingLayer);
                    EnumPageMode quietesPage = teachingPageNode.curPageNode.curPageMode;
                    switch (quietesPage)
                    {
                        case EnumPageMode.FullScreen:
                            TouchPressedData touchUp = new TouchPressedData()
                            {
                                touchID = 0,
                                point = pos,
                                state = EnumState.Up,
                                timestamp = e.Timestamp,
                                size = new Size(60, 60)
                            };
                            teachingPageNode.TeachingModelUp(touchUp);
                            break;
                        default:
                            break;
                    }

                    teachingPageNode.curPageNode.m_mouseDown = false;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 展现
        /// </summary>
        public void StartShow(int showIndex = 1)
        {
            // Sets the page index before building thumbnails, so they are built for the requested
            // page (1 by default). It then shows the window, replaces the page node with a new
            // one, resets the mode to Select with its button checked, and clears the history
            // nodes.
            try
            {
                TeachingCommand.curPageIndex = showIndex;
                //添加生成缩略图
                PageToolCommand.GetInstance().PageThumbManager();

                m_fullSreenWin.gridTool.Visibility = Visibility.Visible;
                m_fullSreenWin.border.Visibility = Visibility.Collapsed;

                if (!CommonMethod.BeConnectUsb() && !CommonMethod.IsActivate())
                {
                    Register rinfo = CommonVariable.registerInfo;
                    //计算剩余天数
                    double lastdays = 59 - (DateTime.Now.Date - rinfo.InstalledTime.Date).TotalDays;
                    lastdays = Convert.ToInt32(lastdays);
                }
                m_fullSreenWin.Show();

                PageToolCommand.GetInstance().RefreshPeviewPageThumb();

                //创建教学节点
                teachingPageNode = new TeachingPageNode();

                // From here on the left-button handler works on this new node, which replaces any
                // node from an earlier show.
                m_fullSreenWin.drawingLayer.Visibility = Visibility.Collapsed;

                state = EnumTeachingType.Select;
                TeachingToolCommand.GetInstance().SetSelectBtnIsChecked();

                //清空历史节点集合
                HistoryActionManager.GetInstance().HistoryNodeFullClear();

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Collapses the same border that StartShow hides, and closes the preview-more popup.
        /// </summary>
        public void HideBorder()
        {
            m_fullSreenWin.border.Visibility = Visibility.Collapsed;

            PageToolCommand.GetInstance().ClosePopupPreviewMore();
        }

    }
}
