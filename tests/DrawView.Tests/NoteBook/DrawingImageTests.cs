using System;
using System.Drawing;
using TQLComm;
using WpfNoteBook;
using Xunit;

namespace DrawView.Tests.NoteBook
{
    /// <summary>
    /// The pressure-width strokes that WpfNoteBook draws from pen dots onto its page images
    /// (DrawingImage, the page side of DrawingBox.Drawdot).
    /// </summary>
    public class DrawingImageTests
    {
        private static void Dot(DrawingImage image, DrawBezierInfo info, int page, int x, int y, DotType type)
        {
            var dot = new Dot { pageId = page, x = x, y = y, force = 800, type = type };
            // A 598x840 box on the 1195x1680 page: pen width 5 in box pixels is 10 on the page.
            image.Drawdot(new PenData(5, Color.Black, dot), ref info, 598, 840);
        }

        private static void Stroke(DrawingImage image, int page)
        {
            var info = new DrawBezierInfo();
            Dot(image, info, page, 20, 20, DotType.PEN_DOWN);
            for (int i = 40; i < 100; i += 20)
                Dot(image, info, page, i, i, DotType.PEN_MOVE);
            Dot(image, info, page, 100, 100, DotType.PEN_UP);
        }

        // Pen units to page pixels, as DrawSubStroke scales them.
        private static Color At(DrawingImage image, float x, float y)
        {
            var bmp = (Bitmap)image.GetImage();
            return bmp.GetPixel((int)(bmp.Width / 119.444435f * x), (int)(bmp.Height / 167.99998f * y));
        }

        private static DrawingImage NewImage()
        {
            // The pages are read from ./BlankImage, beside the program.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var image = new DrawingImage();
            image.clear();
            return image;
        }

        [Fact]
        public void DotsDownMoveUp_DrawAStrokeAlongThePen()
        {
            var image = NewImage();
            Stroke(image, 5);

            Assert.True(At(image, 50, 50).GetBrightness() < 0.5f);
            Assert.True(At(image, 30, 30).GetBrightness() < 0.5f);
            Assert.Equal(1f, At(image, 50, 20).GetBrightness());
            Assert.Equal(1f, At(image, 20, 140).GetBrightness());
        }

        [Fact]
        public void EachPageKeepsItsOwnStrokes_AndPagesPast63ShareThe63rd()
        {
            var image = NewImage();
            Stroke(image, 5);
            Stroke(image, 100);
            Assert.True(DrawingImage.PageImages.ContainsKey(63));
            Assert.False(DrawingImage.PageImages.ContainsKey(100));

            var info = new DrawBezierInfo();
            Dot(image, info, 6, 10, 150, DotType.PEN_DOWN);
            Assert.Equal(1f, At(image, 50, 50).GetBrightness());

            Dot(image, info, 5, 10, 150, DotType.PEN_DOWN);
            Assert.True(At(image, 50, 50).GetBrightness() < 0.5f);
        }
    }
}
