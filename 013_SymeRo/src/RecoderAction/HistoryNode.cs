/*
 * Holds one undoable action for HistoryActionManager to replay: the page it belongs to, whether it
 * is a page or an element action and which kind, the elements and strokes involved, and transform
 * parameters stored by position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Ink;

namespace SymeRo.RecoderAction
{
    /// <summary>
    /// 历史记录节点类
    /// </summary>
    public class HistoryNode
    {
        /// <summary>
        /// 所属页面节点
        /// </summary>
        private DrawViewPage.PageNode _curPageNode;
        /// <summary>
        /// 变换参数
        /// </summary>
        private ArrayList _parameters;
        /// <summary>
        /// EnumHistoryNodeType：操作历史枚举
        /// </summary>
        private EnumHistoryNodeType _nodeType;
        /// <summary>
        /// 操作涉及的元素集合
        /// </summary>
        private List<FrameworkElement> _element;
        /// <summary>
        /// 元素操作类型
        /// </summary>
        private EnumElementActionType _elementType;
        /// <summary>
        /// 页面操作类型
        /// </summary>
        private EnumPageActionType _pageType;
        /// <summary>
        /// 操作涉及的笔迹集合
        /// </summary>
        private StrokeCollection _strokes;

        /// <summary>
        /// Serves both as the page to switch to and, through its cacheLayer, as the target for
        /// element and stroke changes.
        /// </summary>
        public DrawViewPage.PageNode curPageNode
        {
            get { return _curPageNode; }
            set { _curPageNode = value; }
        }

        /// <summary>
        /// Values are read by index and parsed from ToString, so their order must match what
        /// GestureTransform, ScaleTranform and TranslateTransform expect.
        /// </summary>
        public ArrayList parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public EnumHistoryNodeType nodeType
        {
            get { return _nodeType; }
            set { _nodeType = value; }
        }

        public List<FrameworkElement> element
        {
            get { return _element; }
            set { _element = value; }
        }

        public EnumElementActionType elementType
        {
            get { return _elementType; }
            set { _elementType = value; }
        }

        public EnumPageActionType pageType
        {
            get { return _pageType; }
            set { _pageType = value; }
        }

        /// <summary>
        /// Not a fixed snapshot: AddElement and DeleteElement replace it with the strokes the layer
        /// held before each replay.
        /// </summary>
        public StrokeCollection strokes
        {
            get { return _strokes; }
            set { _strokes = value; }
        }
    }
}
