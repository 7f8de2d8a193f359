/*
 * Creates text tables on the current page's cache layer and applies edits to existing tables. A
 * single shared TableManager comes from GetInstance. InsertTextTableNode sizes, builds, places and
 * records a new TextTableNode. ChangeTableAttribuate maps each EnumTableActionStyle value to one
 * call on the node it is given.
 */
using SymeRo.CustomControl;
using SymeRo.DrawViewPage;
using SymeRo.RecoderAction;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo.DrawViewTable
{
    class TableManager
    {
        /// <summary>
        /// Shared instance, created lazily; it is null until the first GetInstance call.
        /// </summary>
        private static TableManager instance = null;

        private static object _lock = new object();

        /// <summary>
        /// Holds the table made by the latest InsertTextTableNode call; each insert replaces it.
        /// </summary>
        private TextTableNode m_tableNode = null;

        private TableManager()
        {
            m_tableNode = null;
        }

        public static TableManager GetInstance()
        {
            // Double-checked test: the outer check skips the lock once the instance exists, and
            // the inner check stops a thread that waited on the lock from building a second one.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new TableManager();
                }
            }
            return instance;
        }

        /// <summary>
        /// 插入文本表格对象
        /// </summary>
        public void InsertTextTableNode(int row, int column)
        {
            m_tableNode = new TextTableNode();
            // Each row gets 31 units plus one for the closing border, e.g. 3 rows give 3 * 31 + 1
            // = 94.
            m_tableNode.Height = row * 31 + 1;
            // Width is 60% of the layer, and the left offset set below is 20%, so the table is
            // centered horizontally, e.g. a 1000-wide layer gives width 600 at left 200.
            m_tableNode.Width = PageManager.GetInstance().curPageNode.cacheLayer.Width * 0.6;
            // The builder takes the column count before the row count.
            m_tableNode.cmdTableAdd(column, row, new Thickness(1), new SolidColorBrush(Colors.Black), new SolidColorBrush(Colors.White));
            PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(m_tableNode);
            // Vertical centering uses the node's MinHeight, not the Height set above.
            InkCanvas.SetTop(m_tableNode, (PageManager.GetInstance().curPageNode.cacheLayer.Height - m_tableNode.MinHeight) / 2);
            InkCanvas.SetLeft(m_tableNode, PageManager.GetInstance().curPageNode.cacheLayer.Width * 0.2);
            // The node is passed to the command recorder as an Add action after it is already on
            // the layer.
            ExcuteMenuCommand.GetInstance().RecorderCollection(new List<FrameworkElement>() { m_tableNode }, EnumElementActionType.Add, null, null);
        }

        /// <summary>
        /// 改变表格属性
        /// </summary>
        public void ChangeTableAttribuate(TextTableNode textTableNode, EnumTableActionStyle type, object obj)
        {
            // For the add commands, 0 means left or top and 1 means right or bottom; obj is read
            // only by the two color cases and the default.
            switch (type)
            {
                case EnumTableActionStyle.AddColumnLeft:
                    textTableNode.cmdTableColAdd(0);
                    break;
                case EnumTableActionStyle.AddColumnRight:
                    textTableNode.cmdTableColAdd(1);
                    break;
                case EnumTableActionStyle.AddRowBottom:
                    textTableNode.cmdTableRowAdd(1);
                    break;
                case EnumTableActionStyle.AddRowTop:
                    textTableNode.cmdTableRowAdd(0);
                    break;
                case EnumTableActionStyle.DeleteColumn:
                    textTableNode.cmdTableColRemove();
                    break;
                case EnumTableActionStyle.DeleteRow:
                    textTableNode.cmdTableRowRemove();
                    break;
                // Cell fill and line color share one setter; the flag picks fill (true) or line
                // (false).
                case EnumTableActionStyle.CellColor:
                    textTableNode.SetTableCellColor(obj, true);
                    break;
                case EnumTableActionStyle.LineColor:
                    textTableNode.SetTableCellColor(obj, false);
                    break;
                case EnumTableActionStyle.AlignCenter:
                    textTableNode.SetTableAlign(TextAlignment.Center);
                    break;
                case EnumTableActionStyle.AlignJustify:
                    textTableNode.SetTableAlign(TextAlignment.Justify);
                    break;
                case EnumTableActionStyle.AlignLeft:
                    textTableNode.SetTableAlign(TextAlignment.Left);
                    break;
                case EnumTableActionStyle.AlignRight:
                    textTableNode.SetTableAlign(TextAlignment.Right);
                    break;
                case EnumTableActionStyle.TopAlign:
                    textTableNode.SetVerticalAlignment(BaselineAlignment.Top);
                    break;
                case EnumTableActionStyle.MiddleAlign:
                    textTableNode.SetVerticalAlignment(BaselineAlignment.Center);
                    break;
                case EnumTableActionStyle.BottomAlign:
                    textTableNode.SetVerticalAlignment(BaselineAlignment.Bottom);
                    break;
                // Every type not listed above is treated as a style change, so obj must then be a
                // TableStyle.
                default:
                    textTableNode.SetTableStyle((TableStyle)obj);
                    break;
            }
        }
    }
}
