/*
 * 说明：
 *      1）用于实现多页教学逻辑
 *      2）在此类中实现页与页之间背景、画板的关联，当前页的设置
 *          此类若要实现发光镜等，画图区域应该在PageManager中实现
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows;
using System.Windows.Ink;
using DrawView_UIResource;
using System.Windows.Media.Imaging;
using System.IO;
//必须引入，否则FolderBrowserDialog无法识别
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Windows.Threading;

namespace ViedoShow
{
    /// <summary>
    /// Singleton that owns the ordered page list, the current page and the panel that shows page
    /// windows. Page 0 is the camera or capture page and cannot be deleted or saved. Every other
    /// page is an OperationWindow reached through its PageNode's parent chain. The sidebar state
    /// decides how a thumbnail click is handled: switch page, add to or remove from the comparison,
    /// or mark for saving.
    /// </summary>
    public class PageManager
    {
        #region 字段
        private static PageManager instance = null;
        private static object _lock = new object();
        /// <summary>
        /// Pages in index order. pageIndex is kept equal to list position: new pages take Count as
        /// their index, and DeletePage renumbers after a removal.
        /// </summary>
        public ObservableCollection<PageNode> m_pageList = null;

        /// <summary>
        /// SelectAll flips this flag, so consecutive calls alternately check and uncheck every
        /// thumbnail.
        /// </summary>
        public bool IsSelectAll = false;//是否已点击全选

        public EnumSidebarState sidebarState = EnumSidebarState.State_Normal;     //标记侧边栏状态
        /// <summary>
        /// Page indices currently in the comparison, in the order they were added. Thumb_Click
        /// refuses a tenth page, matching the 3×3 limit in ContrastPage.
        /// </summary>
        public List<int> m_ContrastPid = new List<int>();                         //对比页码集合
        #endregion

        #region 构造方法        

        private PageManager()
        {
            m_pageList = new ObservableCollection<PageNode>();
            editingMode = InkCanvasEditingMode.None;

            // Default pen attributes, 3 wide and 3 high. ChangedDrawingSize and
            // ChangedDrawingColor later change this same object in place.
            DrawingAttributes defaultAttribuate = new DrawingAttributes();
            defaultAttribuate.Color = (Color)ColorConverter.ConvertFromString("#ED482F");
            defaultAttribuate.Width = 3;
            defaultAttribuate.Height = 3;
            _defaultAttribuate = defaultAttribuate;

            #region 初始化WrapPanel
            if (wpPageContrast == null)
            {
                // The panel is sized to the full bound area. In comparison mode its margins and
                // each window's margin of 8 are subtracted in the ContrastPage size formulas.
                wpPageContrast = new WrapPanel();
                wpPageContrast.Orientation = Orientation.Horizontal;
                wpPageContrast.Width = CommonMethod.s_boundWidth;
                wpPageContrast.Height = CommonMethod.s_boundHeight;
            }
            #endregion
        }

        public static PageManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new PageManager();
                }
            }
            return instance;
        }
        #endregion

        #region 字段对应属性
        public PageNode curPageNode { get; set; }//当前页节点
        public EnumPageMode curPageMode { get; set; }//当前页模式

        public Grid gridPageEdit { get; set; }//页面中心
        public OperationWindow camerapage { get; set; }//摄像头页面
        public WrapPanel wpPageContrast { get; set; }//当前对比页面集合
        public DrawingAttributes _defaultAttribuate { get; set; }//默认当前画笔样式
        public InkCanvasEditingMode editingMode { get; set; }//默认模式
        public Size eraserSize { get; set; }//橡皮擦大小
              
        /// <summary>
        /// Exposes the same collection that m_pageList refers to.
        /// </summary>
        public ObservableCollection<PageNode> pageList
        {
            get { return m_pageList; }
        }
        /// <summary>
        /// 对比模式，标识，类似wpf依赖属性变化的通知
        /// </summary>
        private bool isContrast = false;
        /// <summary>
        /// The setter applies the comparison margin of 24 left, 24 top, 24 right and 14 bottom, and
        /// resets it to 0 when leaving comparison mode. ContrastPage's height formulas subtract
        /// exactly 24 + 14.
        /// </summary>
        public bool IsContrast
        {
            get { return isContrast; }
            set
            {
                isContrast = value;
                if (isContrast)
                {
                    #region 显示效果调整
                    wpPageContrast.Margin = new Thickness(24, 24, 24, 14);
                    #endregion
                }
                else
                {
                    #region 显示效果调整
                    wpPageContrast.Margin = new Thickness(0, 0, 0, 0);
                    #endregion
                }
            }
        }
        #endregion

        #region 初始化对比模式
        public void InitContrast()
        {
            // Starts the comparison with the current page as its first member.
            IsContrast = true;
            ContrastPage(curPageNode.pageIndex);//默认当前页选中
        }

        #region 退出对比模式
        /// <summary>
        /// Every window except page 0's is restored to full size with default state and removed.
        /// Page 0's window stays in the panel, collapsed. The method then switches to page 0.
        /// </summary>
        public void ExitContrast()
        {
            #region 去掉对比模式
            IsContrast = false;
            #endregion
            m_ContrastPid.Clear();///清除页码数记录
            // The loop indexes instead of using foreach, because the panel's children are removed
            // inside it. i-- makes the next child, shifted into slot i, get checked.
            for (int i = 0; i < wpPageContrast.Children.Count; i++)
            {
                UIElement ue = wpPageContrast.Children[i];
                if (ue is OperationWindow)
                {
                    #region 还原显示效果
                    OperationWindow ow = ue as OperationWindow;//转换为操作界面
                    ow.SetSize(CommonMethod.s_boundWidth, CommonMethod.s_boundHeight);
                    ow.HiddenImg();//隐藏背景图
                    ow.RestoreState();//还原状态为默认（无缩放，旋转等默认状态）
                    ow.IsSelect = false;
                    ow.SetDefaultBorder();
                    ow.m_PageNode.ClaerEraser();
                    #endregion
                    ow.Margin = new Thickness(0);
                    ow.Visibility = Visibility.Visible;
                    #region 第一页的显示问题
                    if (ow.pageindex == 0)
                    {
                        ow.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        wpPageContrast.Children.Remove(ow);
                        i--;
                    }
                    #endregion
                }
            }
            // Assumes the caller has already set sidebarState to normal, so this click takes the
            // page-switch branch.
            Thumb_Click(pageList.FirstOrDefault(o => o.pageIndex == 0).pageThumb);
        }
        #endregion


        #endregion

        #region 方法

        #region 切换页码
        /// <summary>
        /// Behaves according to sidebarState. Normal switches the page, Contrast toggles the page's
        /// membership in the comparison, and Save only keeps page 0 unchecked.
        /// </summary>
        public void Thumb_Click(ThumbButton obj)
        {
            #endregion


            if (sidebarState == EnumSidebarState.State_Normal)
            {
                //取消所有选择页，再设置当前选择页
                var panel = obj.Parent as WrapPanel;
                // Unchecks every thumbnail in the same panel before checking the clicked one, so
                // only one stays checked in normal mode.
                foreach (var item in panel.Children)
                {
                    if (item is ThumbButton)
                    {
                        (item as ThumbButton).IsChecked = false;
                    }
                }
                obj.IsChecked = true;
                //删除上次缓存页
                ChangeThumb(obj.index);
                #region 截屏按钮的显示
                ExcuteMenuCommand.GetInstance().ChangeCaptureVisibility(obj.index == 0);
                #endregion
            }
            else if(sidebarState == EnumSidebarState.State_Contrast)
            {
                // Only a page not yet in the comparison counts against the limit. A page already
                // in it always reaches ContrastPage, which removes it.
                if (!m_ContrastPid.Contains(obj.index))
                {
                    if (m_ContrastPid.Count == 9)
                    {
                        obj.IsChecked = false;

                        // The text of the limit message comes from the camera page's resources
                        // under MaxContrastNum.
                        MessageBox.Show(camerapage.FindResource("MaxContrastNum").ToString());
                        return;
                    }
                }
                ContrastPage(obj.index);
            }
            else if(sidebarState == EnumSidebarState.State_Save)
            {
                // Other thumbnails keep whatever check state the click gave them, and SavePic
                // writes those that are checked.
                if (obj.index == 0)
                    obj.IsChecked = false;
            }
        }
        //页面切换方法
        public void ChangeThumb(int index)
        {
            #region 当前不是截屏页，删除上次画布至相应集合；涉及橡皮擦清除数据恢复问题
            if (curPageNode.pageIndex == 0)
                camerapage.Visibility = Visibility.Collapsed;
            else
            {
                // Relies on the window of the current non-zero page being the second child of the
                // panel, after page 0's window.
                if (wpPageContrast.Children.Count > 1)
                    wpPageContrast.Children.RemoveAt(1);
            }
            #endregion

            #region 切换对应页面
            curPageNode = pageList.FirstOrDefault(o => o.pageIndex == index);
            if (curPageNode.pageIndex == 0)
            {//切换回截屏页面
                camerapage.Visibility = Visibility.Visible;
            }
            else
            {//切换至录像页
                // Climbs the visual parents from the page's canvas up to its OperationWindow. This
                // only works while OperationWindow keeps this exact nesting of Canvas, StackPanel
                // and another element, otherwise the cast gives null.
                OperationWindow oow = ((((curPageNode.Parent as Canvas).Parent as StackPanel).Parent as FrameworkElement).Parent as OperationWindow);
                if (!wpPageContrast.Children.Contains(oow))
                    wpPageContrast.Children.Add(oow);
            }
            App.DoEvents();
            #endregion
        }

        #region 对比页面
        /// <summary>
        /// Toggles a page in or out of the comparison, then resizes every window in the panel into
        /// a grid chosen by how many pages are compared.
        /// </summary>
        public void ContrastPage(int index)
        {
            // Full screen is left first, so the grid is built from the normal layout and the page
            // that was full screen gets its saved size back.
            if(IsFullScreen)
            {
                Fun_FullScreen(false);
            }        
            PageNode pageNode = pageList.FirstOrDefault(o => o.pageIndex == index);

            if (m_ContrastPid.Contains(index))
            {
                m_ContrastPid.Remove(index);//保存目前正处于对比中的页面记录
                // The loop stops after the first match, because removing a child from the
                // collection being enumerated would make the next step of foreach throw.
                foreach (var item in wpPageContrast.Children)
                {
                    if (item is OperationWindow)
                    {
                        OperationWindow owTemp = item as OperationWindow;
                        if (owTemp.pageindex == index)
                        {
                            #region 恢复仅当前页模式的显示效果
                            owTemp.SetSize(CommonMethod.s_boundWidth, CommonMethod.s_boundHeight);
                            owTemp.HiddenImg();//隐藏背景图
                            owTemp.RestoreState();//还原状态为默认（无缩放，旋转等默认状态）
                            owTemp.IsSelect = false;
                            owTemp.SetDefaultBorder();
                            owTemp.Margin = new Thickness(0);
                            owTemp.m_PageNode.ClaerEraser();
                            #endregion
                            #region 截屏页显示问题
                            // Page 0's window is only collapsed, because the camera window stays
                            // in the panel for normal mode.
                            if (owTemp.pageindex == 0)
                            {
                                owTemp.Visibility = Visibility.Collapsed;
                            }
                            else
                                wpPageContrast.Children.Remove(owTemp);
                            #endregion
                            break;
                        }
                    }
                }
            }
            else
            {
                OperationWindow ow;
                if (pageNode.pageIndex == 0)
                {//截屏界面问题
                    // Page 0 uses the stored camera window rather than the parent chain.
                    ow = camerapage;
                    camerapage.Visibility = Visibility.Visible;
                }
                else
                {
                    ow = (((((pageNode.Parent as Canvas).Parent as StackPanel).Parent as FrameworkElement).Parent) as OperationWindow);
                    if (!wpPageContrast.Children.Contains(ow))
                        wpPageContrast.Children.Add(ow);
                }
                #region 设置显示效果
                ow.Margin = new Thickness(8);
                ow.SetContrastBorder();
                #endregion
                m_ContrastPid.Add(index);
            }

            double wControl = 0;
            double hControl = 0;
            #region 动态改变每个对比页面大小
            // Each column loses 16 to its two margins of 8, and each row loses 16 the same way; 48
            // and 24 + 14 are the panel margins. Up to 2 pages use 2×1, up to 4 use 2×2, up to 6
            // use 3×2 and up to 9 use 3×3. For example, with s_boundWidth 1000 and 3 pages, the
            // width is (1000 − 48 − 48) / 3 ≈ 301.3.
            if (m_ContrastPid.Count <= 2)
            {
                wControl = (CommonMethod.s_boundWidth - 48 - 2 * 8 * 2) / 2;
                hControl = (CommonMethod.s_boundHeight - 24 - 14 - 16 - 72 - 2 * 5) / 1;
            }
            else if (m_ContrastPid.Count <= 4)
            {
                wControl = (CommonMethod.s_boundWidth - 48 - 2 * 8 * 2) / 2;
                hControl = (CommonMethod.s_boundHeight - 24 - 14 - 32 - 72 - 2 * 5) / 2;
            }
            else if (m_ContrastPid.Count <= 6)
            {
                wControl = (CommonMethod.s_boundWidth - 48 - 3 * 8 * 2) / 3;
                hControl = (CommonMethod.s_boundHeight - 24 - 14 - 32 - 72 - 2 * 5) / 2;
            }
            else if (m_ContrastPid.Count <= 9)
            {
                wControl = (CommonMethod.s_boundWidth - 48 - 3 * 8 * 2) / 3;
                hControl = (CommonMethod.s_boundHeight - 24 - 14 - 48 - 72 - 2 * 5) / 3;
            }

            // The foreach casts each child, so every child of the panel must be an
            // OperationWindow. Collapsed children are resized too.
            foreach (OperationWindow item in wpPageContrast.Children)
            {
                item.SetSize(wControl, hControl);
            }

            #endregion

            App.DoEvents();
        }
     
        #region 清除所有对比页面选中状态
        /// <summary>
        /// Clears the first selected window found and stops, so only one selected window is cleared
        /// per call.
        /// </summary>
        public void ContrastClearSelect()
        {
            foreach (var item in wpPageContrast.Children)
            {
                if (item is OperationWindow)
                {
                    OperationWindow ow = item as OperationWindow;
                    if (ow.IsSelect)
                    {
                        ow.IsSelect = false;
                        break;
                    }
                }
            }
        }
        #endregion
        #endregion
        #region 全选功能
        /// <summary>
        /// Page 0 is skipped, so it never becomes checked for saving.
        /// </summary>
        public void SelectAll()
        {
            foreach (var item in m_pageList)
            {
                if (item != null)
                {
                    if (item.pageIndex == 0)
                    {
                        continue;
                    }
                    item.pageThumb.IsChecked = !IsSelectAll;
                }
            }
            IsSelectAll = !IsSelectAll;
        }
        #endregion
        #region 保存图片
        /// <summary>
        /// Each checked thumbnail, except page 0's, is encoded as a PNG from its contentSource into
        /// the chosen folder. Each file name is the first five characters of a new GUID plus
        /// ".png". Cancelling the dialog writes nothing, and the message appears only when at least
        /// one file was written.
        /// </summary>
        public void SavePic()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "请选择文件路径";
            BitmapEncoder bitmapEncoder = null;
            int count = 0;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string modelFile = dialog.SelectedPath;
                foreach (var item in m_pageList)
                {
                    if (item != null)
                    {
                        if (item.pageIndex == 0)
                        {
                            continue;
                        }
                        ThumbButton tb = item.pageThumb;
                        if (tb.IsChecked == true)
                        {
                            bitmapEncoder = new PngBitmapEncoder();
                            bitmapEncoder.Frames.Add(BitmapFrame.Create(tb.contentSource as BitmapSource));
                            using (MemoryStream stream = new MemoryStream())
                            {
                                bitmapEncoder.Save(stream);
                                byte[] datas = stream.ToArray();
                                File.WriteAllBytes(modelFile + "/" + Guid.NewGuid().ToString().Substring(0, 5) + ".png", datas);
                                stream.Dispose();
                                count++;
                            }
                        }
                    }
                }
                if (count > 0)
                {
                    MessageBox.Show("已成功保存" + count.ToString() + "张图片");
                }
            }
        }
        #endregion
        #region 添加新页
        /// <summary>
        /// Creates the page-0 node, puts its thumbnail first in the strip, and makes it both the
        /// current page and the camera window. AddPageNoRefresh() captures from curPageNode, so
        /// this must run first.
        /// </summary>
        public OperationWindow AddPage()
        {
            #region 未对比模式下，使用 （右侧缩略图），（背景图 ，底层，顶层画板 双击事件---PageNode类）
            PageNode pageNode = new PageNode();
            // Removing the handler before adding it keeps Thumb_Click subscribed exactly once.
            pageNode.ThumbClickAction -= Thumb_Click;
            pageNode.ThumbClickAction += Thumb_Click;

            m_pageList.Add(pageNode);
            #region 操作界面添加新缩略图
            #region 采用页面编辑信息
            ExcuteMenuCommand.GetInstance().mainWindow.wrpnlpageThumb.Children.Insert(0, pageNode.pageThumb);
            #endregion
            #endregion
            OperationWindow ow = new OperationWindow(pageNode);
            curPageNode = pageNode;
            camerapage = ow;
            #endregion
            return ow;
        }
        /// <summary>
        /// 添加页面时不更新显示截屏内容
        /// </summary>
        public OperationWindow AddPageNoRefresh()
        {
            ImageSource imgSource = curPageNode.Capture();
            return AddPageNoRefresh(imgSource);
        }
        /// <summary>
        /// The new page takes m_pageList.Count as its index, so with pages 0–3 present it becomes
        /// page 4. Its thumbnail is appended, and curPageNode is not changed. The returned window
        /// is not placed in the panel here; ChangeThumb or ContrastPage adds it later through the
        /// node's parent chain.
        /// </summary>
        public OperationWindow AddPageNoRefresh(ImageSource source)
        {
            PageNode pageNode = new PageNode(source, m_pageList.Count);
            pageNode.ThumbClickAction -= Thumb_Click;
            pageNode.ThumbClickAction += Thumb_Click;

            m_pageList.Add(pageNode);
            #region 操作界面添加新缩略图
            #region 采用页面编辑信息
            ExcuteMenuCommand.GetInstance().mainWindow.wrpnlpageThumb.Children.Add(pageNode.pageThumb);
            #endregion
            #endregion
            OperationWindow ow = new OperationWindow(pageNode);
            return ow;
        }
        #endregion
        #region 删除当前页
        /// <summary>
        /// Page 0 is never deleted. Another page is removed from the list and the strip, then the
        /// page before it is shown, and all pages are renumbered.
        /// </summary>
        public void DeletePage()
        {
            if (curPageNode.pageIndex == 0)//不允许删除当前页
                return;
            m_pageList.Remove(curPageNode);
            ExcuteMenuCommand.GetInstance().mainWindow.wrpnlpageThumb.Children.Remove(curPageNode.pageThumb);
            // curPageNode still refers to the deleted node, so index − 1 is the page before it. In
            // the normal state, ChangeThumb also removes the deleted page's window from the panel
            // as the page it is leaving.
            Thumb_Click(pageList.FirstOrDefault(o => o.pageIndex == (curPageNode.pageIndex - 1)).pageThumb);
            // Renumbers nodes and thumbnails to their list positions. Deleting page 2 of 0–4 shows
            // page 1, and the old pages 3 and 4 become 2 and 3.
            int i = 0;
            foreach (var item in m_pageList)
            {
                if (item != null)
                {
                    item.pageIndex = i;
                    item.pageThumb.index = i;
                    i++;
                }
            }
        }
        #endregion


        #region 改变画笔颜色
        /// <summary>
        /// 画笔颜色
        /// </summary>
        /// <param name="brush"></param>
        public void ChangedDrawingColor(Brush brush)
        {
            _defaultAttribuate.Color = ((SolidColorBrush)brush).Color;
        }
        /// <summary>
        /// 画笔粗细
        /// </summary>
        /// <param name="size"></param>
        public void ChangedDrawingSize(double size)
        {
            _defaultAttribuate.Width = size;
            _defaultAttribuate.Height = size;
        }
        #endregion

        #region 改变画笔状态
        /// <summary>
        /// 改变每页的编辑状态
        /// </summary>
        /// <param name="editmode"></param>
        public void ChangedEditMode(InkCanvasEditingMode editmode)
        {
            editingMode = editmode;
            foreach (PageNode item in pageList)
            {
                item.ChangedEditMode(editmode);
                #region 限制橡皮擦最小尺寸
                // In point-erase mode, an eraser narrower than 10 on a page is replaced by a 20×20
                // rectangle.
                if (editmode == InkCanvasEditingMode.EraseByPoint)
                {//橡皮擦不能太小
                    if (item._inkCanvas.EraserShape.Width < 10)
                    {
                        item._inkCanvas.EraserShape = new RectangleStylusShape(20, 20);
                    }
                }
                #endregion 
            }
        }
        #region 橡皮擦变换大小
        /// <summary>
        /// 改变每页的橡皮擦大小
        /// </summary>
        /// <param name="size"></param>
        public void ChangeEraserSize(double size)
        {
            foreach (PageNode item in pageList)
            {
                item.ChangeEraserSize(size, size);
            }
        }
        #endregion
        #endregion
        #region 全屏模式切换
        public bool IsFullScreen = false;
        private double m_oldwidth = 0;
        private double m_oldheight = 0;
        /// <summary>
        /// true shows only the current page's window, at full bound size, and collapses the rest.
        /// false shows the compared pages again and returns the current one to the size saved when
        /// full screen was entered.
        /// </summary>
        public void Fun_FullScreen(bool IsFlag)
        {
            IsFullScreen = IsFlag;
            if(IsFlag)
            {
                // Saved here and restored when full screen is turned off, so calling false without
                // an earlier true restores a size of 0.
                m_oldwidth = curPageNode.pageWidth;
                m_oldheight = curPageNode.pageHeight;
                foreach(var item in wpPageContrast.Children)
                {
                    if(item is OperationWindow)
                    {
                        OperationWindow oww = item as OperationWindow;
                        if(oww.pageindex == curPageNode.pageIndex)
                        {
                            oww.Margin = new Thickness(0);
                            wpPageContrast.Margin = new Thickness(0);

                            oww.SetSize(CommonMethod.s_boundWidth, CommonMethod.s_boundHeight);
                            oww.RestoreState();
                            oww.Visibility = Visibility.Visible;
                            oww.OperationTool.btnWindowMax.Visibility = Visibility.Hidden;
                            oww.OperationTool.btnWindowNormal.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            oww.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in wpPageContrast.Children)
                {
                    if (item is OperationWindow)
                    {
                        OperationWindow oww = item as OperationWindow;
                        if (m_ContrastPid.Contains(oww.pageindex))
                            oww.Visibility = Visibility.Visible;
                        if (oww.pageindex == curPageNode.pageIndex)
                        {
                            oww.Margin = new Thickness(8);
                            // Restores the same comparison margin that IsContrast applies.
                            wpPageContrast.Margin = new Thickness(24, 24, 24, 14);

                            oww.SetSize(m_oldwidth, m_oldheight);
                            oww.RestoreState();
                            oww.OperationTool.btnWindowMax.Visibility = Visibility.Visible;
                            oww.OperationTool.btnWindowNormal.Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
        }

        #endregion
        #region 旋转
        //旋转
        public void Fun_Rotate()
        {
            #region rotate旋转
            // Expects the canvas RenderTransform to be a TransformGroup with the RotateTransform
            // at position 2. Each call adds 90°, so four calls reach 360°.
            RotateTransform rotateTransform1 = (((curPageNode._inkCanvas.RenderTransform as TransformGroup)).Children[2] as RotateTransform);
            rotateTransform1.Angle += 90;
            #endregion
        }
        #endregion
        #region 放大
        //放大
        public void Fun_ZommOut()
        {
            // Multiplies both scale factors of the ScaleTransform at position 0 by 1.1.
            double Coefficient = 1.1;
            ScaleTransform imgScale = ((curPageNode._inkCanvas.RenderTransform as TransformGroup)).Children[0] as ScaleTransform;
            imgScale.ScaleX *= Coefficient;
            imgScale = ((curPageNode._inkCanvas.RenderTransform as TransformGroup)).Children[0] as ScaleTransform;
            imgScale.ScaleY *= Coefficient;
        }
        #endregion
        #region 缩小
        //缩小
        public void Fun_ZommIn()
        {
            // 0.9091 is close to 1/1.1, so one zoom out followed by one zoom in gives 1.1 × 0.9091
            // ≈ 1.00001, close to the original scale.
            double Coefficient = 0.9091;
            ScaleTransform imgScale = ((curPageNode._inkCanvas.RenderTransform as TransformGroup)).Children[0] as ScaleTransform;
            imgScale.ScaleX *= Coefficient;
            imgScale = ((curPageNode._inkCanvas.RenderTransform as TransformGroup)).Children[0] as ScaleTransform;
            imgScale.ScaleY *= Coefficient;
        }
        #endregion
        #region 删除
        /// <summary>
        /// 右键菜单选择是否选中当前页缩略图，调用Thumb_Click(obj); 
        /// </summary>
        public void Fun_Delete()
        {
            // The thumbnail is unchecked before Thumb_Click runs. In the comparison state, a page
            // already being compared is then removed from the comparison.
            curPageNode.pageThumb.IsChecked = false;
            Thumb_Click(curPageNode.pageThumb);
        }
        #endregion
        #endregion
    }
}
