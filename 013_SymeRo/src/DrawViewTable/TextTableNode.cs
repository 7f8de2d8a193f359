using DrawView_UIResource;
using DrawView_UIResource.SelectResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SymeRo.DrawViewTable
{
    /// <summary>
    /// A table preset chosen in Cus_TableStyle: header row colour, line colour and the body
    /// colours (backColor2, when set, alternates with backColor row by row).
    /// </summary>
    public class TableStyle
    {
        public Brush headColor { get; set; }
        public Brush lineColor { get; set; }
        public Brush backColor { get; set; }
        public Brush backColor2 { get; set; }
    }

    /// <summary>
    /// A table element of a page: a FlowDocument Table inside a rich text box, placed on the
    /// page's ink canvas like a text box and moved, scaled and cloned the same way.
    /// </summary>
    public class TextTableNode : UserControl
    {
        public static readonly DependencyProperty DisableRowButtonProperty =
            DependencyProperty.Register("DisableRowButton", typeof(bool), typeof(TextTableNode), new PropertyMetadata(false));
        public static readonly DependencyProperty DisableColumnButtonProperty =
            DependencyProperty.Register("DisableColumnButton", typeof(bool), typeof(TextTableNode), new PropertyMetadata(false));

        /// <summary>True while only one row is left, so the delete-row button is off.</summary>
        public bool DisableRowButton
        {
            get { return (bool)GetValue(DisableRowButtonProperty); }
            set { SetValue(DisableRowButtonProperty, value); }
        }

        /// <summary>True while only one column is left, so the delete-column button is off.</summary>
        public bool DisableColumnButton
        {
            get { return (bool)GetValue(DisableColumnButtonProperty); }
            set { SetValue(DisableColumnButtonProperty, value); }
        }

        public RichTextBox richTextBox { get; private set; }
        public SelectContentControl selectedTool { get; set; }
        public TableStyle curStyle { get; private set; }
        public int tableRowNum { get { return table == null ? 0 : table.RowGroups[0].Rows.Count; } }
        public int tableColumnNum { get { return table == null ? 0 : table.Columns.Count; } }
        public Color tableBackGround { get; private set; } = Colors.White;
        public Color tableBorderBrush { get; private set; } = Colors.Black;

        private readonly Grid grid = new Grid();
        private Table table;
        private Thickness cellBorder = new Thickness(1);

        public string strText
        {
            get { return new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd).Text; }
        }

        public Rect bound
        {
            get
            {
                if (this.Parent != null && this.Parent.GetType().Name == StyleConfig.inkCanvas)
                    return new Rect(InkCanvas.GetLeft(this), InkCanvas.GetTop(this), this.Width, this.Height);
                return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), this.Width, this.Height);
            }
        }

        public TextTableNode()
        {
            richTextBox = new RichTextBox { BorderThickness = new Thickness(0), Background = Brushes.Transparent };
            richTextBox.Document.Blocks.Clear();
            SelectContentControl selectcontrol = new SelectContentControl("textNode");
            selectcontrol.Visibility = Visibility.Collapsed;
            selectedTool = selectcontrol;
            grid.Children.Add(selectedTool);
            grid.Children.Add(richTextBox);
            this.Content = grid;
            this.MouseDown += (s, e) => { richTextBox.Focus(); e.Handled = true; };
        }

        /// <summary>Finds the nearest ancestor of type T in the logical tree of a flow element.</summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject current = child;
            while (current != null)
            {
                if (current is T)
                    return (T)current;
                current = LogicalTreeHelper.GetParent(current);
            }
            return null;
        }

        /// <summary>Builds a new table of the given columns and rows with the given lines and background.</summary>
        public void cmdTableAdd(int column, int row, Thickness border, Brush borderBrush, Brush background)
        {
            cellBorder = border;
            if (borderBrush is SolidColorBrush) tableBorderBrush = ((SolidColorBrush)borderBrush).Color;
            if (background is SolidColorBrush) tableBackGround = ((SolidColorBrush)background).Color;
            table = new Table { CellSpacing = 0, Background = background, BorderBrush = borderBrush, BorderThickness = border };
            table.RowGroups.Add(new TableRowGroup());
            for (int j = 0; j < Math.Max(1, column); j++)
                table.Columns.Add(new TableColumn());
            for (int i = 0; i < Math.Max(1, row); i++)
                table.RowGroups[0].Rows.Add(NewRow());
            richTextBox.Document.Blocks.Clear();
            richTextBox.Document.Blocks.Add(table);
            UpdateButtons();
        }

        private TableRow NewRow()
        {
            TableRow tr = new TableRow();
            for (int j = 0; j < table.Columns.Count; j++)
                tr.Cells.Add(NewCell());
            return tr;
        }

        private TableCell NewCell()
        {
            return new TableCell(new Paragraph()) { BorderBrush = new SolidColorBrush(tableBorderBrush), BorderThickness = cellBorder };
        }

        /// <summary>The cell holding the caret, or the last cell when the caret is outside the table.</summary>
        private TableCell CurrentCell()
        {
            TableCell cell = TryFindParent<TableCell>(richTextBox.Selection.Start.Parent);
            if (cell != null) return cell;
            TableRowGroup rg = table.RowGroups[0];
            TableRow last = rg.Rows[rg.Rows.Count - 1];
            return last.Cells[last.Cells.Count - 1];
        }

        /// <summary>Adds a column left (0) or right (1) of the caret's column.</summary>
        public void cmdTableColAdd(int side)
        {
            if (table == null) return;
            TableCell cell = CurrentCell();
            int index = ((TableRow)cell.Parent).Cells.IndexOf(cell) + (side == 0 ? 0 : 1);
            table.Columns.Insert(index, new TableColumn());
            foreach (TableRow tr in table.RowGroups[0].Rows)
                tr.Cells.Insert(Math.Min(index, tr.Cells.Count), NewCell());
            UpdateButtons();
        }

        /// <summary>Adds a row above (0) or below (1) the caret's row.</summary>
        public void cmdTableRowAdd(int side)
        {
            if (table == null) return;
            TableRowGroup rg = table.RowGroups[0];
            int index = rg.Rows.IndexOf((TableRow)CurrentCell().Parent) + (side == 0 ? 0 : 1);
            rg.Rows.Insert(index, NewRow());
            this.Height += this.Height / Math.Max(1, rg.Rows.Count - 1);
            ApplyStyle();
            UpdateButtons();
        }

        /// <summary>Removes the caret's column, while more than one is left.</summary>
        public void cmdTableColRemove()
        {
            if (table == null || table.Columns.Count <= 1) return;
            TableCell cell = CurrentCell();
            int index = ((TableRow)cell.Parent).Cells.IndexOf(cell);
            foreach (TableRow tr in table.RowGroups[0].Rows)
                tr.Cells.RemoveAt(index);
            table.Columns.RemoveAt(index);
            UpdateButtons();
        }

        /// <summary>Removes the caret's row, while more than one is left.</summary>
        public void cmdTableRowRemove()
        {
            if (table == null || table.RowGroups[0].Rows.Count <= 1) return;
            TableRowGroup rg = table.RowGroups[0];
            int count = rg.Rows.Count;
            rg.Rows.Remove((TableRow)CurrentCell().Parent);
            this.Height -= this.Height / count;
            ApplyStyle();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            DisableRowButton = tableRowNum <= 1;
            DisableColumnButton = tableColumnNum <= 1;
        }

        /// <summary>Colours the table's cells (isCell) with a brush, or its lines with the clicked swatch's background.</summary>
        public void SetTableCellColor(object obj, bool isCell)
        {
            Brush brush = obj is Control ? ((Control)obj).Background : obj as Brush;
            if (table == null || !(brush is SolidColorBrush)) return;
            Color color = ((SolidColorBrush)brush).Color;
            if (isCell)
            {
                tableBackGround = color;
                table.Background = brush;
                foreach (TableRow tr in table.RowGroups[0].Rows)
                    foreach (TableCell tc in tr.Cells)
                        tc.Background = brush;
            }
            else
            {
                tableBorderBrush = color;
                table.BorderBrush = brush;
                foreach (TableRow tr in table.RowGroups[0].Rows)
                    foreach (TableCell tc in tr.Cells)
                        tc.BorderBrush = brush;
            }
        }

        /// <summary>Colours the header row (isHead) or the body rows with a colour given as text.</summary>
        public void SetTableColor(string color, bool isHead)
        {
            if (table == null || string.IsNullOrEmpty(color)) return;
            Brush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            TableRowGroup rg = table.RowGroups[0];
            for (int i = 0; i < rg.Rows.Count; i++)
                if ((i == 0) == isHead)
                    rg.Rows[i].Background = brush;
        }

        /// <summary>Applies a preset: header colour on the first row, body colours (alternating when two), line colour.</summary>
        public void SetTableStyle(TableStyle style)
        {
            curStyle = style;
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            if (table == null || curStyle == null) return;
            TableRowGroup rg = table.RowGroups[0];
            for (int i = 0; i < rg.Rows.Count; i++)
            {
                Brush back = i == 0 ? curStyle.headColor : (curStyle.backColor2 != null && i % 2 == 0 ? curStyle.backColor2 : curStyle.backColor);
                rg.Rows[i].Background = back;
                foreach (TableCell tc in rg.Rows[i].Cells)
                {
                    tc.Background = back;
                    if (curStyle.lineColor != null) tc.BorderBrush = curStyle.lineColor;
                }
            }
            if (curStyle.lineColor is SolidColorBrush) tableBorderBrush = ((SolidColorBrush)curStyle.lineColor).Color;
            if (curStyle.backColor is SolidColorBrush) tableBackGround = ((SolidColorBrush)curStyle.backColor).Color;
        }

        /// <summary>Aligns the text of the selected cells (all cells when none is selected).</summary>
        public void SetTableAlign(TextAlignment align)
        {
            if (table == null) return;
            foreach (TableCell tc in SelectedCells())
                tc.TextAlignment = align;
        }

        /// <summary>Sets the baseline of the selected cells' text (top, centre, bottom).</summary>
        public void SetVerticalAlignment(BaselineAlignment align)
        {
            if (table == null) return;
            foreach (TableCell tc in SelectedCells())
                foreach (Block b in tc.Blocks)
                    if (b is Paragraph)
                        foreach (Inline inline in ((Paragraph)b).Inlines)
                            inline.BaselineAlignment = align;
        }

        private System.Collections.Generic.List<TableCell> SelectedCells()
        {
            var list = new System.Collections.Generic.List<TableCell>();
            TableCell first = TryFindParent<TableCell>(richTextBox.Selection.Start.Parent);
            TableCell last = TryFindParent<TableCell>(richTextBox.Selection.End.Parent);
            bool inside = first == null;
            foreach (TableRow tr in table.RowGroups[0].Rows)
                foreach (TableCell tc in tr.Cells)
                {
                    if (tc == first) inside = true;
                    if (inside) list.Add(tc);
                    if (tc == last && first != null) inside = false;
                }
            return list;
        }

        /// <summary>Writes a cell's text and alignment (row, column from 0).</summary>
        public void SetTableCellText(int row, int column, string text, TextAlignment align)
        {
            if (table == null || row >= tableRowNum || column >= tableColumnNum) return;
            TableCell tc = table.RowGroups[0].Rows[row].Cells[column];
            tc.Blocks.Clear();
            tc.Blocks.Add(new Paragraph(new Run(text)));
            tc.TextAlignment = align;
        }

        /// <summary>A copy of the table: same size, position, cells, colours and style.</summary>
        public TextTableNode CloneText(TextTableNode source, bool isTool = false)
        {
            TextTableNode node = new TextTableNode();
            node.IsEnabled = isTool;
            node.Width = source.Width;
            node.Height = source.Height;
            node.cmdTableAdd(source.tableColumnNum, source.tableRowNum, source.cellBorder,
                new SolidColorBrush(source.tableBorderBrush), new SolidColorBrush(source.tableBackGround));
            for (int i = 0; i < source.tableRowNum; i++)
                for (int j = 0; j < source.tableColumnNum; j++)
                {
                    TableCell tc = source.table.RowGroups[0].Rows[i].Cells[j];
                    string text = new TextRange(tc.ContentStart, tc.ContentEnd).Text.TrimEnd('\r', '\n');
                    node.SetTableCellText(i, j, text, tc.TextAlignment);
                }
            if (source.curStyle != null)
                node.SetTableStyle(source.curStyle);
            InkCanvas.SetLeft(node, InkCanvas.GetLeft(source));
            InkCanvas.SetTop(node, InkCanvas.GetTop(source));
            return node;
        }

        private void SetLeftTop(double left, double top)
        {
            if (this.Parent != null && this.Parent.GetType().Name == StyleConfig.canvasName)
            {
                Canvas.SetLeft(this, left);
                Canvas.SetTop(this, top);
            }
            else
            {
                InkCanvas.SetLeft(this, left);
                InkCanvas.SetTop(this, top);
            }
        }

        public void TranslateTransform(double offsetX, double offsetY)
        {
            Rect r = bound;
            SetLeftTop(r.X + offsetX, r.Y + offsetY);
        }

        public void ScaleTransform(Rect rect)
        {
            this.Width = rect.Width;
            this.Height = rect.Height;
            SetLeftTop(rect.X, rect.Y);
        }

        /// <summary>Zoom of the page: size and position by current over original scale.</summary>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            double k = currentScale / originalScale;
            Rect r = bound;
            this.Width *= k;
            this.Height *= k;
            richTextBox.FontSize *= k;
            SetLeftTop(r.X * k, r.Y * k);
        }

        /// <summary>Page ratio change: size, text and position by scaleX/scaleY.</summary>
        public void ScaleTransform(double scaleX, double scaleY, double flag)
        {
            Rect r = bound;
            this.Width *= scaleX;
            this.Height *= scaleY;
            richTextBox.FontSize = (int)(richTextBox.FontSize * scaleX);
            SetLeftTop(r.X * scaleX, r.Y * scaleY);
        }

        /// <summary>Pinch gesture: scales about the table's centre; IsUndo reverses an earlier one.</summary>
        public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
        {
            if (IsUndo)
            {
                scaleX = 1 / scaleX;
                scaleY = 1 / scaleY;
            }
            Rect r = bound;
            this.Width *= scaleX;
            this.Height *= scaleY;
            SetLeftTop(r.X + r.Width * (1 - scaleX) / 2, r.Y + r.Height * (1 - scaleY) / 2);
        }

        /// <summary>Drag of a selection handle: the dragged sides move by x and y, the others stay.</summary>
        public void ScaleTransform(double x, double y, HorizontalAlignment hor, VerticalAlignment ver)
        {
            Rect r = bound;
            double left = r.X, top = r.Y;
            if (hor == HorizontalAlignment.Right && this.Width + x > 0)
                this.Width += x;
            else if (hor == HorizontalAlignment.Left && this.Width - x > 0)
            {
                left += x;
                this.Width -= x;
            }
            if (ver == VerticalAlignment.Bottom && this.Height + y > 0)
                this.Height += y;
            else if (ver == VerticalAlignment.Top && this.Height - y > 0)
            {
                top += y;
                this.Height -= y;
            }
            SetLeftTop(left, top);
        }
    }
}
