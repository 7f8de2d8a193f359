// Stand-in for Imazen.WebP's decoder (Imazen.WebP.SimpleDecoder), which no registry here serves
// and which wraps the native libwebp. It hands the decoding to SkiaSharp, which reads WebP, and
// gives the picture back as a System.Drawing bitmap, as the callers take it.
using System;
using System.Drawing;
using System.IO;
using SkiaSharp;

namespace Imazen.WebP
{
    public class SimpleDecoder
    {
        /// <summary>
        /// Decodes the first <paramref name="length"/> bytes of <paramref name="data"/>, a WebP
        /// file, into a bitmap. Throws when the bytes are no picture SkiaSharp can read.
        /// </summary>
        public Bitmap DecodeFromBytes(byte[] data, long length)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            using (SKBitmap decoded = SKBitmap.Decode(new MemoryStream(data, 0, (int)length, false)))
            {
                if (decoded == null)
                    throw new InvalidDataException("not a picture that can be decoded");
                using (SKImage image = SKImage.FromBitmap(decoded))
                using (SKData png = image.Encode(SKEncodedImageFormat.Png, 100))
                using (MemoryStream stream = new MemoryStream(png.ToArray()))
                using (Bitmap loaded = new Bitmap(stream))
                {
                    // A copy, so the bitmap does not depend on the stream left behind.
                    return new Bitmap(loaded);
                }
            }
        }
    }
}
