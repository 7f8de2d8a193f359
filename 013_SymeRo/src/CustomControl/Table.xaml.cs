/*
 * Builds an 8-row by 10-column grid of bordered cells on a canvas, and reports to TableAction with
 * code 1 when a cell is clicked. A pointer-position handler highlights the rectangle of cells from
 * the top-left corner to the pointer. It also sets rowNum and columnNum to that rectangle's size
 * and reports code 2.
 */
using DrawView_CommonLib;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Table.xaml 的交互逻辑
    /// </summary>
    public partial class Table : UserControl
    {
        public Action<object, int> TableAction;
        public int rowNum { get; set; }
        public int columnNum { get; set; }
        public Table()
        {
            InitializeComponent();
            InitTable();
        }

        private void InitTable()
        {
            int row = 8;
            int col = 10;
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    Border border = new Border();
                    border.Style = (Style)this.FindResource("borderStyle");
                    // Both indices are single digits (row 0-7, column 0-9), so the row sits at
                    // character 6 and the column at character 7; the hover handler parses the name
                    // at exactly those positions.
                    border.Name = "border" + i + j;
                    Rectangle rect = new Rectangle();
                    rect.Fill = new SolidColorBrush(Colors.Transparent);
                    rect.MouseDown += Rect_MouseDown;
                    border.Child = rect;

                    canvas.Children.Add(border);
                    // Cells sit 22 units apart horizontally and 14 vertically; cell (2,3) is
                    // placed at left 66, top 28.
                    Canvas.SetLeft(border, j * 22);
                    Canvas.SetTop(border, i * 14);
                }
            }
        }
        private void Rect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TableAction?.Invoke(this, 1);
        }
        private void canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Point p = e.GetPosition(canvas);
            foreach (Border item in canvas.Children)
            {
                int col = int.Parse(item.Name.Substring(7, 1));
                int row = int.Parse(item.Name.Substring(6, 1));
                double left = Canvas.GetLeft(item);
                double top = Canvas.GetTop(item);
                // A cell is highlighted when its top-left corner is at or before the pointer on
                // both axes. With the pointer at (50,20), rows 0-1 and columns 0-2 qualify.
                // Children are visited row by row, so the last highlighted cell is (1,2), leaving
                // rowNum 2 and columnNum 3. TableAction fires once per highlighted cell, six times
                // here.
                if (left <= p.X && top <= p.Y)
                {
                    item.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C7C7F0"));
                    rowNum = row + 1;
                    columnNum = col + 1;
                    TableAction?.Invoke(this, 2);
                }
                else
                {
                    item.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DEE0E7"));
                }
            }
        }
    }
}
