/*
 * Keeps one full-resolution bitmap per page and draws pen strokes onto the current one. Drawdot
 * clamps the page id and switches pages through UpdaPageImage when the id differs from LastPage.
 * It then scales the pen width to image pixels and calls DrawSubStroke on BackImage. The page
 * cache, BackImage and LastPage are static, so all instances share the same pages and current
 * page. BackImage is the working copy; a page's entry in PageImages is refreshed from it only when
 * another page is chosen.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using TQLComm;

namespace WpfNoteBook
{
    public class DrawingImage
    {
        /// <summary>
        /// Maps a page id to a snapshot bitmap of that page, updated when the page is left and
        /// copied back out when it is reopened.
        /// </summary>
        public static Dictionary<int, Image> PageImages = new Dictionary<int, Image>();
        /// <summary>
        /// Working bitmap of the current page; strokes are drawn here, not into PageImages.
        /// </summary>
        private static Image BackImage = new Bitmap("./BlankImage/page0.png");
        public Graphics gboard = null;
        private System.Drawing.Drawing2D.GraphicsPath GraphPath = new System.Drawing.Drawing2D.GraphicsPath();
        public Pen P = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0f);
        SolidBrush mBrush = new SolidBrush(System.Drawing.Color.Black);
        public float gScale = 1.0f;
        /// <summary>
        /// Same pen-space extent that DrawingBox uses; keep the two equal so both surfaces map a
        /// dot to the same spot.
        /// </summary>
        private static float A4_WIDTH = (float)119.444435;
        private static float A4_HEIGHT = (float)167.99998;
        /// <summary>
        /// Page id now held in BackImage; -1 means none, so the next switch saves no snapshot.
        /// </summary>
        public static int LastPage = -1;

        /// <summary>
        /// Reloads the blank page0.png as the working bitmap, forgets the current page and empties
        /// the page cache.
        /// </summary>
        public void clearImage()
        {
            BackImage.Dispose();
            BackImage = new Bitmap("./BlankImage/page0.png");
            LastPage = -1;            
            PageImages.Clear();
        }

        /// <summary>
        /// Performs the same reset as clearImage.
        /// </summary>
        public void clear()
        {
            BackImage.Dispose();
            BackImage = new Bitmap("./BlankImage/page0.png");
            LastPage = -1;
            PageImages.Clear();
        }

        /// <summary>
        /// Same staged Bezier stroke as in DrawingBox, but drawn into the given bitmap and scaled
        /// to that bitmap's own size, with no UI-thread marshalling or repaint.
        /// </summary>
        public void DrawSubStroke(Image BackgroundImage, ref DrawBezierInfo ImageBezierInfo, float Px, float Py,
                                   int Width, System.Drawing.Color PColor, int LForce, DotType State)
        {
            if (gboard != null)
                gboard.Dispose();
            // Recreated on each call because BackImage is replaced whenever the page changes.
            gboard = Graphics.FromImage(BackgroundImage);
            P.Color = PColor;
            int lwidth = Width;
            bool Brush = true;
            mBrush.Color = PColor;

            // Image pixels per pen unit come from the bitmap size; a page 1800 pixels high maps Py
            // 84 to about 900.
            float px = BackgroundImage.Width / A4_WIDTH * Px;
            float py = BackgroundImage.Height / A4_HEIGHT * Py;

            // A PEN_DOWN dot starts a new stroke at stage 0, whatever state an earlier stroke left
            // behind.
            if (State == DotType.PEN_DOWN)
                ImageBezierInfo.DrawIndex = 0;

            gboard.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gboard.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            gboard.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            gboard.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (ImageBezierInfo.DrawIndex == 0)
            {
                ImageBezierInfo.g_x0 = px;
                ImageBezierInfo.g_y0 = py;
                // Width from pen width and force; e.g. gScale 1 and width 9 give 9 at force 1023
                // and 0 at force 0.
                ImageBezierInfo.g_p0 = Math.Max(0, gScale * lwidth * (float)1.0 * LForce / (float)1023.0);
                gboard.DrawEllipse(this.P,
                        ImageBezierInfo.g_x0, ImageBezierInfo.g_y0,
                        (float)1.0, (float)1.0
                        );
                // Moves the stroke on to its next stage.
                ImageBezierInfo.DrawIndex++;
            }
            else if (ImageBezierInfo.DrawIndex == 1)
            {
                ImageBezierInfo.g_x1 = px;
                ImageBezierInfo.g_y1 = py;
                ImageBezierInfo.g_p1 = Math.Max(0, gScale * lwidth * (float)1.0 * LForce / (float)1023.0);
                gboard.DrawLine(
                        this.P, ImageBezierInfo.g_x0, ImageBezierInfo.g_y0,
                        ImageBezierInfo.g_x1, ImageBezierInfo.g_y1
                        );
                // The direction is scaled to half of p0, since g_norm is twice the length, then
                // turned a quarter turn into the side offset n0.
                ImageBezierInfo.g_vx01 = ImageBezierInfo.g_x1 - ImageBezierInfo.g_x0;
                ImageBezierInfo.g_vy01 = ImageBezierInfo.g_y1 - ImageBezierInfo.g_y0;
                ImageBezierInfo.g_norm = (float)(Math.Sqrt(ImageBezierInfo.g_vx01 * ImageBezierInfo.g_vx01 + ImageBezierInfo.g_vy01 * ImageBezierInfo.g_vy01 + (float)0.0001)) * 2;
                if (ImageBezierInfo.g_norm == 0)
                {
                    ImageBezierInfo.g_vx01 = 0;
                    ImageBezierInfo.g_vy01 = 0;
                }
                else
                {
                    ImageBezierInfo.g_vx01 = ImageBezierInfo.g_vx01 / ImageBezierInfo.g_norm * ImageBezierInfo.g_p0;
                    ImageBezierInfo.g_vy01 = ImageBezierInfo.g_vy01 / ImageBezierInfo.g_norm * ImageBezierInfo.g_p0;
                }
                ImageBezierInfo.g_n_x0 = ImageBezierInfo.g_vy01;
                ImageBezierInfo.g_n_y0 = -ImageBezierInfo.g_vx01;
                ImageBezierInfo.DrawIndex++;
            }
            else
            {
                // From stage 2 on, the segment ends at the midpoint of the previous and new
                // points, and its width there is the average of theirs; e.g. widths 6 and 2 give
                // 4.
                ImageBezierInfo.g_x3 = px;
                ImageBezierInfo.g_y3 = py;
                ImageBezierInfo.g_p3 = Math.Max(0, gScale * lwidth * LForce / (float)1023.0);
                ImageBezierInfo.g_x2 = (ImageBezierInfo.g_x1 + ImageBezierInfo.g_x3) / 2;
                ImageBezierInfo.g_y2 = (ImageBezierInfo.g_y1 + ImageBezierInfo.g_y3) / 2;
                ImageBezierInfo.g_p2 = (ImageBezierInfo.g_p1 + ImageBezierInfo.g_p3) / 2;
                ImageBezierInfo.g_vx21 = ImageBezierInfo.g_x1 - ImageBezierInfo.g_x2;
                ImageBezierInfo.g_vy21 = ImageBezierInfo.g_y1 - ImageBezierInfo.g_y2;
                ImageBezierInfo.g_norm = (float)(Math.Sqrt(ImageBezierInfo.g_vx21 * ImageBezierInfo.g_vx21 + ImageBezierInfo.g_vy21 * ImageBezierInfo.g_vy21 + (float)0.0001)) * 2;
                if (ImageBezierInfo.g_norm == 0)
                {
                    ImageBezierInfo.g_vx21 = 0;
                    ImageBezierInfo.g_vy21 = 0;
                }
                else
                {
                    ImageBezierInfo.g_vx21 = ImageBezierInfo.g_vx21 / ImageBezierInfo.g_norm * ImageBezierInfo.g_p2;
                    ImageBezierInfo.g_vy21 = ImageBezierInfo.g_vy21 / ImageBezierInfo.g_norm * ImageBezierInfo.g_p2;
                }
                ImageBezierInfo.g_n_x2 = -ImageBezierInfo.g_vy21;
                ImageBezierInfo.g_n_y2 = ImageBezierInfo.g_vx21;

                // Two side curves, from the start to the midpoint and back, form the outline, with
                // an optional cap at the midpoint.
                GraphPath.Reset();
                GraphPath.AddBezier(
                                ImageBezierInfo.g_x0 + ImageBezierInfo.g_n_x0, ImageBezierInfo.g_y0 + ImageBezierInfo.g_n_y0,
                                ImageBezierInfo.g_x1 + ImageBezierInfo.g_n_x0, ImageBezierInfo.g_y1 + ImageBezierInfo.g_n_y0,
                                ImageBezierInfo.g_x1 + ImageBezierInfo.g_n_x2, ImageBezierInfo.g_y1 + ImageBezierInfo.g_n_y2,
                                ImageBezierInfo.g_x2 + ImageBezierInfo.g_n_x2, ImageBezierInfo.g_y2 + ImageBezierInfo.g_n_y2
                                );

                if (ImageBezierInfo.DrawIndex < 0)
                {
                    GraphPath.AddBezier(
                                    ImageBezierInfo.g_x2 + ImageBezierInfo.g_n_x2,
                                    ImageBezierInfo.g_y2 + ImageBezierInfo.g_n_y2,
                                    ImageBezierInfo.g_x2 + ImageBezierInfo.g_n_x2 - ImageBezierInfo.g_vx21,
                                    ImageBezierInfo.g_y2 + ImageBezierInfo.g_n_y2 - ImageBezierInfo.g_vy21,
                                    ImageBezierInfo.g_x2 - ImageBezierInfo.g_n_x2 - ImageBezierInfo.g_vx21,
                                    ImageBezierInfo.g_y2 - ImageBezierInfo.g_n_y2 - ImageBezierInfo.g_vy21,
                                    ImageBezierInfo.g_x2 - ImageBezierInfo.g_n_x2, ImageBezierInfo.g_y2 - ImageBezierInfo.g_n_y2
                                    );
                }
                GraphPath.AddBezier(
                                ImageBezierInfo.g_x2 - ImageBezierInfo.g_n_x2,
                                ImageBezierInfo.g_y2 - ImageBezierInfo.g_n_y2,
                                ImageBezierInfo.g_x1 - ImageBezierInfo.g_n_x2,
                                ImageBezierInfo.g_y1 - ImageBezierInfo.g_n_y2,
                                ImageBezierInfo.g_x1 - ImageBezierInfo.g_n_x0,
                                ImageBezierInfo.g_y1 - ImageBezierInfo.g_n_y0,
                                ImageBezierInfo.g_x0 - ImageBezierInfo.g_n_x0,
                                ImageBezierInfo.g_y0 - ImageBezierInfo.g_n_y0
                                );
                // Pen up adds a rounded end behind the start point and resets DrawIndex, which the
                // increment below then makes 1.
                if (State == DotType.PEN_UP)
                {
                    ImageBezierInfo.DrawIndex = 0;
                    GraphPath.AddBezier(
                                ImageBezierInfo.g_x0 - ImageBezierInfo.g_n_x0,
                                ImageBezierInfo.g_y0 - ImageBezierInfo.g_n_y0,
                                ImageBezierInfo.g_x0 - ImageBezierInfo.g_n_x0 - ImageBezierInfo.g_vx01,
                                ImageBezierInfo.g_y0 - ImageBezierInfo.g_n_y0 - ImageBezierInfo.g_vy01,
                                ImageBezierInfo.g_x0 + ImageBezierInfo.g_n_x0 - ImageBezierInfo.g_vx01,
                                ImageBezierInfo.g_y0 + ImageBezierInfo.g_n_y0 - ImageBezierInfo.g_vy01,
                                ImageBezierInfo.g_x0 + ImageBezierInfo.g_n_x0, ImageBezierInfo.g_y0 + ImageBezierInfo.g_n_y0

                                );
                }
                // Fills the outline, then draws its border with the 1-pixel pen in the same
                // colour.
                gboard.FillPath(mBrush, GraphPath);
                if (Brush)
                {
                    gboard.DrawPath(this.P, GraphPath);
                }
                // Slides the stored points forward so the next call continues from the midpoint
                // just reached.
                ImageBezierInfo.g_x0 = ImageBezierInfo.g_x2;
                ImageBezierInfo.g_y0 = ImageBezierInfo.g_y2;
                ImageBezierInfo.g_p0 = ImageBezierInfo.g_p2;
                ImageBezierInfo.g_x1 = ImageBezierInfo.g_x3;
                ImageBezierInfo.g_y1 = ImageBezierInfo.g_y3;
                ImageBezierInfo.g_p1 = ImageBezierInfo.g_p3;
                ImageBezierInfo.g_vx01 = -ImageBezierInfo.g_vx21;
                ImageBezierInfo.g_vy01 = -ImageBezierInfo.g_vy21;
                ImageBezierInfo.g_n_x0 = ImageBezierInfo.g_n_x2;
                ImageBezierInfo.g_n_y0 = ImageBezierInfo.g_n_y2;
                ImageBezierInfo.DrawIndex++;
            }
        }

        /// <summary>
        /// Switches the working bitmap to PageID. A first visit to page 3 loads page3.png and
        /// caches a copy. Moving on to page 5 stores a copy of the drawn page 3 under key 3 and
        /// loads page5.png. Returning to 3 then stores page 5 and makes BackImage a copy of the
        /// page 3 snapshot.
        /// </summary>
        public void UpdaPageImage(int PageID)
        {
            if (!PageImages.ContainsKey(PageID))   //  if no file
            {
                if (LastPage != -1)               //  save lastpage pic
                {
                    PageImages[LastPage].Dispose();
                    // Stores a copy, so later drawing on BackImage does not alter the snapshot.
                    PageImages[LastPage] = new Bitmap(BackImage);
                }
                // A page not seen before starts from its own blank file in BlankImage, named page
                // followed by the id.
                BackImage = new Bitmap("./BlankImage/page" + PageID.ToString() + ".png");
                if(!PageImages.ContainsKey(PageID))
                    PageImages.Add(PageID, new Bitmap(BackImage));
            }
            else   //  if have pic file
            {
                PageImages[LastPage].Dispose();                 
                PageImages[LastPage] = new Bitmap(BackImage);
                PageImages.TryGetValue(PageID, out BackImage);
                // TryGetValue yields the cached bitmap itself; copying it keeps the cache entry
                // unchanged until this page is left again.
                BackImage = new Bitmap(BackImage);
            }
            LastPage = PageID;            
        }

        /// <summary>
        /// W and H are the displayed box's size, used to scale the pen width so the stroke in the
        /// full-size image matches its width on screen.
        /// </summary>
        public void Drawdot(PenData data, ref DrawBezierInfo ImageBezierInfo,int W,int H)
        {
            // Page ids above 63 are drawn onto page 63.
            if (data.dot.pageId > 63)
                data.dot.pageId = 63;
            if(LastPage != data.dot.pageId)
            {                
                UpdaPageImage(data.dot.pageId);
            }
            int WeightChange = (int)(data.PenWidth / (W / (float)ImageWidth()));
            // Pen width times image height over box height, truncated. Width 3 with a box 600 high
            // and an image 1800 high gives 9; width 1 with box 600 and image 1500 gives 2. Only
            // this height-based value is passed on.
            int HeightChange = (int)(data.PenWidth / (H / (float)ImageHeight()));
            DrawSubStroke(BackImage, ref ImageBezierInfo, data.dot.x + data.dot.fx / 100f, data.dot.y + data.dot.fy / 100f,
                                    HeightChange, data.PenColor, data.dot.force, data.dot.type);

        }

        /// <summary>
        /// Returns BackImage itself, so callers see later strokes, and disposing it would break
        /// further drawing.
        /// </summary>
        public Image GetImage()
        {
            return BackImage;
        }

        public int ImageWidth()
        {
            return BackImage.Width;
        }

        public int ImageHeight()
        {
            return BackImage.Height;
        }
    }
}
