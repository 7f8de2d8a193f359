/*
 *  说明：
 *        实现工具栏各功能点击的实现逻辑
 * */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.IO;

namespace ViedoShow
{
    /// <summary>
    /// Holds the single toolbar and sidebar click dispatcher. It caches the popups of the teaching
    /// tool so they can be closed after most commands, and it forwards drawing, page and comparison
    /// actions to PageManager.
    /// </summary>
    public class ExcuteMenuCommand
    {
        #region Field
        /// <summary>
        /// Created lazily by GetInstance; every later call returns this same object.
        /// </summary>
        private static ExcuteMenuCommand instance = null;
        private static object _lock = new object();

        /// <summary>
        /// This popup and the three below are cached once by InitContrlInfo, and CloseOpenedPopup
        /// reads all four, so that method fails if it runs before initialisation.
        /// </summary>
        private System.Windows.Controls.Primitives.Popup popupMenu;//菜单项
        private TeachingTool m_menuTool = null;
        private ListMenu m_sidebarMenu = null;

        private TeachingMenu teachingMenu;//菜单功能
        private System.Windows.Controls.Primitives.Popup popupfileMenu;//文件菜单
        private System.Windows.Controls.Primitives.Popup popupPen;//画笔菜单项
        private System.Windows.Controls.Primitives.Popup popupEraser;//橡皮擦菜单项

        private Seal seal;//印章集合
        public MainWindow mainWindow;//主窗口
        /// <summary>
        /// Created on the first settings click and reused for later clicks.
        /// </summary>
        public SetWindow m_setWindow;//设置窗口
        #endregion

        #region 构造方法
        /// <summary>
        /// Reads window.teachingTool and window.ListMenu at once, so the window must already hold
        /// both controls when the first instance is built.
        /// </summary>
        private ExcuteMenuCommand(MainWindow window)
        {
            mainWindow = window;
            #region  初始化教学工具实例
            this.InitContrlInfo<TeachingTool>(mainWindow.teachingTool);
            #endregion
            #region  初始化侧边栏菜单实例
            this.InitBtnSidebar<ListMenu>(mainWindow.ListMenu);
            #endregion
        }


        /// <summary>
        /// Only the first call uses window, and it must be non-null because the constructor
        /// dereferences it; later calls ignore the argument, so PageManager can call GetInstance()
        /// with no arguments once MainWindow has made the first call.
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
        /// 初始化菜单相关信息
        /// </summary>
        /// <param name="para"></param>
        public void InitContrlInfo<T>(T para)
        {
            m_menuTool = para as TeachingTool;
            m_menuTool.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));
            #region  导航菜单popup实例
            popupMenu = m_menuTool.popupMenu;
            #endregion
            #region 菜单实例
            teachingMenu = m_menuTool.teachingMenu;
            #endregion
            #region 菜单弹出框实例
            popupfileMenu = teachingMenu.popupfileMenu;
            #endregion
            #region 画笔菜单项实例
            popupPen = m_menuTool.popupPen;
            #endregion
            #region 橡皮擦菜单项实例
            popupEraser = m_menuTool.popupEraser;
            #endregion
            #region 画笔Slider事件监听
            m_menuTool.sliderPen.ValueChanged += SliderPen_ValueChanged;
            #endregion
            #region 橡皮擦Slider事件监听
            m_menuTool.sliderEraser.ValueChanged += SliderEraser_ValueChanged;
            #endregion
        }

        /// <summary>
        /// The sidebar uses the same click handler as the toolbar, so its button names must follow
        /// the same naming scheme that GetStrCommand turns into command names.
        /// </summary>
        public void InitBtnSidebar<T>(T para)
        {
            m_sidebarMenu = para as ListMenu;
            #region 
            m_sidebarMenu.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));
            #endregion
        }

        #region 调整画笔大小
        /// <summary>
        /// The new slider value becomes both the width and the height of the shared pen attributes.
        /// </summary>
        private void SliderPen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PageManager.GetInstance().ChangedDrawingSize(e.NewValue);
            e.Handled = true;//rout路由事件 ，解决弹出菜单框造成alert录制异常
        }
        #endregion

        #region 调整橡皮擦大小
        /// <summary>
        /// Passes the slider value to PageManager, which applies it as both the width and the
        /// height of the eraser on every page.
        /// </summary>
        private void SliderEraser_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            PageManager.GetInstance().ChangeEraserSize(e.NewValue);
            App.DoEvents();
            e.Handled = true;//rout路由事件 ，解决弹出菜单框造成alert录制异常
        }
        #endregion

        #region 截屏按钮控制显示
        /// <summary>
        /// Thumb_Click calls this with true only when page 0 is chosen, so the capture button is
        /// visible only on that page. The parent Border is resized along with the button.
        /// </summary>
        public void ChangeCaptureVisibility(bool IsVisibility)
        {
            if (IsVisibility)
            {
                m_menuTool.btnCapture.Visibility = Visibility.Visible;
                ((m_menuTool.Parent as Border).Width) = 370;
            }
            else
            {
                m_menuTool.btnCapture.Visibility = Visibility.Hidden;
                ((m_menuTool.Parent as Border).Width) = 298;
            }
        }
        #endregion
        #endregion

        #region 教学菜单事件
        /// <summary>
        /// Central dispatcher for every button click in the toolbar and the sidebar. The clicked
        /// element's name picks the command. Most commands close the open popups afterwards, and
        /// the event is marked handled so it bubbles no further.
        /// </summary>
        public void TeachingCtrlHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 获取调用控件名
                // Elements that are not FrameworkElements, and elements with no Name, give an
                // empty string and are ignored here.
                string element = GetElementName(e);
                if (string.IsNullOrEmpty(element))//控件名称为空则不处理
                    return;

                string strCommand = GetStrCommand(element);
                #endregion

                // A name with no matching EnumMenuCommand member makes Enum.Parse throw. The catch
                // below rethrows that exception, so e.Handled is not set in that case.
                EnumMenuCommand command = (EnumMenuCommand)Enum.Parse(typeof(EnumMenuCommand), strCommand);

                // Menu, Select, Pen and Eraser clear this flag so their popups stay open after the
                // click. Every other case, including those that do nothing, closes the popups at
                // the end.
                bool closePopups = true;//标记是否为无效事件
         
                switch (command)
                {
                    #region 菜单项
                    case EnumMenuCommand.MenuCommand://不关闭菜单
                        {
                            closePopups = false;
                            break;
                        }
                    case EnumMenuCommand.SelectCommand:
                        {
                            PageManager.GetInstance().ChangedEditMode(System.Windows.Controls.InkCanvasEditingMode.None);
                            PageManager.GetInstance().curPageMode = EnumPageMode.Page_Select;
                            closePopups = false;
                            break;
                        }
                    case EnumMenuCommand.PenCommand:
                        {
                            PageManager.GetInstance().ChangedEditMode(System.Windows.Controls.InkCanvasEditingMode.Ink);
                            PageManager.GetInstance().curPageMode = EnumPageMode.Page_Pen;
                            closePopups = false;
                            break;
                        }
                    case EnumMenuCommand.EraserCommand:
                    case EnumMenuCommand.PointEraserCommand:
                        {
                            PageManager.GetInstance().ChangedEditMode(System.Windows.Controls.InkCanvasEditingMode.EraseByPoint);
                            PageManager.GetInstance().curPageMode = EnumPageMode.Page_Eraser;
                            closePopups = false;
                            break;
                        }
                    case EnumMenuCommand.ClaerEraserCommand:
                        {
                            // Clears the erasing on the current page only.
                            PageManager.GetInstance().curPageNode.ClaerEraser();
                            break;
                        }
                    case EnumMenuCommand.CaptureCommand://截屏
                        {
                            // Captures the current page into a new page and makes the page list
                            // visible.
                            PageManager.GetInstance().AddPageNoRefresh();
                            mainWindow.spList.Visibility = Visibility.Visible;
                            break;
                        }
                    case EnumMenuCommand.SealCommand:
                        {
                            mainWindow.seal.Visibility = Visibility.Visible;
                            break;
                        }
                    // These and the other empty cases do nothing themselves but still close the
                    // popups.
                    case EnumMenuCommand.MenuToolCommand:
                    case EnumMenuCommand.MenuAdjustCommand:
                        break;
                    case EnumMenuCommand.MenuSetCommand:
                        {
                            // The popups are closed before ShowDialog, because ShowDialog blocks
                            // until the settings window closes.
                            CloseOpenedPopup();
                            if (m_setWindow == null)
                                m_setWindow = new SetWindow();
                            m_setWindow.ShowDialog();
                            break;
                        }
                    case EnumMenuCommand.MenuHelpCommand:
                        break;
                    case EnumMenuCommand.MenuMinWindowCommand:
                        {
                            mainWindow.WindowState = WindowState.Minimized;
                            break;
                        }
                    case EnumMenuCommand.MenuExitCommand:
                        {
                            Application.Current.Shutdown();
                            break;
                        }
                    #endregion
                    #region 工具
                    case EnumMenuCommand.SpotlightCommand:
                        {
                            break;
                        }
                    case EnumMenuCommand.MagnifierCommand:
                        {
                            break;
                        }
                    case EnumMenuCommand.TimeCommand:
                        {
                            break;
                        }
                    case EnumMenuCommand.FeedbackCommand:
                        {
                            break;
                        }
                    case EnumMenuCommand.TestingCommand:
                        {
                            break;
                        }
                    #endregion
                    #region 侧边栏菜单
                    // The sidebar state is set before InitContrast, because Thumb_Click reads it
                    // to decide whether a thumbnail click adds a page to the comparison. The
                    // toolbar then shows the seal button in place of the menu, line and capture
                    // buttons.
                    case EnumMenuCommand.CompareCommand:
                        {
                            PageManager.GetInstance().sidebarState = EnumSidebarState.State_Contrast;
                            PageManager.GetInstance().InitContrast();
                            m_menuTool.btnMenu.Visibility = Visibility.Hidden;
                            m_menuTool.line.Visibility = Visibility.Hidden;
                            m_menuTool.btnCapture.Visibility = Visibility.Hidden;
                            m_menuTool.btnSeal.Visibility = Visibility.Visible;
                            ((m_menuTool.Parent as Border).Width) = 288;
                            break;
                        }
                    case EnumMenuCommand.CompareExitCommand:
                        {
                            // Returning to the normal state before ExitContrast makes the
                            // Thumb_Click call at the end of ExitContrast take the normal
                            // page-switch branch.
                            PageManager.GetInstance().sidebarState = EnumSidebarState.State_Normal;
                            PageManager.GetInstance().ExitContrast();
                            m_menuTool.btnMenu.Visibility = Visibility.Visible;
                            m_menuTool.line.Visibility = Visibility.Visible;
                            m_menuTool.btnCapture.Visibility = Visibility.Visible;
                            m_menuTool.btnSeal.Visibility = Visibility.Hidden;
                            ((m_menuTool.Parent as Border).Width) = 370;
                            mainWindow.seal.Visibility = Visibility.Hidden;
                            break;
                        }
                    case EnumMenuCommand.InsertCommand:
                        {
                            //打开选择图片窗口
                            string[] imagePaths = OpenImgDialog();
                            // A cancelled dialog gives null and adds nothing. Otherwise each
                            // chosen file is appended as a new page, in the order the dialog
                            // returns them.
                            if (imagePaths != null)
                            {
                                foreach (var imagePath in imagePaths)
                                {
                                    PageManager.GetInstance().AddPageNoRefresh(GetBitmapImageByPath(imagePath));
                                }
                            }
                            break;
                        }
                    case EnumMenuCommand.SaveCommand:
                        {
                            PageManager.GetInstance().SavePic();
                            break;
                        }
                    case EnumMenuCommand.SelectAllCommand:
                        {
                            PageManager.GetInstance().SelectAll();
                            break;
                        }
                    case EnumMenuCommand.ShareCommand:
                        {
                            break;
                        }
                    case EnumMenuCommand.SaveCancelCommand:
                        {
                            // Resets the state first, then clicks the current thumbnail again, so
                            // that the normal branch of Thumb_Click unchecks every other thumbnail
                            // and checks only the current one.
                            PageManager.GetInstance().sidebarState = EnumSidebarState.State_Normal;
                            PageManager.GetInstance().Thumb_Click(PageManager.GetInstance().curPageNode.pageThumb);
                            PageManager.GetInstance().IsSelectAll = false;//复原状态
                            break;
                        }
                    #endregion
                    #region 右键菜单
                    case EnumMenuCommand.DeleteCommand:
                        {
                            PageManager.GetInstance().DeletePage();
                            break;
                        }
                    #endregion
                    default:
                        break;
                }

                #region 点击空白处关闭所有打开的弹出窗口（popupMenu,popupfileMenu,popupPen,popupEraser）
                if (closePopups)
                    CloseOpenedPopup();
                #endregion
            }
            catch(Exception ex)
            {
                throw ex;
            }
            // Stops the click from bubbling past this control.
            e.Handled = true;//rout路由事件 ，解决弹出菜单框造成alert录制异常
        }

        #region 关闭所有打开的弹出窗口
        /// <summary>
        /// Only popups that are open are set to closed.
        /// </summary>
        public void CloseOpenedPopup()
        {
            if (popupMenu.IsOpen)
                popupMenu.IsOpen = false;//关闭菜单
            if (popupfileMenu.IsOpen)
                popupfileMenu.IsOpen = false;//关闭文件菜单
            if (popupPen.IsOpen)
                popupPen.IsOpen = false;//关闭画笔框
            if (popupEraser.IsOpen)
                popupEraser.IsOpen = false;//关闭橡皮事件
        }
        #endregion

        #region 获取调用控件名
        public string GetElementName(RoutedEventArgs e)
        {
            FrameworkElement fe = e.OriginalSource as FrameworkElement;
            if (fe != null)
            {
                return fe.Name;
            }
            else return string.Empty;
        }
        #endregion
        #region 把控件名加上后缀，用于判断后执行什么命令
        /// <summary>
        /// Drops the first three characters and appends "Command", so "btnCapture" becomes
        /// "CaptureCommand" and "btnSeal" becomes "SealCommand". A name shorter than three
        /// characters makes Substring throw.
        /// </summary>
        public string GetStrCommand(string str)
        {
            string strCommand = string.Empty;
            strCommand = str.Substring(3) + "Command";
            return strCommand;
        }
        #endregion
        #region 打开图片
        /// <summary>
        /// Returns every selected path, or null when the dialog is cancelled or closed.
        /// </summary>
        public string[] OpenImgDialog()
        {
            OpenFileDialog dig = new OpenFileDialog();
            dig.Filter = "Image files(*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            dig.Multiselect = true;// 打开多张图片      
            bool? result = dig.ShowDialog();
            if (result == true)
            {
                return dig.FileNames;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据图片路径生成BitmapImage
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public BitmapImage GetBitmapImageByPath(string filePath)
        {
            BitmapImage bitmapImage = new BitmapImage();
            if (File.Exists(filePath)) {
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                using (Stream file = new MemoryStream(File.ReadAllBytes(filePath)))
                {
                    bitmapImage.StreamSource = file;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();
                }
            }
            return bitmapImage;
        }
        #endregion
        #endregion
    }
}
