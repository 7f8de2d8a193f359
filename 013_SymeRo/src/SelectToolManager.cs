/*
 * Tracks which elements on the current page are selected and moves or resizes them. For each
 * selected element it builds a SelectContentControl handle on the page's toolCanvas and keeps the
 * pair in selectedElments. The constructor routes the static MoveThumb and ScaleThumb hooks to
 * this instance, so every drag runs in three steps. Started resets the offsets, Delta applies each
 * increment to every element and its handle, and Completed restores the handles and records one
 * undo entry. Point and box selection hit-test the page children and pass the result to
 * ExcuteAttribuateCommand. During a move, dashed guide lines mark edges that lie within
 * MinInterval of other elements or of the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using SymeRo;
using DrawView_UIResource.SelectResource;

using DrawView_CommonLib;

using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewTable;
using SymeRo.DrawViewFormulas;
using SymeRo.TextNode;

using SymeRo.RecoderAction;
using SymeRo.CustomControl;
using SymeRo.CustomCommand;

namespace SymeRo
{
    /// <summary>
    /// 对象选择管理器
    /// </summary>
    public class SelectToolManager
    {
        /// <summary>
        /// Lazily created by GetInstance; the private constructor means this is the only way to get
        /// a SelectToolManager.
        /// </summary>
        private static SelectToolManager instance = null;//单实例

        /// <summary>
        /// Guards only the first creation of the instance; no other member in this class takes this
        /// lock.
        /// </summary>
        private static readonly object _lock = new object();//锁

        /// <summary>
        /// Snap distance in canvas units. A selection edge or center that lies closer than this to
        /// an unselected element's edge or center, or to a page edge, gets a guide line. For
        /// example, a selection top at 103 against a candidate top at 100 gives an offset of 3,
        /// which is below 5, so a line is drawn.
        /// </summary>
        public const double MinInterval = 5;
        /// <summary>
        /// Guide lines extend this far past the outer ends of the two rectangles being compared. A
        /// horizontal guide spanning x 100 to 300 is drawn from 60 to 340.
        /// </summary>
        public const double redundant = 40;

        /// <summary>
        /// Handle size captured when a scale drag starts.
        /// </summary>
        private double m_oldWidth;
        private double m_oldHeight;
        /// <summary>
        /// Shared by both drag kinds, with different meanings. During a scale it holds the previous
        /// event's raw change, so each event applies only the increment since then. During a move
        /// it is a running sum of the per-event changes. Either way the final value goes into the
        /// undo record.
        /// </summary>
        private double m_offsetX;
        private double m_offsetY;

        /// <summary>
        /// Snap distance last found by the guide-line checks. Each matching check overwrites it, so
        /// the last match in AddAssistLine's call order wins. ClearAssistLine resets it to 0, and
        /// MoveCopyElement reads it.
        /// </summary>
        private double Xoffset = 0;
        private double Yoffset = 0;

        /// <summary>
        /// One shared dashed outline drawn around the whole selection when more than one element is
        /// selected.
        /// </summary>
        private Rectangle m_selectedRect;

        /// <summary>
        /// Handle being built for the current item inside SetSelectedElements.
        /// </summary>
        private SelectContentControl m_OperationTool;

        /// <summary>
        /// The current page's toolCanvas, refreshed at each SetSelectedElements call.
        /// SetSelectedRect relies on it already being set.
        /// </summary>
        private Canvas parent = null;          //选择器父节点

        /// <summary>
        /// Children of the page's cacheLayer that are not selection keys. GetCurrentNoElement
        /// rebuilds it before every guide-line pass.
        /// </summary>
        public List<FrameworkElement> currentNoSelectElements = new List<FrameworkElement>();

        /// <summary>
        /// Maps each selected element to its handle. When a Path is selected, SetSelectedElements
        /// stores its parent shape as the key, so the shape is what other methods find here.
        /// </summary>
        public Dictionary<FrameworkElement, SelectContentControl> selectedElments = new Dictionary<FrameworkElement, SelectContentControl>();

        /// <summary>
        /// Thumb alignment from the latest scale event. ScaleSelectedLineTool uses it to decide
        /// which line end moved, and ScaleCompleted records it for undo.
        /// </summary>
        private HorizontalAlignment m_HorizontalAlignment = HorizontalAlignment.Center;
        private VerticalAlignment m_VerticalAlignment = VerticalAlignment.Center;

        /// <summary>
        /// Handle whose ScaleThumb began the current scale drag, found through the thumb's
        /// DataContext.
        /// </summary>
        public SelectContentControl m_curControl;

        /// <summary>
        /// Guide lines currently added to cacheLayer, kept so ClearAssistLine removes exactly these
        /// and nothing else.
        /// </summary>
        private List<Line> lineList = new List<Line>();

        /// <summary>
        /// Last element handled by SetSelectedElements.
        /// </summary>
        private FrameworkElement m_curSelectObj = null;

        /// <summary>
        /// Context menu placed by the last right click; it is removed and replaced on the next one.
        /// </summary>
        private MenuRight menuRight;

        /// <summary>
        /// Wires the thumb hooks first, then builds the reusable multi-selection outline.
        /// </summary>
        private SelectToolManager()
        {
            // Attaches this instance's handlers to the static MoveThumb and ScaleThumb hooks,
            // replacing any handlers already there.
            InsertAction();

            // One-unit stroke with dash pattern {2}, coloured from the "BorderColor" language
            // resource.
            m_selectedRect = new Rectangle()
            {
                Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(LanguageCustomTool.getResByKey("BorderColor"))),
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection() { 2 },
            };
        }

        #region 单实例操作

        /// <summary>
        /// 获取单实例
        /// 线程安全
        /// </summary>
        /// <returns>SelectToolManager实例</returns>
        public static SelectToolManager GetInstance()
        {
            //双重检测锁
            if (instance == null)
            {
                // The outer null test skips the lock once the instance exists. The inner test
                // stops a thread that waited on the lock from building a second instance.
                lock (_lock)
                {
                    if (instance == null)
                        instance = new SelectToolManager();
                }
            }
            return instance;
        }

        #endregion

        #region 拖动，触控及放大缩小拉伸方法

        /// <summary>
        /// 设置选择工具的选中Rect的大小及位置
        /// </summary>
        /// <param name="rect"></param>
        private void SetSelectedRect(Rect rect)
        {
            // Removing the outline before adding it keeps the single shared Rectangle from being
            // added to the same Children collection twice.
            parent.Children.Remove(m_selectedRect);
            // Pads the outline by 15 on every side. A rect at (100,50) sized 200×80 gives an
            // outline at (85,35) sized 230×110.
            m_selectedRect.Width = rect.Width + 30;
            m_selectedRect.Height = rect.Height + 30;
            Canvas.SetLeft(m_selectedRect, rect.X - 15);
            Canvas.SetTop(m_selectedRect, rect.Y - 15);
            parent.Children.Add(m_selectedRect);
        }


        /// <summary>
        /// 伸缩拉伸操作开始
        /// </summary>
        /// <param name="dragStartedEventArgs"></param>
        private void ScaleDragStarted(Object obj, DragStartedEventArgs e)
        {
            // Starting from zero makes the first Delta event apply its full change.
            m_offsetX = m_offsetY = 0;

            // The thumb's DataContext is taken as its SelectContentControl; if it is not one, the
            // cast yields null and reading Width on the next line throws.
            m_curControl = (obj as ScaleThumb).DataContext as SelectContentControl;

            m_oldWidth = m_curControl.Width;
            m_oldHeight = m_curControl.Height;
        }

        /// <summary>
        /// 缩放操作
        /// </summary>
        /// <param name="dragDeltaEventArgs"></param>
        private void ScaleDragDelta(Object obj, DragDeltaEventArgs e)
        {
            // One thumb drives the whole selection: every selected element receives the same
            // increment with this thumb's alignments.
            ScaleThumb thumb = obj as ScaleThumb;

            // Increment per element is e.HorizontalChange minus m_offsetX. If two events report 4
            // and then 10, the second call passes 6.
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> selectedItem in selectedElments)
            {
                FrameworkElement item = selectedItem.Key;
                SelectContentControl tool = selectedItem.Value;

                // The handle is made almost invisible while the element changes underneath it.
                // ScaleCompleted sets it back to 1.
                tool.Opacity = 0.001;

                if (item is LineNode)
                {
                    // A line keeps its end-cap style, which is passed through to ChangeLineNode
                    // with the alignment and increments.
                    EnumEndTopType endTopType = (item as LineNode).endTopStyle;
                    (item as LineNode).ChangeLineNode(thumb.HorizontalAlignment, e.HorizontalChange - m_offsetX, e.VerticalChange - m_offsetY, endTopType);
                }
                else if (item is ArrowNode)
                {
                    (item as ArrowNode).ChangeArrowNode(thumb.HorizontalAlignment, e.HorizontalChange - m_offsetX, e.VerticalChange - m_offsetY);
                }
                else if (item is AudioNode)
                {
                    // Audio nodes are never resized by a scale drag.
                    continue;
                }
                else if (item is TextTableNode)
                {
                    (item as TextTableNode).ScaleTransform(e.HorizontalChange - m_offsetX, e.VerticalChange - m_offsetY, thumb.HorizontalAlignment, thumb.VerticalAlignment);
                }
                else if (item is TextBoxNode)
                {
                    (item as TextBoxNode).ScaleTransform(e.HorizontalChange - m_offsetX, 0, thumb.HorizontalAlignment, thumb.VerticalAlignment);
                }
                else
                {
                    // Every remaining type goes through Scale, which sorts out shapes, formulas
                    // and plain elements.
                    Scale(item, e.HorizontalChange - m_offsetX, e.VerticalChange - m_offsetY, thumb.HorizontalAlignment, thumb.VerticalAlignment);
                }
            }

            // Kept for ScaleCompleted, which uses it after the drag ends.
            m_HorizontalAlignment = thumb.HorizontalAlignment;
            m_VerticalAlignment = thumb.VerticalAlignment;

            // Stores the raw change rather than the increment, so the next event's subtraction
            // gives the new increment. The last values stored become the undo parameters.
            m_offsetX = e.HorizontalChange;
            m_offsetY = e.VerticalChange;
        }

        /// <summary>
        /// 缩放操作结束
        /// </summary>
        /// <param name="dragCompletedEventArgs"></param>
        private void ScaleDragCompleted(Object obj, DragCompletedEventArgs e)
        {
            // Refits handles to the resized elements and records the undo entry.
            ScaleCompleted();//缩放线，处理线的端点
            // Puts the page back in Edit mode; M_OperationTool_TouchDown sets it to None when a
            // handle is touched.
            PageManager.GetInstance().curPageNode.curPageMode = EnumPageMode.Edit;
        }

        /// <summary>
        /// 操作完成后，对线段端点的处理
        /// </summary>
        private void ScaleCompleted()
        {
            // Collects the elements that take part in the single undo record for this scale.
            List<FrameworkElement> list = new List<FrameworkElement>();

            // Walks the dictionary by position with ElementAt; the entries are only read, not
            // added or removed.
            for (int i = 0; i < selectedElments.Count; i++)
            {
                var item = selectedElments.ElementAt(i);
                FrameworkElement element = item.Key;

                // Audio entries are left out of both the handle refit and the undo list.
                if (element is AudioNode) continue;

                // For each element type the handle is rebuilt or refitted so that it matches the
                // element's new geometry.
                SelectContentControl control = item.Value;

                // Arrows need fresh handle content built from their changed path.
                if (element is ArrowNode)
                {
                    //箭头
                    ScaleSelectedArrowTool(control, element as ArrowNode);
                }
                else if (element is LineNode)
                {
                    // Lines only update the handle end point, chosen by the dragged thumb's side.
                    ScaleSelectedLineTool(control, element as ShapeBase);
                }
                else if (element is FormulasNode)
                {
                    (element as FormulasNode).ScaleTransform(new Rect(InkCanvas.GetLeft(element), InkCanvas.GetTop(element), element.Width, element.Height));
                    // The formula first rescales itself to its current InkCanvas rect, and the
                    // handle is then fitted to that same rect.
                    control.ScaleTransform(new Rect(InkCanvas.GetLeft(element), InkCanvas.GetTop(element), element.Width, element.Height));
                }
                else
                    control.ScaleTransform(new Rect(InkCanvas.GetLeft(element), InkCanvas.GetTop(element), element.Width, element.Height));

                // Restores the opacity lowered in ScaleDragDelta.
                control.Opacity = 1;
                // A Path is recorded through its parent so the undo entry refers to the shape that
                // owns it.
                if (element is Path)
                {
                    list.Add(element.Parent as FrameworkElement);
                }
                else
                {
                    list.Add(element);
                }
            }

            // One undo entry covers the whole selection. It stores the last raw change and the
            // thumb alignments, so the scale can be replayed or reversed.
            ExcuteMenuCommand.GetInstance().RecorderCollection(list, EnumElementActionType.ScaleTranform
                ,new ArrayList() {m_offsetX,m_offsetY,m_HorizontalAlignment,m_VerticalAlignment}
                );
            // Refreshes the page thumbnail so it shows the new sizes.
            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 箭头
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="item"></param>
        private void ScaleSelectedArrowTool(SelectContentControl tool, ArrowNode item)
        {
            // Builds a temporary handle from the arrow's current path to obtain up-to-date line
            // content. It copies that content's data and then swaps the content into the existing
            // handle, so the handle object and its dictionary entry stay the same.
            TranslateLineControl control = tool.Content as TranslateLineControl;
            SelectContentControl controlArrow = new SelectContentControl(item.path);
            (tool.Content as TranslateLineControl).data = (controlArrow.Content as TranslateLineControl).data;
            tool.Content = controlArrow.Content;

            // Converts the top-left of the path bounds into the parent's coordinates. Subtracting
            // the bounds offset then gives the handle origin. For example, bounds X of 10
            // translated to 110 places the handle at 100.
            Point point = item.TranslatePoint(new Point(item.path.Data.Bounds.X, item.path.Data.Bounds.Y),
                                                           item.Parent as UIElement);

            InkCanvas.SetLeft(tool, point.X - item.path.Data.Bounds.X);
            InkCanvas.SetTop(tool, point.Y - item.path.Data.Bounds.Y);
        }

        /// <summary>
        /// 直线
        /// </summary>
        private void ScaleSelectedLineTool(SelectContentControl tool, ShapeBase shape)
        {
            // The shape's path data is expected to be a LineGeometry.
            TranslateLineControl control = tool.Content as TranslateLineControl;
            LineGeometry geometry = shape.path.Data as LineGeometry;

            // Only Right and Left thumbs change a line handle; any other alignment leaves it
            // untouched.
            switch (m_HorizontalAlignment)
            {
                // Right thumb: the end point moved. The handle takes the new end and geometry only
                // if the line is still longer than s_MinSize.
                case HorizontalAlignment.Right:
                    if (CommonMethod.CalculateLineLength(geometry.StartPoint.X, geometry.StartPoint.Y,
                            geometry.EndPoint.X, geometry.EndPoint.Y) > CommonVariable.s_MinSize)
                    {
                        control.X2 = geometry.EndPoint.X;
                        control.Y2 = geometry.EndPoint.Y;
                        control.data = shape.path.Data;
                    }
                    break;
                // Left thumb: the start moved, so besides taking the new end and geometry the
                // handle is also moved to the shape's current Canvas position.
                case HorizontalAlignment.Left:

                    if (CommonMethod.CalculateLineLength(geometry.StartPoint.X, geometry.StartPoint.Y,
                            geometry.EndPoint.X, geometry.EndPoint.Y) > CommonVariable.s_MinSize)
                    {
                        control.X2 = geometry.EndPoint.X;
                        control.Y2 = geometry.EndPoint.Y;
                        control.data = shape.path.Data;

                        // Canvas.GetLeft on the shape gives the new origin after the start point
                        // moved.
                        Canvas.SetLeft(tool, Canvas.GetLeft(shape));
                        Canvas.SetTop(tool, Canvas.GetTop(shape));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 图形大小缩放操作
        /// </summary>
        /// <param name="element"></param>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="horizontalAlignment"></param>
        /// <param name="verticalAlignment"></param>
        public void Scale(FrameworkElement element, double offsetX, double offsetY, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            // Resizes one element by an increment that belongs to a thumb side. Shapes and
            // formulas do their own geometry; other types change Width, Height and position here
            // and then tell the node its new rect.
            var item = element;

            if (item is AudioNode)
            {
                // Audio nodes keep their size.
                return;
            }
            else if (item is ShapeBase || item is Path)
            {
                // Shapes and raw paths hand the increments to the owning ShapeBase.
                ScaleParameter parameter = new ScaleParameter()
                {
                    offsetX = offsetX,
                    offsetY = offsetY,
                };

                ShapeBase shape = item as ShapeBase;

                // A raw Path is scaled through its parent shape.
                if (item is Path)
                    shape = item.Parent as ShapeBase;
                shape.ScaleTransform(shape, parameter, horizontalAlignment, verticalAlignment);
            }
            else if (item is FormulasNode)
            {
                ScaleParameter parameter = new ScaleParameter()
                {
                    offsetX = offsetX,
                    offsetY = offsetY,
                };
                FormulasNode node = item as FormulasNode;
                // Formulas apply the increments themselves.
                node.ScaleTransform(parameter, horizontalAlignment, verticalAlignment);
            }
            else
            {
                // Horizontal side: a Right thumb grows the width, and a Left thumb shrinks it and
                // shifts the left edge so the right edge stays put. For width 100 at left 50 with
                // offsetX 10, the Left branch gives width 90 at left 60, keeping the right edge at
                // 150. A change that would leave the size at or below s_MinSize is skipped.
                switch (horizontalAlignment)
                {
                    case HorizontalAlignment.Right:
                        if (element.Width + offsetX > CommonVariable.s_MinSize)
                        {
                            element.Width = element.Width + offsetX;
                        }
                        break;
                    case HorizontalAlignment.Left:
                        if (element.Width - offsetX > CommonVariable.s_MinSize)
                        {
                            element.Width = element.Width - offsetX;
                            double x = 0;
                            CommonMethod.GetLeftPosition(element, out x);
                            CommonMethod.SetLeftPosition(element, x + offsetX);
                        }
                        break;
                    default:
                        break;
                }

                // Vertical side mirrors the horizontal one: a Top thumb moves the top edge and
                // keeps the bottom, and a Bottom thumb only grows the height. Center and Stretch
                // alignments skip the resize.
                switch (verticalAlignment)
                {
                    case VerticalAlignment.Top:
                        if (element.Height - offsetY > CommonVariable.s_MinSize)
                        {
                            element.Height = element.Height - offsetY;
                            double y = 0;
                            CommonMethod.GetTopPosition(element, out y);
                            CommonMethod.SetTopPosition(element, y + offsetY);
                        }
                        break;
                    case VerticalAlignment.Bottom:
                        if (element.Height + offsetY > CommonVariable.s_MinSize)
                        {
                            element.Height = element.Height + offsetY;
                        }
                        break;
                    default:
                        break;
                }

                // Reads the position back after the changes above so the node's own transform
                // receives the final rect.
                double left = 0, top = 0;
                CommonMethod.GetPosition(element, out left, out top);
                Rect parms = new Rect(left, top, element.Width, element.Height);

                // Only these node types get the rect pushed to them; other types, such as office
                // files, just keep the new Width, Height and position.
                if (item is ImageNode)
                {
                    ImageNode node = item as ImageNode;
                    node.ScaleTransform(parms);
                }
                else if (item is FlashNode)
                {
                    FlashNode node = item as FlashNode;
                    node.ScaleTransform(parms);
                }
                else if (item is VideoNode)
                {
                    VideoNode node = item as VideoNode;
                    node.ScaleTransform(parms);
                }
                else if (item is TextBoxNode)
                {
                    TextBoxNode node = item as TextBoxNode;
                    node.ScaleTransform(parms);
                }
                else if (item is TextTableNode)
                {
                    TextTableNode node = item as TextTableNode;
                    node.ScaleTransform(parms);
                }
            }
        }

        /// <summary>
        /// 选中内容的大小随试卷比例改变而变化
        /// </summary>
        public void ScaleCompletedScale(double currentScale, ref double originalScale, PageNode page)
        {
            // Rescales every child of the page's cacheLayer from originalScale to currentScale.
            // Children of other types are skipped.
            foreach (UIElement item in page.cacheLayer.Children)
            {
                //图形
                if (item is ShapeBase)
                {
                    ShapeBase shape = item as ShapeBase;
                    shape.ScaleTransform(currentScale, originalScale);
                }
                else if (item is ImageNode)
                {
                    ImageNode node = item as ImageNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is VideoNode)
                {
                    VideoNode node = item as VideoNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is FlashNode)
                {
                    FlashNode node = item as FlashNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is AudioNode)
                {
                    AudioNode node = item as AudioNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is TextBoxNode)
                {
                    TextBoxNode node = item as TextBoxNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is TextTableNode)
                {
                    TextTableNode node = item as TextTableNode;
                    node.ScaleTransform(currentScale, originalScale);
                }
                else if (item is FormulasNode)
                {
                    FormulasNode node = item as FormulasNode;
                    node.ScaleTransform(currentScale,originalScale);
                }
            }
            // Writes the new scale back through ref so the next call scales from it. A second call
            // with the same currentScale passes equal old and new values.
            originalScale = currentScale;
        }

        /// <summary>
        /// 图形拖动操作开始
        /// </summary>
        /// <param name="dragStartedEventArgs"></param>
        private void MoveDragStarted(Object obj, DragStartedEventArgs e)
        {
            (obj as MoveThumb).Focus();

            // Begins the running sum of this move at zero.
            m_offsetX = m_offsetY = 0;
        }

        /// <summary>
        /// 图形拖动操作
        /// </summary>
        /// <param name="dragDeltaEventArgs"></param>
        private void MoveDragDelta(Object obj, DragDeltaEventArgs e)
        {
            // Each event moves every element by its own change through
            // PageManager.TranslateElements, and moves its handle on Canvas by the same amount so
            // the two stay together.
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> keyValues in selectedElments)
            {
                FrameworkElement item = keyValues.Key;
                SelectContentControl tool = keyValues.Value;

                // Handles stay almost invisible during the move; TranslateCompleted restores them.
                tool.Opacity = 0.001;

                PageManager.GetInstance().TranslateElements(item, e.HorizontalChange, e.VerticalChange);
                Canvas.SetLeft(tool, Canvas.GetLeft(tool) + e.HorizontalChange);
                Canvas.SetTop(tool, Canvas.GetTop(tool) + e.VerticalChange);
            }

            // Old guide lines are removed before new ones are computed, so only the lines for the
            // current position are shown.
            ClearAssistLine();
            AddAssistLine();

            // Running total. Events of 3, 4 and -1 leave m_offsetX at 6, the full distance
            // recorded for undo.
            m_offsetX += e.HorizontalChange;
            m_offsetY += e.VerticalChange;
        }

        /// <summary>
        /// 图形拖动操作结束
        /// </summary>
        /// <param name="dragCompletedEventArgs"></param>
        private void MoveDragCompleted(Object obj, DragCompletedEventArgs e)
        {
            // Records the move before the guide lines are cleared, then puts the page back in Edit
            // mode.
            TranslateCompleted();
            ClearAssistLine();
            PageManager.GetInstance().curPageNode.curPageMode = EnumPageMode.Edit;
        }

        /// <summary>
        /// 对选中项移动位置变化的更新操作
        /// </summary>
        private void TranslateCompleted()
        {
            List<FrameworkElement> list = new List<FrameworkElement>();

            foreach (KeyValuePair<FrameworkElement, SelectContentControl> KeyValues in selectedElments)
            {
                FrameworkElement element = KeyValues.Key;
                SelectContentControl control = KeyValues.Value;

                // Restores handle opacity and refits each handle to its element's final InkCanvas
                // rect.
                control.Opacity = 1;
                control.ScaleTransform(new Rect(InkCanvas.GetLeft(element), InkCanvas.GetTop(element), element.Width, element.Height));
                // As in ScaleCompleted, a Path is recorded through its parent shape.
                if (element is Path)
                {
                    list.Add(element.Parent as FrameworkElement);
                }
                else
                {
                    list.Add(element);
                }
            }

            // One undo entry holds the total x and y distance of the whole drag.
            ExcuteMenuCommand.GetInstance().RecorderCollection(list, EnumElementActionType.TranslateTransform
                ,new ArrayList() { m_offsetX,m_offsetY}
                );
            // Refreshes the page thumbnail after the move.
            PageManager.GetInstance().UpdatePageThumb();
        }

        /// <summary>
        /// 图形坐标位移操作
        /// </summary>
        /// <param name="element"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Translate(FrameworkElement element, double x, double y)
        {
            // Moves one element by (x, y) using the method that belongs to its type.
            var item = element;

            // A zero move does nothing.
            if (x == 0 && y == 0) return;

            // Shapes and raw paths move through the owning ShapeBase and return early.
            if (item is ShapeBase || item is Path)
            {
                ShapeBase shape = item as ShapeBase;

                if (item is Path)
                    shape = item.Parent as ShapeBase;
                shape.TranslateTransform(x, y);
                return;
            }
            else if (item is ImageNode)
            {
                ImageNode node = item as ImageNode;
                node.TranslateTransform(x, y);
            }
            else if (item is AudioNode)
            {
                AudioNode node = item as AudioNode;
                node.TranslateTransform(x, y);
            }
            else if (item is VideoNode)
            {
                VideoNode node = item as VideoNode;
                node.TranslateTransform(x, y);
            }
            else if (item is FlashNode)
            {
                FlashNode node = item as FlashNode;
                node.TranslateTransform(x, y);
            }
            else if (item is TextBoxNode)
            {
                TextBoxNode node = item as TextBoxNode;
                node.TranslateTransform(x, y);
            }
            else if (item is TextTableNode)
            {
                TextTableNode node = item as TextTableNode;
                node.TranslateTransform(x, y);
            }
            else if (item is FormulasNode)
            {
                FormulasNode node = item as FormulasNode;
                node.TranslateTransform(x, y);
            }
        }

        /// <summary>
        /// Middle_MouseDoubleClick选择工具双击事件响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            // Acts only when exactly one element is selected. A formula opens its editor; any
            // other element does nothing on double-click.
            if (selectedElments.Count == 1)
            {
                //只有一个元素选中
                foreach (var item in selectedElments)
                {
                    if (item.Key is FormulasNode)
                    {
                        FormulasNode formula = item.Key as FormulasNode;
                        formula.EditFormulas();
                        break;
                    }
                }
            }
        }

        #endregion

        #region 选中操作

        /// <summary>
        /// 清除已选择的操作工具
        /// </summary>
        public void ClearSelectContentControl()
        {
            // Only the dictionary is emptied; handles already on toolCanvas stay there until
            // SetSelectedElements clears that canvas.
            if (selectedElments != null)
                selectedElments.Clear();
        }

        /// <summary>
        /// 设置界面操作工具的坐标及位置信息
        /// </summary>
        public void SetContentControl()
        {
            // Resizes and places each handle to match its element's size and InkCanvas position,
            // and hides the handle's element copy.
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> item in selectedElments)
            {
                item.Value.Width = item.Key.Width;
                item.Value.Height = item.Key.Height;
                Canvas.SetLeft(item.Value, InkCanvas.GetLeft(item.Key));
                Canvas.SetTop(item.Value, InkCanvas.GetTop(item.Key));
                var control = item.Value;
                control.selectedElementCopy.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 设置已选择的图形项
        /// </summary>
        /// <param name="list">所有选中的对象列表</param>
        /// <param name="rect">所有选中的对象的大小信息 (read only when more than one is selected)</param>
        public void SetSelectedElements(List<FrameworkElement> list, Rect rect = default(Rect))
        {
            // The selection is rebuilt from scratch each call.
            selectedElments.Clear();

            // Uses the current page's tool layer as the parent of all handles and of the outline.
            parent = PageManager.GetInstance().curPageNode.toolCanvas;

            // Clearing toolCanvas removes the previous handles, the outline and any right-click
            // menu.
            parent.Children.Clear();

            // Each handle gets its element's position in the list; the post-increment means the
            // first handle is 0.
            int index = 0;

            foreach (FrameworkElement item in list)
            {
                m_curSelectObj = item;


                // Passed to AttachParent. It stays true for most types and is set false for text
                // boxes and tables, whose handle is their own selectedTool.
                bool buttonregion = true;  //图形整体区域操作
                Rect bound = Rect.Empty;

                // Default handle; some branches below replace it.
                m_OperationTool = new SelectContentControl()
                {
                    index = index++,
                };

                // A shape or its path both resolve to the ShapeBase for bounds. Lines and arrows
                // get a handle built from their path so the handle follows the line.
                if (item is ShapeBase || item is Path)
                {
                    ShapeBase shape = item as ShapeBase;

                    if (item is Path)
                        shape = item.Parent as ShapeBase;

                    //argument
                    bound = shape.bound;

                    if (shape is LineNode)
                    {
                        m_OperationTool = new SelectContentControl(shape.path);
                    }
                    if (shape is ArrowNode)
                    {
                        m_OperationTool = new SelectContentControl(shape.path);
                    }
                }
                else if (item is ImageNode)
                {
                    ImageNode node = item as ImageNode;
                    bound = node.bound;
                }
                else if (item is OfficefileNode)
                {
                    // Office files use the "controlTemplate" resource template on the default
                    // handle.
                    m_OperationTool.Template = m_OperationTool.FindResource("controlTemplate") as ControlTemplate;
                    OfficefileNode node = item as OfficefileNode;
                    bound = node.bound;
                }
                else if (item is AudioNode)
                {
                    AudioNode node = item as AudioNode;
                    bound = node.bound;
                }
                else if (item is VideoNode)
                {
                    VideoNode node = item as VideoNode;
                    bound = node.bound;
                }
                else if (item is FlashNode)
                {
                    FlashNode node = item as FlashNode;
                    bound = node.bound;
                }
                else if (item is TextBoxNode)
                {
                    TextBoxNode node = item as TextBoxNode;
                    // Text boxes reuse their own selectedTool as the handle. index was already
                    // incremented when the default handle was built, so index - 1 is this item's
                    // position.
                    m_OperationTool = node.selectedTool;
                    if (m_OperationTool != null)
                        m_OperationTool.index = index - 1;
                    node.selectedTool.Visibility = Visibility.Visible;
                    // Marks the handle's region as not the whole-area kind for AttachParent.
                    buttonregion = false;
                    bound = new Rect(node.bound.X, node.bound.Y, node.bound.Width, node.bound.Height);
                }
                else if (item is TextTableNode)
                {
                    TextTableNode node = item as TextTableNode;
                    // Tables, like text boxes, reuse their own selectedTool and take position
                    // index - 1.
                    m_OperationTool = node.selectedTool;
                    (m_OperationTool as SelectContentControl).index = index - 1;
                    node.selectedTool.Visibility = Visibility.Visible;
                    bound = new Rect(node.bound.X, node.bound.Y, node.bound.Width, node.bound.Height);
                    buttonregion = false;
                }
                else if (item is FormulasNode)
                {
                    // Formulas use the "controlTemplate1" resource template on the default handle.
                    m_OperationTool.Template = m_OperationTool.FindResource("controlTemplate1") as ControlTemplate;
                    FormulasNode node = item as FormulasNode;
                    bound = new Rect(node.bound.X, node.bound.Y, node.bound.Width, node.bound.Height);
                }

                // Places the handle over the element's bound inside toolCanvas.
                m_OperationTool.AttachParent(bound, parent, null, buttonregion);

                // A Path is keyed by its parent shape. Dictionary.Add throws if the same key
                // arrives twice, for example a shape and its own path in one list.
                if (item is Path)
                    selectedElments.Add(item.Parent as FrameworkElement, m_OperationTool);
                else
                    selectedElments.Add(item, m_OperationTool);

                // Removing before adding keeps reused handles, such as a text box's selectedTool,
                // from collecting duplicate TouchDown handlers over repeated selections.
                m_OperationTool.TouchDown -= M_OperationTool_TouchDown;
                m_OperationTool.TouchDown += M_OperationTool_TouchDown;
            }

            // The shared outline, sized from rect, is drawn only for multi-element selections.
            if (list.Count > 1)
            {
                SetSelectedRect(rect);
            }
        }

        private void M_OperationTool_TouchDown(object sender, TouchEventArgs e)
        {
            // Touching a handle switches the page to mode None; the drag-completed handlers switch
            // it back to Edit.
            PageManager.GetInstance().curPageNode.curPageMode = EnumPageMode.None;
        }

        /// <summary>
        /// 点选
        /// </summary>
        /// <param name="point"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        public void PointSelection(Point point, UIElementCollection collection, PageNode page)
        {
            // Hit-tests the point. If nothing is found, the page itself becomes the selection and
            // the video flag is cleared.
            Rect rect = Rect.Empty;
            var item = PointSelection(point, collection, ref rect);
            if (item == null)
            {
                ExcuteAttribuateCommand.GetInstance().m_Video = false;
                item = page;
            }
            // Whatever was found, or the page, is passed on as the single selected element.
            ExcuteAttribuateCommand.GetInstance().SelectedElement(item);

        }

        /// <summary>
        /// 点选
        /// </summary>
        /// <param name="point"></param>
        /// <param name="collection"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public UIElement PointSelection(Point point, UIElementCollection collection, ref Rect rect)
        {
            // Scans every child in collection order. A later match overwrites an earlier one, so
            // the last matching child wins. rect receives that child's bound.
            UIElement temp = null;

            foreach (var item in collection)
            {
                if (item is ShapeBase)
                {
                    ShapeBase shape = item as ShapeBase;
                    // Lines and arrows are hit when the point lies within strokeWidth + 2 of the
                    // segment; other shapes use their bounding rect.
                    if (shape is LineNode || shape is ArrowNode)
                    {
                        if (CommonMethod.PointBelongLine(point, shape.startPoint, shape.endPoint, shape.strokeWidth + 2))
                        {
                            rect = shape.bound;
                            // For shapes the returned element is the shape's path, not the shape.
                            temp = shape.path;
                        }

                    }
                    else
                    {
                        if (shape.bound.Contains(point))
                        {
                            rect = shape.bound;
                            temp = shape.path;
                        }
                    }
                    // m_Video ends false after this branch and the other branches, including the
                    // video branch, which sets it true and then false. Formula and office-file
                    // branches leave it unchanged.
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is ImageNode)
                {
                    ImageNode node = item as ImageNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is TextBoxNode)
                {
                    TextBoxNode node = item as TextBoxNode;
                    // Hidden text boxes cannot be hit.
                    if (node.bound.Contains(point) && node.Visibility == Visibility.Visible)
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is TextTableNode)
                {
                    TextTableNode node = item as TextTableNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is AudioNode)
                {
                    AudioNode node = item as AudioNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is VideoNode)
                {
                    ExcuteAttribuateCommand.GetInstance().m_Video = true;
                    VideoNode node = item as VideoNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is FlashNode)
                {
                    FlashNode node = item as FlashNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is Path)
                {
                    Path path = item as Path;
                    // A raw Path child is hit-tested on its geometry bounds.
                    if (path.Data.Bounds.Contains(point))
                    {
                        rect = path.Data.Bounds;
                        temp = path;
                    }
                    ExcuteAttribuateCommand.GetInstance().m_Video = false;
                }
                else if (item is FormulasNode)
                {
                    FormulasNode node = item as FormulasNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                }
                else if (item is OfficefileNode)
                {
                    OfficefileNode node = item as OfficefileNode;
                    if (node.bound.Contains(point))
                    {
                        rect = node.bound;
                        temp = node;
                    }
                }

            }

            return temp;
        }


        /// <summary>
        /// 框选
        /// </summary>
        /// <param name="choseRect"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        public void BoxSelection(Rect choseRect, UIElementCollection collection, PageNode page)
        {
            // Gathers the elements touched by the drag rectangle along with their union.
            Rect rect = Rect.Empty;
            List<FrameworkElement> list = BoxSelection(choseRect, collection, ref rect);

            if (list.Count > 0)
            {
                // One hit is selected on its own, and a ShapeBase is swapped for its path. Several
                // hits go to ExcuteAttribuateCommand with the union rect, and no hits select the
                // page.
                if (list.Count == 1)
                {
                    if (list[0] is ShapeBase)
                        ExcuteAttribuateCommand.GetInstance().SelectedElement((list[0] as ShapeBase).path);
                    else
                        ExcuteAttribuateCommand.GetInstance().SelectedElement(list[0]);
                }
                else ExcuteAttribuateCommand.GetInstance().PullSelectedElementsToList(list, rect);
            }
            else
            {
                ExcuteAttribuateCommand.GetInstance().SelectedElement(page);
            }
        }

        /// <summary>
        /// 框选
        /// </summary>
        /// <param name="choseRect"></param>
        /// <param name="collection"></param>
        /// <param name="rect"></param>
        public List<FrameworkElement> BoxSelection(Rect choseRect, UIElementCollection collection, ref Rect rect)
        {
            // Returns every child whose bound overlaps choseRect and writes the union of those
            // bounds to rect.
            List<FrameworkElement> list = new List<FrameworkElement>();

            Rect boundRect = Rect.Empty;
            Rect rootRect = Rect.Empty;

            foreach (var item in collection)
            {
                // Every child must be a FrameworkElement, or this cast throws.
                FrameworkElement element = (FrameworkElement)item;
                // Reset per child, so a type with no branch below keeps an empty rect and
                // JudgeRectContains rejects it.
                rootRect = Rect.Empty;

                if (item is ShapeBase)
                {
                    if (item is LineNode || item is ArrowNode)
                    {
                        var tempItem = item as ShapeBase;
                        //不在选择区域内的线段，将不参与框选
                        Point topLeft = default(Point), topRight = default(Point), bottomLeft = default(Point), bottomRight = default(Point);
                        // Lines and arrows are tested against the drag rectangle's four corners
                        // rather than only their bounding box.
                        CommonMethod.CaculatePoint(choseRect, ref topLeft, ref topRight, ref bottomLeft, ref bottomRight);

                        // The code uses the sign of each result. If all four corners share one
                        // strict sign, the rectangle lies on one side of the line and the line is
                        // skipped. A zero value or mixed signs send it on to the bound test.
                        double leftTopPoint = CommonMethod.PointOnLine(topLeft, tempItem.startPoint, tempItem.endPoint, 0);
                        double rightTopPoint = CommonMethod.PointOnLine(topRight, tempItem.startPoint, tempItem.endPoint, 0);
                        double leftBottomPoint = CommonMethod.PointOnLine(bottomLeft, tempItem.startPoint, tempItem.endPoint, 0);
                        double rightBottomPoint = CommonMethod.PointOnLine(bottomRight, tempItem.startPoint, tempItem.endPoint, 0);

                        bool v1 = leftTopPoint > 0 && rightTopPoint > 0 && leftBottomPoint > 0 && rightBottomPoint > 0;
                        bool v2 = leftTopPoint < 0 && rightTopPoint < 0 && leftBottomPoint < 0 && rightBottomPoint < 0;

                        if (v1 || v2)
                        {
                            rootRect = Rect.Empty;
                        }
                        else
                        {
                            // A qualifying line is added through its path, with the shape's bound
                            // used for the overlap test.
                            element = tempItem.path;
                            rootRect = tempItem.bound;
                        }
                    }
                    else
                    {
                        var tempItem = item as ShapeBase;
                        // Other shapes are likewise added through their path.
                        element = tempItem.path;
                        if (tempItem != null)//argument
                            rootRect = tempItem.bound;
                    }
                }
                else if (item is ImageNode)
                {
                    ImageNode node = item as ImageNode;
                    if (node != null)//argument
                        rootRect = node.bound;
                }
                else if (item is TextBoxNode)
                {
                    TextBoxNode node = item as TextBoxNode;
                    if (node != null && node.Visibility == Visibility.Visible)//argument
                        rootRect = node.bound;
                }
                else if (item is TextTableNode)
                {
                    TextTableNode node = item as TextTableNode;
                    if (node != null)//argument
                        rootRect = node.bound;
                }
                else if (item is AudioNode)
                {
                    AudioNode node = item as AudioNode;
                    if (node != null)
                        rootRect = node.bound;
                }
                else if (item is VideoNode)
                {
                    VideoNode node = item as VideoNode;
                    // Videos with isToolbar set are excluded from box selection.
                    if (!node.isToolbar)
                    {
                        if (node != null)
                            rootRect = node.bound;
                    }
                }
                else if (item is OfficefileNode)
                {
                    OfficefileNode node = item as OfficefileNode;
                    if (node != null)
                        rootRect = node.bound;
                }
                else if (item is FormulasNode)
                {
                    FormulasNode node = item as FormulasNode;
                    if (node != null)
                        rootRect = node.bound;
                }

                // Any overlap counts, not full containment; each hit also grows boundRect.
                if (JudgeRectContains(rootRect, choseRect, ref boundRect))
                    list.Add(element);
            }

            // Stays Rect.Empty when nothing was hit.
            rect = boundRect;

            return list;
        }

        /// <summary>
        /// 选择区域包含图形的 MinBoudingBox
        /// </summary>
        /// <param name="childRect"></param>
        /// <param name="selectedRect"></param>
        /// <param name="outRect"></param>
        /// <returns></returns>
        private bool JudgeRectContains(Rect childRect, Rect selectedRect, ref Rect outRect)
        {
            // Selects on intersection and widens outRect with the child's bound. A choice rect at
            // (0,0) sized 100×100 and a child at (90,90) sized 50×50 overlap, so the child is
            // selected and the union grows to cover both.
            if (selectedRect.IntersectsWith(childRect))
            {
                outRect = CommonMethod.GetUnionRect(outRect, childRect);
                return true;
            }
            return false;
        }

        #endregion

        #region 辅助线

        /// <summary>
        /// 辅助线绘制
        /// </summary>
        public void AddAssistLine()
        {
            // Builds the union rect of the selection, then runs every guide check against it.
            Rect selectedRect = Rect.Empty;

            double x = 0, y = 0;

            foreach (var item in selectedElments)
            {

                FrameworkElement element = item.Key;
                // Position is read from the key itself; size comes from the parent when the key is
                // a Path.
                CommonMethod.GetPosition(element, out x, out y);
                if (element is Path)
                {
                    element = element.Parent as FrameworkElement;
                }
                Rect temp = new Rect(x, y, element.Width, element.Height);
                selectedRect = CommonMethod.GetUnionRect(selectedRect, temp);
            }

            // Refreshes the unselected candidates before comparing.
            GetCurrentNoElement();

            // Each check that matches draws its own line, so several guides can show at once.
            // Xoffset and Yoffset end with the values from the last check that set them, so the
            // calls at the end of this list take priority.
            TurnUpTopLine(selectedRect);
            TurnUpBottomLine(selectedRect);

            TurnDownTopLine(selectedRect);
            TurnDownBottomLine(selectedRect);

            TurnRightToLeftLine(selectedRect);
            TurnRightToRightLine(selectedRect);

            TurnLeftToRightLine(selectedRect);
            TurnLeftToLeftLine(selectedRect);

            TurnMiddleLine(selectedRect);
            TurnCenterLine(selectedRect);

            TurnPageMiddleLine(selectedRect);
            TurnPageCenterLine(selectedRect);

            TurnPageLeftLine(selectedRect);
            TurnPageRightLine(selectedRect);

            TurnPageTopLine(selectedRect);
            TurnPageBottomLine(selectedRect);

            // Runs last, so a selection pushed past the visible edit area overrides the snap
            // offsets set above.
            GetOffsetValue(selectedRect);
        }

        public void GetOffsetValue(Rect rect)
        {
            // Bottom and right edges of the selection despite the names top and left.
            double top = rect.Y + rect.Height;
            double left = rect.X + rect.Width;

            // Bottom-right corner of gridPageEdit expressed in the current page's coordinates.
            Point pt = PageManager.GetInstance().gridPageEdit.TranslatePoint(new Point(PageManager.GetInstance().gridPageEdit.ActualWidth, PageManager.GetInstance().gridPageEdit.ActualHeight), PageManager.GetInstance().curPageNode);

            // Top-left corner of gridPageEdit in page coordinates.
            Point pageTopLfet = PageManager.GetInstance().gridPageEdit.TranslatePoint(new Point(0, 0), PageManager.GetInstance().curPageNode);

            // A negative margin means the selection sticks out past that edge of the visible area.
            // For example, a visible bottom of 600 and a selection bottom of 610 give -10.
            double marginValue1 = pt.Y - top;
            double marginValue2 = pt.X - left;

            double marginValue3 = pageTopLfet.X - rect.X;
            double marginValue4 = pageTopLfet.Y - rect.Y;

            // Past the bottom: a line is drawn 2 units inside the visible bottom and Yoffset takes
            // the negative overflow.
            if (marginValue1 < 0)
            {
                Point p1 = new Point(0, pt.Y - 2);
                Point p2 = new Point(pt.X, pt.Y - 2);

                Yoffset = marginValue1;

                DrawLine(p1, p2);
            }

            // Past the right side: a vertical line is drawn 2 units inside the right edge and
            // Xoffset takes the overflow.
            if (marginValue2 < 0)
            {
                Xoffset = marginValue2;
                DrawLine(new Point(pt.X - 2, 0), new Point(pt.X - 2, pt.Y));
            }

            // Left of the visible area: the positive gap becomes Xoffset and a line marks the
            // visible left edge.
            if (marginValue3 > 0)
            {
                Xoffset = marginValue3;
                DrawLine(new Point(pageTopLfet.X + 2, 0), new Point(pageTopLfet.X + 2, pt.Y - pageTopLfet.Y));
            }

            // Above the visible area: the positive gap becomes Yoffset and a line marks the
            // visible top edge.
            if (marginValue4 > 0)
            {
                Yoffset = marginValue4;
                DrawLine(new Point(0, pageTopLfet.Y + 2), new Point(pt.X - pageTopLfet.X, pageTopLfet.Y + 2));
            }
        }

        /// <summary>
        /// 清除辅助线
        /// </summary>
        public void ClearAssistLine()
        {
            // Removes the lines from the page that is current now.
            foreach (Line item in lineList)
            {
                if (item != null)
                {
                    PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(item);
                }
            }
            lineList.Clear();
            // Clears the snap offsets together with the lines.
            Xoffset = 0;
            Yoffset = 0;
        }

        /// <summary>
        /// Top to Top.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        /// Up左移与扫描元素左移，目标的右边上边与图上辅助线右边左边对齐
        private void TurnUpTopLine(Rect target)
        {
            // Selection top a little below a candidate's top: 0 < rectTop - element_Y <
            // MinInterval.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0;
            double candidate_right, candidate_top;
            Point lineS, lineE;
            double offset = 0;

            // Candidates are compared one by one, and every one that matches draws its own line.
            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;

                // Example: rectTop 103 and element_Y 100 give an offset of 3, a guide at y 100 and
                // Yoffset of -3, moving the selection up to align.
                offset = rectTop - element_Y;

                if (offset < MinInterval && offset > 0)
                {
                    // The branches pick the guide's ends so it spans both rectangles, plus
                    // redundant on each side. For example, a selection from 120 to 180 inside a
                    // candidate from 100 to 300 takes the second branch and spans 60 to 340.
                    if (target.Width <= element.Width)
                    {
                        //左边相同
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        //目标左边小于当前图形左边
                        else if (rectX > element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                    }
                    else
                    {
                        //左边相同
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        else if (rectX < element_X && rectRight > candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                    }

                    DrawLine(lineS, lineE);

                    Xoffset = 0;
                    Yoffset = -offset;
                }
            }
        }

        /// <summary>
        /// Up bottom to bottom.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        /// Up下移，扫描元素下移，目标的左边右边下边与辅助线左边右边上边对齐
        private void TurnUpBottomLine(Rect target)
        {
            // Selection top a little below a candidate's bottom: 0 < rectTop - candidate_bottom <
            // MinInterval. A candidate bottom of 200 and a selection top of 202 give a guide at
            // 200 and Yoffset of -2.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectTop - candidate_bottom;
                if (offset < MinInterval && offset > 0)
                {
                    if (target.Width <= element.Width)
                    {
                        //左边相同
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        //目标左边小于当前图形左边
                        else if (rectX > element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                    }
                    else
                    {
                        // When the selection is wider, the guide runs from the selection's left or
                        // the candidate's left to whichever right end is further out.
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        else if (rectX <= element_X && rectRight > candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                    }

                    Xoffset = 0;
                    Yoffset = -offset;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Down top to top.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        /// Down下移，目标的左边右边上边与扫描元素左边右边上边对齐
        private void TurnDownTopLine(Rect target)
        {
            // Selection bottom a little above a candidate's top: rectBottom - element_Y lies
            // between -MinInterval and 0. A bottom of 197 against a top of 200 gives an offset of
            // -3 and Yoffset of 3, moving the selection down.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectBottom - element_Y;
                if (-offset < MinInterval && offset < 0)
                {
                    if (target.Width <= element.Width)
                    {
                        //左边相同
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        //目标左边小于当前图形左边
                        else if (rectX > element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                    }
                    else
                    {
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(candidate_right + redundant, element_Y);
                        }
                        else if (rectX <= element_X && rectRight > candidate_right)
                        {
                            lineS = new Point(rectX - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, element_Y);
                            lineE = new Point(rectRight + redundant, element_Y);
                        }
                    }

                    Xoffset = 0;
                    Yoffset = -offset;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Downs the bottom to bottom.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        /// Down上移，目标的左边右边下边与当前判断元素左边右边下边对齐
        private void TurnDownBottomLine(Rect target)
        {
            // Selection bottom a little above a candidate's bottom. A bottom of 296 against a
            // candidate bottom of 300 gives a guide at 300 and Yoffset of 4.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectBottom - candidate_bottom;
                if (-offset < MinInterval && offset < 0)
                {
                    if (target.Width <= element.Width)
                    {
                        //左边相同
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        //目标左边小于当前图形左边
                        else if (rectX > element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                    }
                    else
                    {
                        if (rectX <= element_X && rectRight <= candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(candidate_right + redundant, candidate_bottom);
                        }
                        else if (rectX <= element_X && rectRight > candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_bottom);
                            lineE = new Point(rectRight + redundant, candidate_bottom);
                        }
                    }

                    Xoffset = 0;
                    Yoffset = -offset;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Rights to left line.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnRightToLeftLine(Rect target)
        {
            // Selection right edge a little left of a candidate's left edge. The vertical guide
            // sits at element_X and Xoffset is the positive gap, so a right edge of 98 against a
            // left edge of 100 gives 2.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectRight - element_X;
                if (-offset < MinInterval && offset < 0)
                {
                    // Vertical counterpart of the width branches: the guide's ends are chosen from
                    // the two rects' tops and bottoms so it spans both, plus redundant.
                    if (target.Height <= element.Height)
                    {
                        //上边相同
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        //目标左边小于当前图形上边
                        else if (rectTop > element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                    }
                    else
                    {
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        else if (rectTop <= element_Y && rectBottom > candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                    }

                    Xoffset = -offset;
                    Yoffset = 0;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Rights to right line.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnRightToRightLine(Rect target)
        {
            // Selection right edge a little left of a candidate's right edge; the guide sits at
            // candidate_right and Xoffset is the positive gap.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectRight - candidate_right;
                if (-offset < MinInterval && offset < 0)
                {
                    if (target.Height <= element.Height)
                    {
                        //上边相同
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        //目标左边小于当前图形上边
                        else if (rectTop > element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                    }
                    else
                    {
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        else if (rectTop <= element_Y && rectBottom > candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                    }

                    Xoffset = -offset;
                    Yoffset = 0;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Lefts to left line.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnLeftToLeftLine(Rect target)
        {
            // Selection left edge a little right of a candidate's left edge. A left of 104 against
            // 100 gives a guide at 100 and Xoffset of -4.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectX - element_X;
                if (offset < MinInterval && offset > 0)
                {
                    if (target.Height <= element.Height)
                    {
                        //上边相同
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        //目标左边小于当前图形上边
                        else if (rectTop > element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                    }
                    else
                    {
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, candidate_bottom + redundant);
                        }
                        else if (rectTop <= element_Y && rectBottom > candidate_bottom)
                        {
                            lineS = new Point(element_X, rectTop - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(element_X, element_Y - redundant);
                            lineE = new Point(element_X, rectBottom + redundant);
                        }
                    }

                    Xoffset = -offset;
                    Yoffset = 0;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// Lefts to right line.
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnLeftToRightLine(Rect target)
        {
            // Selection left edge a little right of a candidate's right edge; the guide sits at
            // candidate_right and Xoffset is the negative gap.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;

                offset = rectX - candidate_right;
                if (offset < MinInterval && offset > 0)
                {
                    if (target.Height <= element.Height)
                    {
                        //上边相同
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        //目标左边小于当前图形上边
                        else if (rectTop > element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                    }
                    else
                    {
                        if (rectTop <= element_Y && rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, candidate_bottom + redundant);
                        }
                        else if (rectTop <= element_Y && rectBottom > candidate_bottom)
                        {
                            lineS = new Point(candidate_right, rectTop - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_right, element_Y - redundant);
                            lineE = new Point(candidate_right, rectBottom + redundant);
                        }
                    }

                    Xoffset = -offset;
                    Yoffset = 0;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// 水平中线辅助线
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnMiddleLine(Rect target)
        {
            // Vertical centers: matches on either side because it compares the absolute difference
            // with MinInterval. A selection middle at 152 against a candidate at 150 gives a
            // horizontal guide at 150 and Yoffset of -2.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double rectMiddle = target.Y + target.Height / 2;

            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom,candidate_middle;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;
                candidate_middle = element_Y + element.Height / 2;

                offset = rectMiddle - candidate_middle;
                if (Math.Abs(offset) < MinInterval)
                {
                    // Horizontal ends come from whichever rectangle reaches further left and
                    // further right, each extended by redundant.
                    if (target.Width > element.Width)
                    {
                        if (rectRight < candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_middle);
                            lineE = new Point(candidate_right + redundant, candidate_middle);
                        }
                        else if (rectX < element_X && rectRight > candidate_right)
                        {
                            lineS = new Point(rectX - redundant, candidate_middle);
                            lineE = new Point(rectRight + redundant, candidate_middle);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_middle);
                            lineE = new Point(rectRight + redundant, candidate_middle);
                        }
                    }
                    else
                    {
                        if (rectX < element_X)
                        {
                            lineS = new Point(rectX - redundant, candidate_middle);
                            lineE = new Point(candidate_right + redundant, candidate_middle);
                        }
                        else if (rectX > element_X && rectRight < candidate_right)
                        {
                            lineS = new Point(element_X - redundant, candidate_middle);
                            lineE = new Point(candidate_right + redundant, candidate_middle);
                        }
                        else
                        {
                            lineS = new Point(element_X - redundant, candidate_middle);
                            lineE = new Point(rectRight + redundant, candidate_middle);
                        }
                    }

                    Xoffset = 0;
                    Yoffset = -offset;

                    DrawLine(lineS, lineE);
                }
            }
        }

        /// <summary>
        /// 垂直中线辅助线
        /// </summary>
        /// <param name="selectedRect">Selected rect.</param>
        /// <param name="index">Index.</param>
        private void TurnCenterLine(Rect target)
        {
            // Horizontal centers: a difference under MinInterval either way draws a vertical guide
            // through the candidate's center, and Xoffset is set to the negated difference.
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double rectCenter = target.X + target.Width / 2;
            double element_X = 0, element_Y = 0, candidate_right, candidate_bottom,candidate_center;
            Point lineS, lineE;
            double offset = 0;

            for (int i = 0; i < currentNoSelectElements.Count; ++i)
            {
                FrameworkElement element = currentNoSelectElements[i];
                CommonMethod.GetPosition(element, out element_X, out element_Y);
                candidate_right = element_X + element.Width;
                candidate_bottom = element_Y + element.Height;
                candidate_center = element_X + element.Width / 2;

                offset = rectCenter - candidate_center;
                if (Math.Abs(offset) < MinInterval)
                {
                    // Vertical ends come from whichever rectangle reaches higher and lower, each
                    // extended by redundant.
                    if (target.Height > element.Height)
                    {
                        if (rectBottom <= candidate_bottom)
                        {
                            lineS = new Point(candidate_center, rectTop - redundant);
                            lineE = new Point(candidate_center, candidate_bottom + redundant);
                        }
                        else if (rectTop < element_Y && rectBottom > candidate_bottom)
                        {
                            lineS = new Point(candidate_center, rectTop - redundant);
                            lineE = new Point(candidate_center, rectBottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_center, element_Y - redundant);
                            lineE = new Point(candidate_center, rectBottom + redundant);
                        }
                    }
                    else
                    {
                        if (rectTop <= element_Y)
                        {
                            lineS = new Point(candidate_center, rectTop - redundant);
                            lineE = new Point(candidate_center, candidate_bottom + redundant);
                        }
                        else if (rectTop > element_Y && rectBottom < candidate_bottom)
                        {
                            lineS = new Point(candidate_center, element_Y - redundant);
                            lineE = new Point(candidate_center, candidate_bottom + redundant);
                        }
                        else
                        {
                            lineS = new Point(candidate_center, element_Y - redundant);
                            lineE = new Point(candidate_center, rectBottom + redundant);
                        }
                    }

                    Xoffset = -offset;
                    Yoffset = 0;

                    DrawLine(lineS, lineE);
                }
            }
        }


        /// <summary>
        /// Compares the selection's vertical middle with half the page height and draws a
        /// full-width guide when they are within MinInterval.
        /// </summary>
        private void TurnPageMiddleLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double rectMiddle = target.Y + target.Height / 2;

            // Page dimensions come from the current page node's Width and Height.
            PageNode page = PageManager.GetInstance().curPageNode;

            double left = 0;
            double right = page.Width;

            double candidate_middle = page.Height / 2;

            double offset = rectMiddle - candidate_middle;

            if (Math.Abs(offset) < MinInterval)
            {
                Point lineS = new Point(left, candidate_middle);
                Point lineE = new Point(right, candidate_middle);

                Xoffset = 0;
                Yoffset = -offset;

                DrawLine(lineS, lineE);
                ++sum;
            }
        }

        /// <summary>
        /// Compares the selection's horizontal center with half the page width and draws a
        /// full-height guide when they are within MinInterval.
        /// </summary>
        private void TurnPageCenterLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            double rectCenter = target.X + target.Width / 2;

            PageNode page = PageManager.GetInstance().curPageNode;

            double bottom = page.Height;
            double top = 0;

            double candidate_center = page.Width / 2;

            double offset = rectCenter - candidate_center;

            if (Math.Abs(offset) < MinInterval)
            {
                Point lineS = new Point(candidate_center, top);
                Point lineE = new Point(candidate_center, bottom);

                Xoffset = -offset;
                Yoffset = 0;

                DrawLine(lineS, lineE);

                ++sum;
            }
        }

        /// <summary>
        /// Left page edge: a selection left with an absolute value under MinInterval, slightly
        /// negative included, draws a guide at x 0 and sets Xoffset to -rectX.
        /// </summary>
        private void TurnPageLeftLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            PageNode page = PageManager.GetInstance().curPageNode;

            double bottom = page.Height;

            double candidate_left = rectX;

            double offset = candidate_left;

            if (Math.Abs(offset) < MinInterval)
            {
                Point lineS = new Point(0, 0);
                Point lineE = new Point(0, bottom);

                Xoffset = -offset;
                Yoffset = 0;

                DrawLine(lineS, lineE);

                ++sum;
            }
        }

        /// <summary>
        /// Right page edge: a gap strictly between 0 and MinInterval draws a guide at the page
        /// width and sets Xoffset to that gap. A selection right edge of 797 on an 800-wide page
        /// gives 3.
        /// </summary>
        private void TurnPageRightLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            PageNode page = PageManager.GetInstance().curPageNode;

            double bottom = page.Height;
            double right = page.Width;

            double candidate_right = right - rectRight;

            if (candidate_right < MinInterval && candidate_right > 0)
            {
                Point lineS = new Point(right, 0);
                Point lineE = new Point(right, bottom);

                Xoffset = candidate_right;
                Yoffset = 0;

                DrawLine(lineS, lineE);
                ++sum;
            }
        }


        /// <summary>
        /// Top page edge: a top strictly between 0 and MinInterval draws a guide at y 0. Xoffset
        /// and Yoffset stay as earlier checks left them.
        /// </summary>
        private void TurnPageTopLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            PageNode page = PageManager.GetInstance().curPageNode;

            double right = page.Width;

            double candidate_top = rectTop;

            if (candidate_top < MinInterval && candidate_top > 0)
            {
                Point lineS = new Point(0, 0);
                Point lineE = new Point(right, 0);

                DrawLine(lineS, lineE);
                ++sum;
            }
        }

        /// <summary>
        /// Bottom page edge: a gap strictly between 0 and MinInterval draws a guide at the page
        /// height. The snap offsets are not changed here.
        /// </summary>
        private void TurnPageBottomLine(Rect target)
        {
            int sum = 0;
            double rectX = target.X;
            double rectRight = target.X + target.Width;
            double rectTop = target.Y;
            double rectBottom = target.Y + target.Height;
            PageNode page = PageManager.GetInstance().curPageNode;

            double bottom = page.Height;
            double right = page.Width;

            double candidate_bottom = bottom - rectBottom;

            if (candidate_bottom < MinInterval && candidate_bottom > 0)
            {
                Point lineS = new Point(0, page.Height);
                Point lineE = new Point(right, page.Height);

                DrawLine(lineS, lineE);
                ++sum;
            }
        }

        /// <summary>
        /// Shifts each selected element by the current Xoffset and Yoffset snap values.
        /// </summary>
        private void MoveCopyElement()
        {
            double x = 0, y = 0;

            // Copies the keys first so the dictionary is not enumerated while elements are
            // repositioned.
            var items = new List<FrameworkElement>(selectedElments.Keys);

            for (int i = 0; i < items.Count; i++)
            {
                FrameworkElement item = items[i];
                CommonMethod.GetPosition(item, out x, out y);
                CommonMethod.SetPosition(item, x + Xoffset, y + Yoffset);
            }
        }

        /// <summary>
        /// 绘制直线
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private void DrawLine(Point start, Point end)
        {
            // Guide line with a {2, 3} dash pattern, coloured from the "BorderColor" resource.
            Line line = new Line()
            {
                X1 = start.X,
                Y1 = start.Y,
                X2 = end.X,
                Y2 = end.Y,
                Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(LanguageCustomTool.getResByKey("BorderColor"))),
                StrokeDashArray = new DoubleCollection() { 2, 3 }
            };

            // Tracked so ClearAssistLine can remove it later.
            lineList.Add(line);

            // Guides live on cacheLayer. MoveDragDelta clears them before AddAssistLine rebuilds
            // the candidate list, so old guides are not treated as elements.
            PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(line);
        }

        private void GetCurrentNoElement()
        {
            // Recreates the list if it was set to null from outside, since the field is public.
            if (currentNoSelectElements == null)
                currentNoSelectElements = new List<FrameworkElement>();

            currentNoSelectElements.Clear();

            // Every cacheLayer child is cast to FrameworkElement.
            foreach (FrameworkElement element in PageManager.GetInstance().curPageNode.cacheLayer.Children)
            {
                // Selected keys are left out. A shape whose path was selected is keyed by the
                // shape, so the shape is excluded as well.
                if (!selectedElments.Keys.Contains(element))
                {
                    currentNoSelectElements.Add(element);
                }
            }
        }
        #endregion

        #region mouse button down

        private void MoveThumbRightButtonDown(Object sender, MouseButtonEventArgs e)
        {
            // Only one menu is shown at a time: the old one is taken off toolCanvas first.
            if (menuRight != null)
            {
                PageManager.GetInstance().curPageNode.toolCanvas.Children.Remove(menuRight);
            }
            menuRight = new MenuRight();
            PageManager.GetInstance().curPageNode.toolCanvas.Children.Add(menuRight); //选择工具的父矩形
            // The mouse position is taken relative to cacheLayer and used directly as the menu's
            // toolCanvas coordinates.
            Point point = (Mouse.GetPosition(PageManager.GetInstance().curPageNode.cacheLayer));
            Canvas.SetLeft(menuRight, point.X);
            Canvas.SetTop(menuRight, point.Y);
        }

        #endregion

        #region 消息推送

        /// <summary>
        /// 仅响应消息管理器拖动推送
        /// </summary>
        public void DeleteAction()
        {
            // Clears every static hook on both thumb types, detaching all subscribers, not only
            // this instance.
            MoveThumb.MoveDragStartedAction = null;
            MoveThumb.MoveDragDeltaAction = null;
            MoveThumb.MoveDragCompletedAction = null;
            MoveThumb.RightButtonDownAction = null;
            ScaleThumb.ScaleDragStartedAction = null;
            ScaleThumb.ScaleDragDeltaAction = null;
            ScaleThumb.ScaleDragCompletedAction = null;
            MoveThumb.MouseDoubleClickAction = null;
        }

        public void InsertAction()
        {
            // Because DeleteAction nulls every hook first, each null check below passes. Each hook
            // ends with exactly this instance's handler, so repeated calls do not stack handlers.
            DeleteAction();

            if (MoveThumb.MoveDragStartedAction == null)
            {
                MoveThumb.MoveDragStartedAction += new Action<Object, DragStartedEventArgs>(MoveDragStarted);
            }
            if (MoveThumb.MouseDoubleClickAction == null)
            {
                MoveThumb.MouseDoubleClickAction += new Action<object, MouseButtonEventArgs>(MouseDoubleClick);
            }

            if (MoveThumb.MoveDragDeltaAction == null)
            {
                MoveThumb.MoveDragDeltaAction += new Action<Object, DragDeltaEventArgs>(MoveDragDelta);
            }

            if (MoveThumb.MoveDragCompletedAction == null)
            {
                MoveThumb.MoveDragCompletedAction += new Action<Object, DragCompletedEventArgs>(MoveDragCompleted);
            }

            if (MoveThumb.RightButtonDownAction == null)
            {
                MoveThumb.RightButtonDownAction += new Action<Object, MouseButtonEventArgs>(MoveThumbRightButtonDown);
            }

            if (ScaleThumb.ScaleDragStartedAction == null)
            {
                ScaleThumb.ScaleDragStartedAction += new Action<Object, DragStartedEventArgs>(ScaleDragStarted);
            }

            if (ScaleThumb.ScaleDragDeltaAction == null)
            {
                ScaleThumb.ScaleDragDeltaAction += new Action<Object, DragDeltaEventArgs>(ScaleDragDelta);
            }

            if (ScaleThumb.ScaleDragCompletedAction == null)
            {
                ScaleThumb.ScaleDragCompletedAction += new Action<Object, DragCompletedEventArgs>(ScaleDragCompleted);
            }
        }

        #endregion

        #region SelectTool属性

        /// <summary>
        /// 设置选中的操作工具控件的高度
        /// </summary>
        /// <param name="height">高度</param>
        public void SetSelectHeight(double height, bool flag = true)
        {
            foreach (KeyValuePair<FrameworkElement, SelectContentControl> tool in selectedElments)
            {
                var content = tool.Value;
                // With flag true the value sets each handle's Height; with flag false the same
                // value sets Width instead.
                if (flag)
                {
                    content.Height = height;
                }
                else
                {
                    content.Width = height;
                }
            }
        }

        #endregion
    }
}
