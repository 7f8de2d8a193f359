// Stand-in for MoonPdfLib's PDF viewer panel (MoonPdfLib.MoonPdfPanel, with the annotation
// members this program's build of it adds), which no registry here serves. The page renderer is
// not rebuilt: the file is read with iTextSharp for its page count and page sizes, and each page
// is shown as a blank sheet of its size. Paging, zoom, rotation, single/continuous view and the
// ink drawn over each page (pen colour, eraser, clearing) work on those sheets.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using iTextSharp.text.pdf;

namespace MoonPdfLib
{
    /// <summary>What a press on the page does: CurTool_X points (no drawing), CurTool_PM draws ink.</summary>
    public enum OperateStyle { CurTool_X, CurTool_PM }

    public enum ViewType { SinglePage, Continuous }

    public class MoonPdfPanel : UserControl
    {
        private const double ZoomStep = 1.25;

        private readonly ScrollViewer scroll = new ScrollViewer
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };
        private readonly StackPanel sheets = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center };
        private readonly List<InkCanvas> pages = new List<InkCanvas>();
        private readonly ScaleTransform scale = new ScaleTransform(1, 1);
        private readonly RotateTransform rotate = new RotateTransform(0);
        private ViewType viewType = ViewType.Continuous;
        private InkCanvasEditingMode editingMode = InkCanvasEditingMode.None;
        private Color penColor = Colors.Red;
        private int currentPage = 1;

        public MoonPdfPanel()
        {
            TransformGroup transform = new TransformGroup();
            transform.Children.Add(scale);
            transform.Children.Add(rotate);
            sheets.LayoutTransform = transform;
            scroll.Content = sheets;
            Content = scroll;
            MaxZoomFactor = 6;
            MinZoomFactor = 0.1;
        }

        public double MaxZoomFactor { get; set; }

        public double MinZoomFactor { get; set; }

        public double CurrentZoom
        {
            get { return scale.ScaleX; }
        }

        public int TotalPages
        {
            get { return pages.Count; }
        }

        public ViewType ViewType
        {
            get { return viewType; }
            set { viewType = value; ShowPages(); }
        }

        /// <summary>Opens a PDF file; <paramref name="password"/> is its owner password, or null.</summary>
        public void OpenFile(string pdfFilename, string password)
        {
            PdfReader reader = password == null
                ? new PdfReader(pdfFilename)
                : new PdfReader(pdfFilename, System.Text.Encoding.UTF8.GetBytes(password));
            try
            {
                pages.Clear();
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    iTextSharp.text.Rectangle size = reader.GetPageSizeWithRotation(i);
                    // PDF sizes are in points (1/72 inch), WPF sizes in 1/96 inch.
                    InkCanvas page = new InkCanvas
                    {
                        Width = size.Width * 96 / 72,
                        Height = size.Height * 96 / 72,
                        Background = Brushes.White,
                        Margin = new Thickness(0, 0, 0, 8),
                        EditingMode = editingMode
                    };
                    page.DefaultDrawingAttributes.Color = penColor;
                    pages.Add(page);
                }
            }
            finally
            {
                reader.Close();
            }
            currentPage = 1;
            rotate.Angle = 0;
            ShowPages();
        }

        public int GetCurrentPageNumber()
        {
            return currentPage;
        }

        /// <summary>Goes to page <paramref name="pageNumber"/>, counted from 1.</summary>
        public void GotoPage(int pageNumber)
        {
            if (pages.Count == 0)
                return;
            currentPage = Math.Max(1, Math.Min(pages.Count, pageNumber));
            ShowPages();
        }

        public void GotoNextPage()
        {
            GotoPage(currentPage + 1);
        }

        public void GotoPreviousPage()
        {
            GotoPage(currentPage - 1);
        }

        public void ZoomIn()
        {
            Zoom(CurrentZoom * ZoomStep);
        }

        public void ZoomOut()
        {
            Zoom(CurrentZoom / ZoomStep);
        }

        public void Zoom(double zoomFactor)
        {
            double zoom = Math.Max(MinZoomFactor, Math.Min(MaxZoomFactor, zoomFactor));
            scale.ScaleX = zoom;
            scale.ScaleY = zoom;
        }

        public void RotateRight()
        {
            rotate.Angle = (rotate.Angle + 90) % 360;
        }

        public void SetOperateMode(OperateStyle style)
        {
            SetEditingMode(style == OperateStyle.CurTool_PM ? InkCanvasEditingMode.Ink : InkCanvasEditingMode.None);
        }

        /// <summary>A press on the page now rubs out the ink it touches.</summary>
        public void SetErase()
        {
            SetEditingMode(InkCanvasEditingMode.EraseByPoint);
        }

        public void SetInkPenColor(Color color)
        {
            penColor = color;
            foreach (InkCanvas page in pages)
                page.DefaultDrawingAttributes.Color = color;
        }

        /// <summary>Removes the ink drawn on every page.</summary>
        public void ClearDrawingDatas()
        {
            foreach (InkCanvas page in pages)
                page.Strokes.Clear();
        }

        private void SetEditingMode(InkCanvasEditingMode mode)
        {
            editingMode = mode;
            foreach (InkCanvas page in pages)
                page.EditingMode = mode;
        }

        private void ShowPages()
        {
            sheets.Children.Clear();
            if (pages.Count == 0)
                return;
            if (viewType == ViewType.SinglePage)
            {
                sheets.Children.Add(pages[currentPage - 1]);
                return;
            }
            foreach (InkCanvas page in pages)
                sheets.Children.Add(page);
            pages[currentPage - 1].BringIntoView();
        }
    }
}
