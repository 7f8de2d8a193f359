/*
 * Builds the whole periodic table as one WPF Grid, exposed through EpTableGrid. The constructor
 * sets out the rows and columns, computes a reference cell size, then calls CreatTableElment and
 * DrawGridLine, in that order. CreatTableElment adds a legend grid filled from Abstract.xml, a
 * title, one ChimecialElement tile per entry in XMLFile1.xml and text labels from Tag.xml, placing
 * each by its XML Row and Column. DrawGridLine then draws outline shapes sized from the same
 * reference cell size. The XML files are read from the application base directory when the table
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace Chemistry.Class
{
    /// <summary>
    /// 周期表
    /// </summary>
    public class EPeriodicTable
    {
        /// <summary>
        /// This grid ends up with 12 rows and 19 columns. Row 0 and column 0 are 20-pixel label
        /// strips.
        /// </summary>
        private Grid _EpTableGrid = new Grid();
        /// <summary>
        /// This grid holds the legend entries and the two sample tiles. It is placed inside
        /// _EpTableGrid over rows 8–11 and columns 1–3.
        /// </summary>
        private Grid abstactGrid = new Grid();
        private double firstColumnWith = 20;
        private double firstRowHeight = 20;
        /// <summary>
        /// These hold the reference cell size used for tiles and outlines. They stay 0 until the
        /// constructor computes them.
        /// </summary>
        private double width = 0;
        private double height = 0;
        private ElementDescription elemetdescrip = new ElementDescription("1");
        /// <summary>
        /// 周期表的表格
        /// </summary>
        public Grid EpTableGrid
        {
            get { return _EpTableGrid; }
        }
        public EPeriodicTable()
        {
            // The table is a fixed 500 × 500. Star-sized rows and columns share whatever is left
            // after the fixed 20-pixel ones.
            _EpTableGrid.Height = 500;
            _EpTableGrid.Width = 500;
            _EpTableGrid.Background = Brushes.White;
            #region  //画入表格

            //行 第一行是标题栏，第一列是行标题
            RowDefinition labelRow = new RowDefinition();
            // Row layout: row 0 is a 20-pixel label strip, rows 1–7 form the main block, row 8 is
            // a 20-pixel gap, row 9 is a star row, row 10 is another gap and row 11 is the last
            // star row.
            labelRow.Height = new GridLength(firstRowHeight);
            _EpTableGrid.RowDefinitions.Add(labelRow);
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            RowDefinition firstGapRow = new RowDefinition();
            firstGapRow.Height = new GridLength(firstRowHeight);
            _EpTableGrid.RowDefinitions.Add(firstGapRow);
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());
            RowDefinition secondGapRow = new RowDefinition();
            secondGapRow.Height = new GridLength(firstRowHeight);
            _EpTableGrid.RowDefinitions.Add(secondGapRow);
            _EpTableGrid.RowDefinitions.Add(new RowDefinition());

            //列
            ColumnDefinition labelColumn = new ColumnDefinition();
            // Column 0 is 20 pixels wide and columns 1–18 are star-sized, giving 19 columns in
            // all.
            labelColumn.Width = new GridLength(firstColumnWith);
            _EpTableGrid.ColumnDefinitions.Add(labelColumn);
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            _EpTableGrid.ColumnDefinitions.Add(new ColumnDefinition());


            #endregion
            // The cell size comes from a 1024 × 768 reference: width = 1004 / 18 ≈ 55.78 and
            // height = 708 / 9 ≈ 78.67. It must be computed before the next two calls, because
            // tiles, legend rows and outlines all read these fields.
            width = (1024 - firstColumnWith) / 18;
            height = (768 - 3 * firstRowHeight) / 9;
            CreatTableElment();
            DrawGridLine();
        }
        /// <summary>
        /// 画出线段
        /// </summary>
        public void DrawGridLine()
        {
            // This frame covers row 9 across columns 4–18 (15 columns), and line2 does the same
            // for row 11. Their pixel size comes from the reference cell size, not from the grid's
            // actual cells.
            Rectangle line1 = new Rectangle();
            line1.Width = width * 15;
            line1.Height = height;
            line1.StrokeThickness = 0.5;
            line1.Stroke = Brushes.Black;
            Grid.SetRow(line1, 9);
            Grid.SetColumn(line1, 4);
            Grid.SetColumnSpan(line1, 15);
            this._EpTableGrid.Children.Add(line1);

            Rectangle line2 = new Rectangle();
            line2.Width = width * 15;
            line2.Height = height;
            line2.StrokeThickness = 0.5;
            line2.Stroke = Brushes.Black;
            Grid.SetRow(line2, 11);
            Grid.SetColumn(line2, 4);
            Grid.SetColumnSpan(line2, 15);
            this._EpTableGrid.Children.Add(line2);
            Polygon PN = new Polygon();
            // The outline is in cell units from the top-left of row 1, column 1. Its notch leaves
            // empty the top row above columns 2–17 and rows 1–3 between x = 2 and x = 12. In grid
            // terms that is columns 3–12 of rows 1–3, where the title sits.
            Point[] ps = new Point[]{
               new Point(0,0),
               new Point(1*width,0),
               new Point(1*width,1*height),
               new Point(2*width,1*height),
               new Point(2*width,3*height),
               new Point(12*width,3*height),
               new Point(12*width,1*height),
               new Point(17*width,1*height),
               new Point(17*width,0),
               new Point(18*width,0),
               new Point(18*width,7*height),
               new Point(0,7*height)
            };
            PointCollection pc = new PointCollection();
            for (int i = 0; i < ps.Length; i++)
                pc.Add(ps[i]);
            PN.Points = pc;
            PN.Stroke = Brushes.Black;
            PN.StrokeThickness = 0.5;
            // The polygon spans rows 1–7 and columns 1–18. Its edges match cell borders only when
            // each cell comes out at the reference width × height.
            Grid.SetRow(PN, 1);
            Grid.SetColumn(PN, 1);
            Grid.SetRowSpan(PN, 7);
            Grid.SetColumnSpan(PN, 18);
            this._EpTableGrid.Children.Add(PN);
        }
        private void CreatAbstract()
        {
            // The legend grid has eight star rows plus a final row fixed at one tile height, which
            // holds the sample tiles.
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            abstactGrid.RowDefinitions.Add(new RowDefinition());
            RowDefinition sampleRow = new RowDefinition();
            sampleRow.Height = new GridLength(height);
            abstactGrid.RowDefinitions.Add(sampleRow);
            string sPath = AppDomain.CurrentDomain.BaseDirectory + "Abstract.xml";
            List<Abstract> list = Abstract.GetTags(sPath);
            foreach (Abstract tag in list)
            {
                AbstractConctrol legendEntry = new AbstractConctrol();
                legendEntry.textstring = tag.String;
                // ColorConverter.ConvertFromString throws on a colour string it cannot parse, and
                // int.Parse throws FormatException on a non-numeric Row or Column. Either one
                // stops the table from being built.
                legendEntry.Rtcolor = (Color)ColorConverter.ConvertFromString(tag.color);
                legendEntry.Rectwidth = 8;
                legendEntry.RectHeight = 8;
                Grid.SetRow(legendEntry.Wrappl, int.Parse(tag.Row));
                Grid.SetColumn(legendEntry.Wrappl, int.Parse(tag.Column));
                // addcontrl runs after all properties are set, because it copies them only at call
                // time.
                legendEntry.addcontrl();
                abstactGrid.Children.Add(legendEntry.Wrappl);
            }


            WrapPanel wrpl = new WrapPanel();

            // The first sample tile labels each position of a tile.
            ChimecialElement chimecial1 = new ChimecialElement();
            chimecial1.BackGround = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
            chimecial1.ElementMess = "Mess";
            // Through ChangeElment these labels land as follows: "Z" top-left, "Mess" top-right,
            // "Symbol" in the middle and "Name" on the last line. The Chinese-name line stays
            // empty because ElementChinesename is never set here.
            chimecial1.ElementNumber = "Z";
            chimecial1.ElementSign = "Symbol";
            chimecial1.ElementName = "Name";

            chimecial1.RectHeight = height;
            chimecial1.Rectwidth = width;
            chimecial1.ChangeElment();
            // The sample uses the smaller 15-point middle text and the 0.9 frame.
            chimecial1.Changfonsize();
            chimecial1.DrawFrame();
            wrpl.Children.Add(chimecial1.ElementCanvas);

            ChimecialElement chimecial2 = new ChimecialElement();
            chimecial2.BackGround = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
            chimecial2.RectHeight = height;
            chimecial2.Rectwidth = width;
            // The second sample shows only its middle text, using the wrapping regular font that
            // ChangFontfamily applies.
            chimecial2.ElementSign = "man-made";
            chimecial2.ChangeElment();
            chimecial2.ChangFontfamily();
            chimecial2.DrawFrame();
            // The left margin of one tile width plus 10 places the second sample beside the first.
            chimecial2.ElementCanvas.Margin = new Thickness(width + 10, 0, 0, 0);
            wrpl.Children.Add(chimecial2.ElementCanvas);
            // The samples go in row 8 of the legend grid, the row fixed at tile height.
            Grid.SetRow(wrpl, 8);
            Grid.SetColumn(wrpl, 0);
            wrpl.Margin = new Thickness(5, 0, 0, 0);
            abstactGrid.Children.Add(wrpl);
        }
        /// <summary>
        /// 将元素画入表格中
        /// </summary>
        private void CreatTableElment()
        {
            #region xml解析
            // The legend is built and placed first, covering grid rows 8–11 and columns 1–3. That
            // is left of the strips DrawGridLine frames in columns 4–18.
            CreatAbstract();
            Grid.SetColumn(abstactGrid, 1);
            Grid.SetRow(abstactGrid, 8);
            Grid.SetRowSpan(abstactGrid, 4);
            Grid.SetColumnSpan(abstactGrid, 3);
            abstactGrid.Margin = new Thickness(10, 10, 0, 0);
            _EpTableGrid.Children.Add(abstactGrid);
            // The title sits in row 1 across columns 4–12, inside the empty notch of the outline
            // polygon.
            TextBlock title = new TextBlock();
            title.Text = "(Mendeleev's) Periodic Table of Chemical Elements Via Tikz";
            title.TextAlignment = TextAlignment.Center;
            title.VerticalAlignment = VerticalAlignment.Center;
            title.FontSize = 22;
            title.FontWeight = FontWeights.Black;
            Grid.SetColumn(title, 4);
            Grid.SetRow(title, 1);
            Grid.SetColumnSpan(title, 9);
            _EpTableGrid.Children.Add(title);
            string sPath = AppDomain.CurrentDomain.BaseDirectory + "XMLFile1.xml";
            List<Element> nodelist = Element.GetNodes(sPath);
            #region tag Xml
            sPath = AppDomain.CurrentDomain.BaseDirectory  + "Tag.xml";
            List<Tag> tags = Tag.GetTags(sPath);
            #endregion //tag XML
            #endregion
            #region 对解析的XML控件实例化
            foreach (Element nElement in nodelist)
            {
                ChimecialElement chimecial = new ChimecialElement();
                // Each tile takes its colour, texts and size before ChangeElment runs, since that
                // method reads them. Colour strings and Row and Column values must parse, or an
                // exception stops the loop.
                chimecial.BackGround = (Color)ColorConverter.ConvertFromString(nElement.BackgroundColor);
                chimecial.ElementNumber = nElement.Content.Number;
                chimecial.ElementMess = nElement.Content.Mess;
                chimecial.ElementSign = nElement.Content.Sign;
                chimecial.ElementName = nElement.Content.Name;
                chimecial.RectHeight = height;
                chimecial.Rectwidth = width;
                Grid.SetRow(chimecial.ElementCanvas, int.Parse(nElement.Row));
                Grid.SetColumn(chimecial.ElementCanvas, int.Parse(nElement.Column));
                // The source Element is kept on the canvas Tag, so code handling the canvas can
                // get back the element's data.
                chimecial.ElementCanvas.Tag = nElement;
                chimecial.ChangeElment();
                // Only entries whose Type is exactly "2" get the wrapping regular font in the
                // middle block.
                if (nElement.Type.Equals("2"))
                {
                    chimecial.ChangFontfamily();
                }
                _EpTableGrid.Children.Add(chimecial.ElementCanvas);
            }
            #endregion
            #region Tag空间的实例化
            foreach (Tag nTag in tags)
            {
                TextBlock tb = new TextBlock();
                tb.Text = nTag.Value;
                tb.TextAlignment = TextAlignment.Center;
                // String.Equals here is an exact, case-sensitive match. "bottom" aligns the label
                // to the cell bottom, "middle" centres it, and any other value, including a
                // differently cased one, gets 9-point wrapping text at the bottom.
                if (nTag.Potision.Equals("bottom"))
                {
                    tb.VerticalAlignment = VerticalAlignment.Bottom;
                }
                else if ((nTag.Potision.Equals("middle")))
                {
                    tb.VerticalAlignment = VerticalAlignment.Center;
                }
                else
                {
                    tb.FontSize = 9;
                    tb.VerticalAlignment = VerticalAlignment.Bottom;
                    tb.TextWrapping = TextWrapping.Wrap;
                }

                tb.HorizontalAlignment = HorizontalAlignment.Center;
                // Row and Column are parsed with int.Parse, so a non-numeric value throws
                // FormatException.
                Grid.SetRow(tb, int.Parse(nTag.Row));
                Grid.SetColumn(tb, int.Parse(nTag.Column));
                _EpTableGrid.Children.Add(tb);
            }
            #endregion
        }
    }
}
