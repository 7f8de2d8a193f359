/*
 * Keeps undo and redo history for the drawing pages as two pairs of stacks, one pair for the
 * normal edit mode and one for full-screen mode, and replays recorded actions backward or forward.
 * Callers record actions with ExcuteAddHistoryNode or ExcuteAddHistoryNodeFull, and each of these
 * also empties the matching redo stack. ExecuteUndo and ExecuteRedo first pick the active pair
 * from the current page's mode through JudgeEnumPageMode and take the newest node. They then
 * switch to that node's page, send it to the page or element replay helpers according to its node
 * type, refresh the thumbnail, and move the node to the opposite stack. The CanXxxExecute methods
 * bind a button's IsEnabled to one of the four stacks through EnabledConverter, so buttons follow
 * the stacks as they change.
 */
using DrawView_UIResource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SymeRo.RecoderAction
{
    /// <summary>
    /// 历史记录--action管理类
    /// </summary>
    public class HistoryActionManager : IAction
    {
        /// <summary>
        /// 单例对象
        /// </summary>
        private static HistoryActionManager instance = null;
        /// <summary>
        /// 私有静态常量_lock，保证线程安全
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// vs撤销队列；编辑模式的
        /// </summary>
        private ObservableCollection<HistoryNode> m_undoCollection;
        /// <summary>
        /// vs恢复队列；编辑模式的
        /// </summary>
        private ObservableCollection<HistoryNode> m_redoCollection;
        /// <summary>
        /// vs全屏撤销队列；
        /// </summary>
        private ObservableCollection<HistoryNode> m_undoFullCollection;
        /// <summary>
        /// vs全屏恢复队列；
        /// </summary>
        private ObservableCollection<HistoryNode> m_redoFullCollection;

        /// <summary>
        /// 待处理的撤销队列；
        /// </summary>
        private ObservableCollection<HistoryNode> m_ucollection;
        /// <summary>
        /// 待处理的恢复队列
        /// </summary>
        private ObservableCollection<HistoryNode> m_rcollection;

        /// <summary>
        /// Net count of edit-mode actions. It goes up on each recorded or redone action and down on
        /// each undo done outside full-screen mode, and HistoryNodeClear resets it to 0.
        /// HistoryNumber_Screen keeps the same count for full-screen mode.
        /// </summary>
        public int HistoryNumber_Edit;
        public int HistoryNumber_Screen;
        /// <summary>
        /// 构造类HistoryActionManager实例
        /// </summary>
        private HistoryActionManager()
        {
            // The fields start as null so the checks below create fresh, empty collections.
            // m_ucollection and m_rcollection stay null until JudgeEnumPageMode first runs.
            m_undoCollection = null;
            m_redoCollection = null;
            m_undoFullCollection = null;
            m_redoFullCollection = null;
            m_ucollection = null;
            m_rcollection = null;

            HistoryNumber_Edit = 0;
            HistoryNumber_Screen = 0;

            //  构造撤销恢复队列
            if (m_undoCollection == null) { m_undoCollection = new ObservableCollection<HistoryNode>(); }
            if (m_redoCollection == null) { m_redoCollection = new ObservableCollection<HistoryNode>(); }

            //构造 全屏撤销恢复队列
            if (m_undoFullCollection == null) { m_undoFullCollection = new ObservableCollection<HistoryNode>(); }
            if (m_redoFullCollection == null) { m_redoFullCollection = new ObservableCollection<HistoryNode>(); }
        }


        /// <summary>
        /// 简单单例
        /// </summary>
        public static HistoryActionManager GetInstance()
        {
            // Once the instance exists this returns at once without locking. The second null check
            // inside the lock stops two threads that both saw null from each building an instance.
            if (instance != null) return instance;
            lock (_lock)
            {
                if (instance == null)
                    instance = new HistoryActionManager();
            }
            return instance;
        }
        /// <summary>
        /// 撤销条数
        /// </summary>
        public int undoCount
        {
            // The setter discards any value it is given. The count always reads the edit-mode undo
            // stack, even when full-screen mode is active.
            set
            {
            }
            get
            {
                return m_undoCollection.Count;
            }
        }
        /// <summary>
        /// 恢复条数
        /// </summary>
        public int redoCount
        {
            // Assignments are ignored here as well, and the value read is the edit-mode redo
            // stack's size.
            set
            {
            }
            get
            {
                return m_redoCollection.Count;
            }
        }


        #region ActionExecute
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="node"></param>
        private void UndoElement(HistoryNode node)
        {
            // Inverts an element action. An Add is undone by removing its elements, and a Dele by
            // putting them back. The transform kinds replay with IsUndo set to true, so their
            // offsets and angle are negated and their scale is inverted.
            switch (node.elementType)
            {
                case EnumElementActionType.Add:
                    DeleteElement(node);
                    break;
                case EnumElementActionType.Dele:
                    AddElement(node);
                    break;
                case EnumElementActionType.Copy:

                    break;
                case EnumElementActionType.Past:

                    break;
                case EnumElementActionType.Cut:

                    break;
                case EnumElementActionType.Forward:

                    break;
                case EnumElementActionType.BackWard:

                    break;
                case EnumElementActionType.ScaleTranform:

                    ScaleTranform(node.element, node.parameters, true, node.strokes);
                    break;
                case EnumElementActionType.TranslateTransform:
                    TranslateTransform(node.element, node.parameters, true, node.strokes);
                    break;
                case EnumElementActionType.RotateTransform:

                    break;
                case EnumElementActionType.GestureTransform:
                    GestureTransform(node.element, node.parameters, true, node.strokes);
                    break;
                default: break;
            }
        }
        /// <summary>
        /// 页面级撤销
        /// </summary>
        /// <param name="node"></param>
        private void UndoPage(HistoryNode node)
        {
            // Undoing a New page removes that page. Undoing a Dele adds the page back and then
            // switches to it here, because ExecuteUndo skips its usual switch for Dele nodes.
            switch (node.pageType)
            {
                case EnumPageActionType.New:
                    DrawViewPage.PageManager.GetInstance().RemovePage(node.curPageNode);
                    break;
                case EnumPageActionType.Dele:
                    DrawViewPage.PageManager.GetInstance().AddPage(node.curPageNode);
                    SwitchPage(node.curPageNode);
                    break;
                case EnumPageActionType.Copy:
                    break;
                case EnumPageActionType.Past:
                    break;
                case EnumPageActionType.Cut:
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 恢复element
        /// </summary>
        /// <param name="node"></param>
        private void RedoElement(HistoryNode node)
        {
            // Mirror of UndoElement. Add re-adds the elements, Dele removes them again, and the
            // transforms replay with IsUndo set to false, so the stored parameters apply as
            // recorded.
            switch (node.elementType)
            {
                case EnumElementActionType.Add:
                    AddElement(node);
                    break;
                case EnumElementActionType.Dele:
                    DeleteElement(node);
                    break;
                case EnumElementActionType.Copy:

                    break;
                case EnumElementActionType.Past:

                    break;
                case EnumElementActionType.Cut:

                    break;
                case EnumElementActionType.Forward:

                    break;
                case EnumElementActionType.BackWard:

                    break;
                case EnumElementActionType.ScaleTranform:
                    ScaleTranform(node.element, node.parameters, false, node.strokes);
                    break;
                case EnumElementActionType.TranslateTransform:
                    TranslateTransform(node.element, node.parameters, false, node.strokes);
                    break;
                case EnumElementActionType.RotateTransform:

                    break;
                case EnumElementActionType.GestureTransform:
                    GestureTransform(node.element, node.parameters, IsUndo: false, stroke: node.strokes);
                    break;
                default: break;
            }
        }
        /// <summary>
        /// 恢复--页面级操作
        /// </summary>
        /// <param name="node"></param>
        private void RedoPage(HistoryNode node)
        {
            // Redoing New re-adds the page and then shows it. Redoing Dele removes it again.
            // ExecuteRedo skips its switch for New nodes, so for them the switch happens here,
            // after AddPage.
            switch (node.pageType)
            {
                case EnumPageActionType.New:

                    DrawViewPage.PageManager.GetInstance().AddPage(node.curPageNode);
                    SwitchPage(node.curPageNode);
                    break;
                case EnumPageActionType.Dele:
                    DrawViewPage.PageManager.GetInstance().RemovePage(node.curPageNode);
                    break;
                case EnumPageActionType.Copy:
                    break;
                case EnumPageActionType.Past:
                    break;
                case EnumPageActionType.Cut:
                    break;
                default: break;
            }
        }
        #endregion

        #region PageHelper
        /// <summary>
        /// 判断页面模式
        /// </summary>
        private void JudgeEnumPageMode()
        {
            // Starts with the edit-mode pair and swaps in the full-screen pair when the current
            // page is in FullScreen mode. ExecuteUndo and ExecuteRedo must call this first,
            // because both working stacks are null before the first call.
            m_ucollection = m_undoCollection;
            m_rcollection = m_redoCollection;
            if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
            {
                m_ucollection = m_undoFullCollection;
                m_rcollection = m_redoFullCollection;
            }
        }
        /// <summary>
        /// 刷新页面缩略图
        /// </summary>
        private void UpdatePage()
        {
            //判断当前页面模式
            if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
            {

            }
            else
            {
                //刷新缩略图
                DrawViewPage.PageManager.GetInstance().UpdatePageThumb();
            }
        }
        /// <summary>
        /// 切换页
        /// </summary>
        /// <param name="pagenode"></param>
        private void SwitchPage(DrawViewPage.PageNode pagenode)
        {
            //判断当前页面模式
            if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
            {

            }
            else
            {
                // Pages change only outside full-screen mode. In full-screen mode this leaves the
                // current page as it is.
                DrawViewPage.PageManager.GetInstance().SwitchPage(pagenode);
            }
        }
        #endregion
        #region ElementActions
        /// <summary>
        /// Puts each recorded element back on its page's cache layer. For a Path the element's
        /// parent is added instead, so the Path returns together with the element that holds it.
        /// </summary>
        private void AddElement(HistoryNode node)
        {
            List<FrameworkElement> list = node.element;
            DrawViewPage.PageNode cachelayer = node.curPageNode;
            StrokeCollection strokes = node.strokes;
            if (list != null && list.Count > 0)
            {
                foreach (FrameworkElement element in list)
                {
                    if (element is Path)
                    {
                        cachelayer.cacheLayer.Children.Add(element.Parent as FrameworkElement);
                    }
                    else
                    {
                        cachelayer.cacheLayer.Children.Add(element);
                    }
                }
            }
            // Strokes are swapped, not merged. The layer takes a copy of the node's strokes and
            // the node keeps a copy of what the layer held, so the next replay of this node swaps
            // them back. Example: the layer holds set A and the node holds set B; afterwards the
            // layer holds B and the node holds A.
            if (strokes != null)
            {
                StrokeCollection current = cachelayer.cacheLayer.Strokes.Clone();
                StrokeCollection _current = strokes.Clone();
                cachelayer.cacheLayer.Strokes.Clear();
                cachelayer.cacheLayer.Strokes.Add(_current);

                node.strokes = current;
            }
        }
        /// <summary>
        /// Removes each recorded element, or a Path's parent, from the page's cache layer. The
        /// stroke handling is the same swap as in AddElement.
        /// </summary>
        private void DeleteElement(HistoryNode node)
        {
            List<FrameworkElement> list = node.element;
            DrawViewPage.PageNode cachelayer = node.curPageNode;
            StrokeCollection strokes = node.strokes;
            if (list != null && list.Count > 0)
            {
                foreach (FrameworkElement element in list)
                {
                    if (element is Path)
                    {
                        cachelayer.cacheLayer.Children.Remove(element.Parent as FrameworkElement);
                    }
                    else
                    {
                        cachelayer.cacheLayer.Children.Remove(element);
                    }
                }
            }
            if (strokes != null)
            {
                StrokeCollection current = cachelayer.cacheLayer.Strokes.Clone();
                StrokeCollection _current = strokes.Clone();
                cachelayer.cacheLayer.Strokes.Clear();
                cachelayer.cacheLayer.Strokes.Add(_current);

                node.strokes = current;
            }
        }
        /// <summary>
        /// parameters holds seven values, read by position through their string form. Indexes 0 and
        /// 1 are the offset, 2 and 3 the scale factors, 4 and 5 the centre used for both scaling
        /// and rotation, and 6 the angle.
        /// </summary>
        private void GestureTransform(List<FrameworkElement> listElement, ArrayList parameters, bool IsUndo = true, StrokeCollection stroke = null)
        {
            double offsetX = double.Parse(parameters[0].ToString());
            double offserY = double.Parse(parameters[1].ToString());
            if (IsUndo)
            {
                offsetX = -offsetX;
                offserY = -offserY;
            }
            double scaleX = double.Parse(parameters[2].ToString());
            double scaleY = double.Parse(parameters[3].ToString());
            double scaleCenterX = double.Parse(parameters[4].ToString());
            double scaleCenterY = double.Parse(parameters[5].ToString());
            double angle = double.Parse(parameters[6].ToString());
            if (IsUndo)
            {
                angle = -angle;
            }

            if (listElement != null && listElement.Count > 0)
            {
                foreach (FrameworkElement element in listElement)
                {
                    // Elements are moved and scaled through the full-screen teaching page node.
                    // That node receives IsUndo so it can reverse the scale itself; only the
                    // offset is negated here.
                    SymeRo.TeachingModel.FullScreenManager.GetInstance().teachingPageNode.TranslateElements(element, offsetX, offserY);
                    SymeRo.TeachingModel.FullScreenManager.GetInstance().teachingPageNode.ScaleElements(element, scaleX, scaleY, IsUndo);
                }
            }
            if (stroke != null && stroke.Count > 0)
            {
                Matrix m = new Matrix();
                if (scaleX != 1 || scaleY != 1)
                {
                    if (IsUndo)
                        m.ScaleAtPrepend(1 / scaleX, 1 / scaleY, scaleCenterX, scaleCenterY);
                    else
                        m.ScaleAt(scaleX, scaleY, scaleCenterX, scaleCenterY);
                }
                if (angle != 0)
                {
                    if (IsUndo) m.RotateAtPrepend(angle, scaleCenterX, scaleCenterY);
                    else m.RotateAt(angle, scaleCenterX, scaleCenterY);
                }
                // Order is scale, then rotate, then translate. Undo prepends each step, so the
                // steps run in reverse order.
                if (offsetX != 0 || offserY != 0)
                {
                    if (IsUndo) m.TranslatePrepend(offsetX, offserY);
                    else m.Translate(offsetX, offserY);
                }
                // Worked redo case: scale 2,2 at centre (0,0), angle 0 and offset (10,0) take a
                // point at (5,5) to (10,10), then to (20,10). Undo builds a prepended scale of 1/2
                // and then a prepended translate of -10, so the translate runs first: (20,10)
                // becomes (10,10) and then (5,5).
                stroke.Transform(m, false);
            }
        }
        private void ScaleTranform(List<FrameworkElement> listElement, ArrayList parameters, bool IsUndo = true, StrokeCollection stroke = null)
        {
            // Indexes 0 and 1 are size deltas and are negated for undo. Indexes 2 and 3 are
            // alignment names parsed back into HorizontalAlignment and VerticalAlignment values.
            // Elements and strokes receive the same values, through SelectToolManager.Scale and
            // ScaleStrokes.
            double offsetX = double.Parse(parameters[0].ToString());
            double offserY = double.Parse(parameters[1].ToString());
            if (IsUndo)
            {
                offsetX = -offsetX;
                offserY = -offserY;
            }
            HorizontalAlignment horizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), parameters[2].ToString());
            VerticalAlignment verticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), parameters[3].ToString());

            if (listElement != null && listElement.Count > 0)
            {
                foreach (FrameworkElement element in listElement)
                {
                    SelectToolManager.GetInstance().Scale(element, offsetX, offserY, horizontalAlignment, verticalAlignment);
                }
            }
            if (stroke != null && stroke.Count > 0)
            {
                ScaleStrokes(stroke, offsetX, offserY, horizontalAlignment, verticalAlignment);
            }

        }
        private void TranslateTransform(List<FrameworkElement> listElement, ArrayList parameters, bool IsUndo = true, StrokeCollection stroke = null)
        {

            // Reads the offset from indexes 0 and 1 and negates it for undo. Elements move through
            // SelectToolManager, and strokes move by a translation-only matrix.
            double offsetX = double.Parse(parameters[0].ToString());
            double offserY = double.Parse(parameters[1].ToString());
            if (IsUndo)
            {
                offsetX = -offsetX;
                offserY = -offserY;
            }
            if (listElement != null && listElement.Count > 0)
            {
                foreach (FrameworkElement element in listElement)
                {
                    SelectToolManager.GetInstance().Translate(element, offsetX, offserY);
                }
            }
            if (stroke != null && stroke.Count > 0)
            {
                Matrix m = new Matrix();
                m.Translate(offsetX, offserY);
                stroke.Transform(m, false);
            }
        }
        /// <summary>
        /// Turns a size delta into a scale factor relative to the strokes' current bounds, then
        /// scales about the edge opposite the dragged side. Example: bounds X=100, Width=200, Right
        /// alignment and offsetX 50 give scaleX = 1 + 50/200 = 1.25 about x=100, so the right edge
        /// moves from 300 to 350 and the left edge stays put.
        /// </summary>
        public void ScaleStrokes(StrokeCollection stroke, double offsetX, double offserY, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            Matrix matrix = new Matrix();
            double x = 0, y = 0;
            double scaleX = offsetX / stroke.GetBounds().Width;
            double scaleY = offserY / stroke.GetBounds().Height;
            x = stroke.GetBounds().X; y = stroke.GetBounds().Y;
            switch (horizontalAlignment)
            {
                // Left alignment anchors on the right edge, and a positive delta shrinks the
                // width. With Width 200 and offsetX 50, scaleX = 0.75 about X+200.
                case HorizontalAlignment.Left:
                    x = stroke.GetBounds().X + stroke.GetBounds().Width;
                    scaleX = 1 - scaleX;
                    break;
                case HorizontalAlignment.Right:
                    x = stroke.GetBounds().X;
                    scaleX = 1 + scaleX;
                    break;
                // With any other alignment, that axis keeps its size.
                default:
                    scaleX = 1;
                    break;
            }
            switch (verticalAlignment)
            {
                // Top alignment anchors on the bottom edge and uses 1 minus the ratio. Bottom
                // anchors on the top edge and uses 1 plus the ratio, the same as Left and Right.
                case VerticalAlignment.Top:
                    y = stroke.GetBounds().Y + stroke.GetBounds().Height;
                    scaleY = 1 - scaleY;
                    break;
                case VerticalAlignment.Bottom:
                    y = stroke.GetBounds().Y;
                    scaleY = 1 + scaleY;
                    break;
                default:
                    scaleY = 1;
                    break;
            }
            // ScaleAt keeps the anchor point fixed, so only the dragged edges move.
            matrix.ScaleAt(scaleX, scaleY, x, y);
            stroke.Transform(matrix, false);
        }
        #endregion
        #region ControlActions 表面上检测是否可以，内里执行撤销、恢复；
        /// <summary>
        /// Returns the short name of the runtime type, so the checks below compare the actual
        /// object's class name and not the generic type T.
        /// </summary>
        private string GetType<T>(T par)
        {
            return par.GetType().Name;
        }
        public bool CanUndoExecute<T>(T par)
        {
            // Only when the argument's runtime type name matches the looked-up name is it treated
            // as an ImageButton. Its IsEnabled is then bound, through EnabledConverter, to a path
            // on the edit-mode undo collection. Because the source is an ObservableCollection, the
            // button can follow pushes and pops. The method always returns true, so the command
            // itself is never blocked.
            if (GetType<T>(par) == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7074))
            {
                //设定参数值
                DrawView_UIResource.ImageButton bindingButton = par as ImageButton;

                //  为“撤销“按钮绑定“Enabled属性”
                bindingButton.SetBinding(ImageButton.IsEnabledProperty, new System.Windows.Data.Binding(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7100))
                {
                    Source = m_undoCollection,
                    Converter = new EnabledConverter()
                });
            }
            return true;
        }
        public bool CanRedoExecute<T>(T par)
        {
            // Same binding as CanUndoExecute, but sourced from the edit-mode redo collection.
            if (GetType<T>(par) == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7074))
            {

                //堆集合中的值的变化
                DrawView_UIResource.ImageButton bindingButton = par as ImageButton;
                bindingButton.SetBinding(ImageButton.IsEnabledProperty, new System.Windows.Data.Binding(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7100))
                {
                    Source = m_redoCollection,
                    Converter = new EnabledConverter()
                });
            }
            return true;
        }

        /// <summary>
        /// 撤销队列是否为空
        /// </summary>
        public bool CanUndoFullExecute<T>(T par)
        {
            // Full-screen counterpart, bound to m_undoFullCollection.
            if (GetType<T>(par) == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7074))
            {
                //设定参数值
                DrawView_UIResource.ImageButton bindingButton = par as ImageButton;

                bindingButton.SetBinding(ImageButton.IsEnabledProperty, new System.Windows.Data.Binding(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7100))
                {
                    Source = m_undoFullCollection,
                    Converter = new EnabledConverter()
                });



            }
            return true;
        }

        /// <summary>
        /// 恢复队列是否为空
        /// </summary>
        public bool CanRedoFullExecute<T>(T par)
        {

            // Full-screen counterpart, bound to m_redoFullCollection.
            if (GetType<T>(par) == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7074))
            {

                //堆集合中的值的变化
                DrawView_UIResource.ImageButton bindingButton = par as ImageButton;
                bindingButton.SetBinding(ImageButton.IsEnabledProperty, new System.Windows.Data.Binding(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7100))
                {
                    Source = m_redoFullCollection,
                    Converter = new EnabledConverter()
                });
            }
            return true;
        }
        /// <summary>
        /// 撤销动作
        /// </summary>
        public void ExecuteUndo()
        {
            // Selects the stack pair for the current mode before anything reads m_ucollection or
            // m_rcollection.
            JudgeEnumPageMode();
            if (m_ucollection.Count > 0)
            {
                // The newest node sits at the end, so each collection is used as a stack. On an
                // empty stack the method does nothing.
                int index = m_ucollection.Count;
                var node = m_ucollection[index - 1];
                switch (node.nodeType)
                {
                    case EnumHistoryNodeType.Page:
                        // Page nodes other than Dele switch to their page first; a deleted page is
                        // switched to inside UndoPage, after it has been re-added. Element nodes
                        // always switch first, so the change lands on the page it was recorded on.
                        if(node.pageType != EnumPageActionType.Dele) SwitchPage(node.curPageNode);
                        UndoPage(node);
                        break;
                    case EnumHistoryNodeType.Element:
                        SwitchPage(node.curPageNode);
                        UndoElement(node);
                        break;
                    default: break;
                }
                UpdatePage();
                //撤销过后
                m_ucollection.RemoveAt(index - 1);

                m_rcollection.Add(node);

                // The mode is read again after the replay, so the counter that changes belongs to
                // the mode that is current at this point.
                if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen) HistoryNumber_Screen--;
                else HistoryNumber_Edit--;
            }
        }

        /// <summary>
        /// 恢复动作
        /// </summary>
        public void ExecuteRedo()
        {
            JudgeEnumPageMode();
            if (m_rcollection.Count > 0)
            {
                int index = m_rcollection.Count;
                var node = m_rcollection[index - 1];
                switch (node.nodeType)
                {
                    case EnumHistoryNodeType.Page:
                        // A New page is not switched to here, since RedoPage switches to it after
                        // adding it.
                        if (node.nodeType == EnumHistoryNodeType.Page && node.pageType != EnumPageActionType.New) SwitchPage(node.curPageNode);
                        RedoPage(node);
                        break;
                    case EnumHistoryNodeType.Element:
                        SwitchPage(node.curPageNode);
                        RedoElement(node);
                        break;
                    default: break;
                }
                UpdatePage();
                //恢复过后
                m_rcollection.RemoveAt(index - 1);
                // Redo pushes back onto the undo stack without clearing anything, so a run of
                // redos can continue. Only newly recorded history clears the redo stack.
                m_ucollection.Add(node);

                if (DrawViewPage.PageManager.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen) HistoryNumber_Screen++;
                else HistoryNumber_Edit++;

            }
        }
        /// <summary>
        /// 向队列中添加历史
        /// </summary>
        /// <param name="node">添加的历史</param>
        public void ExcuteAddHistoryNode(HistoryNode node)
        {
            // A new edit-mode action empties the redo stack, so undone actions can no longer be
            // redone. Example: undo stack A,B with C on redo; adding D gives A,B,D and an empty
            // redo stack.
            HistoryNumber_Edit++;
            m_undoCollection.Add(node);
            m_redoCollection.Clear();
        }
        public void ExcuteAddHistoryNodeFull(HistoryNode node)
        {
            // Also marks the teaching content as unsaved through TeachingCommand.isSave, which the
            // edit-mode variant leaves alone.
            TeachingModel.TeachingCommand.isSave = false;
            HistoryNumber_Screen++;
            m_undoFullCollection.Add(node);
            m_redoFullCollection.Clear();
        }
        /// <summary>
        /// 清除队列----清除的是我这个类里面的list操作记录，并不是把操作撤销，也没有什么方法可以清除操作记录
        /// </summary>
        public void HistoryNodeClear()
        {
            // Drops only the edit-mode records and resets their counter. Page content stays as it
            // is, and the full-screen stacks are untouched.
            HistoryNumber_Edit = 0;
            m_undoCollection.Clear();
            m_redoCollection.Clear();
        }

        /// <summary>
        /// 清除全屏的撤销恢复队列
        /// </summary>
        public void HistoryNodeFullClear()
        {
            // Full-screen counterpart of HistoryNodeClear; the edit-mode stacks and counter are
            // left as they are.
            HistoryNumber_Screen = 0;
            m_undoFullCollection.Clear();
            m_redoFullCollection.Clear();
        }
        #endregion



    }
}
