/*
 * Renders pen dots live onto a WinForms PictureBox and mirrors every dot into a DrawingImage that
 * holds the full-size page. Drawdot is the entry point. It first draws into the DrawingImage,
 * which may switch pages. When the page number changes, it rebuilds the box background from that
 * image. It then draws the same dot onto the box background through DrawSubStroke, which moves
 * itself onto the UI thread when needed. Each surface keeps its own DrawBezierInfo, because stroke
 * state is stored in that surface's pixel coordinates.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Drawing;
using System.Threading;
using TQLComm;

namespace WpfNoteBook
{
    public class DrawingBox
    {
        /// <summary>
        /// Static, so Seep switching it to 2 changes the value for every DrawingBox and any other
        /// reader.
        /// </summary>
        public static int DrawType = 1;
        /// <summary>
        /// Graphics on the box background bitmap, replaced on every DrawSubStroke call that runs on
        /// the UI thread.
        /// </summary>
        public Graphics gboard = null;

        /// <summary>
        /// Keeps the target box and window, then starts thread1 running GetDrawDataThread; because
        /// thread1 is static, only the first DrawingBox created in the process starts it.
        /// </summary>
        public DrawingBox(PictureBox Box, MainWindow form)
        {
            this.Box = Box;
            this.form = form;

            if (thread1 == null)
            {
                thread1 = new Thread(new ThreadStart(GetDrawDataThread));
                thread1.Start();
            }
        }

        /// <summary>
        /// Multiplies every stroke width computed in DrawSubStroke, e.g. 2.0 doubles it; it affects
        /// only the box, not the gScale inside Dimage.
        /// </summary>
        public void SetgScale(float gScale)
        {
            this.gScale = gScale;                  //  set default 1.0
        }

        /// <summary>
        /// Resetting LastPage to -1 makes the next Drawdot with any page id other than -1 see a
        /// page change and copy a fresh background into the box.
        /// </summary>
        public void clear()
        {
            LastPage = -1;
            Dimage.clear();
        }

        /// <summary>
        /// Returns the DrawingImage's working bitmap itself, so anything drawn on it changes the
        /// page being edited.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            return Dimage.GetImage();
        }

        /// <summary>
        /// Switches the DrawingImage to PageID, then shows a copy stretched to the box's current
        /// size; strokes drawn on the box later touch only that copy.
        /// </summary>
        public void UpdaPageImage(int PageID)
        {
            Dimage.UpdaPageImage(PageID);
            Box.BackgroundImage = new Bitmap(Dimage.GetImage(), new System.Drawing.Size(Box.Width, Box.Height));
        }

        /// <summary>
        /// The image is drawn first so that a page switch inside Dimage.Drawdot has loaded the new
        /// page before the box copies it. On a new page id, the box background becomes a scaled
        /// copy of the image, which already holds this dot; otherwise the existing background is
        /// drawn on. The window is told the current page, then the dot goes onto the box with the
        /// box's own Bezier state.
        /// </summary>
        public void Drawdot(PenData data, ref DrawBezierInfo BoxBezierInfo, ref DrawBezierInfo ImageBezierInfo)
        {
            Dimage.Drawdot(data, ref ImageBezierInfo, Box.Width, Box.Height);
            if (LastPage != data.dot.pageId)
            {
                LastPage = data.dot.pageId;
                Box.BackgroundImage = new Bitmap(Dimage.GetImage(), new System.Drawing.Size(Box.Width, Box.Height));
            }
            else
            {
                LastPage = data.dot.pageId;
            }
            form.PagId = LastPage;
            // The position is x plus fx in hundredths; e.g. x 10 and fx 50 give 10.5 before
            // scaling to pixels.
            DrawSubStroke(Box, ref BoxBezierInfo, data.dot.x + data.dot.fx / 100f, data.dot.y + data.dot.fy / 100f,
                                    data.PenWidth, data.PenColor, data.dot.force, data.dot.type);
        }

        /// <summary>
        /// Stores sp and sets the shared static DrawType to 2.
        /// </summary>
        public void Seep(int sp)
        {
            this.sp = sp;
            DrawType = 2;
        }


        #region private function
        private delegate void DrawImage();

        /// <summary>
        /// Replaces the box background with page0.png stretched to the box size, calling itself
        /// through Invoke first when on another thread; the old background bitmap is disposed
        /// before the swap.
        /// </summary>
        private void UPdataImage()
        {
            if (Box.InvokeRequired)
            {
                Box.Invoke(new DrawImage(UPdataImage));
            }
            else
            {
                Box.BackgroundImage.Dispose();
                Box.BackgroundImage = new Bitmap(new Bitmap("./BlankImage/page0.png"), new System.Drawing.Size(Box.Width, Box.Height));
                Box.Refresh();
            }
        }

        private void GetDrawDataThread()
        {
        }

        /// <summary>
        /// Signature matches DrawSubStroke so Invoke can rerun it on the UI thread with the same
        /// arguments.
        /// </summary>
        private delegate void DrawSafeSet(PictureBox Box, ref DrawBezierInfo BoxBezierInfo, float Px, float Py,
                                              int Width, System.Drawing.Color PColor, int LForce, DotType State);

        /// <summary>
        /// Draws one pen dot onto the box background as part of a smooth, variable-width stroke.
        /// BoxBezierInfo.DrawIndex picks the stage: 0 stores the start point and plots a tiny
        /// ellipse; 1 stores a second point and draws a thin line; 2 or more fills a curved outline
        /// from the stored start to the midpoint of the last two points. A PEN_DOWN dot always
        /// restarts at stage 0.
        /// </summary>
        public void DrawSubStroke(PictureBox Box, ref DrawBezierInfo BoxBezierInfo, float Px, float Py,
                                   int Width, System.Drawing.Color PColor, int LForce, DotType State)
        {
            // Invoke runs this method synchronously on the box's thread, where InvokeRequired is
            // false and the drawing branch below runs.
            if (Box.InvokeRequired)
            {
                // On the marshalled call, the array holds the same DrawBezierInfo object (a class),
                // so the UI thread's changes to its fields reach the caller; only the ref itself is
                // not copied back.
                Box.Invoke(new DrawSafeSet(DrawSubStroke), new object[] {
						Box,BoxBezierInfo,Px,Py,Width,
			            PColor,LForce,State
					});
            }
            else
            {
                // A new Graphics is made on each call because the box background bitmap can be
                // swapped between calls, e.g. on a page change, and an older Graphics would still
                // target the previous bitmap.
                if (gboard != null)
                    gboard.Dispose();
                gboard = Graphics.FromImage(Box.BackgroundImage);
                P.Color = PColor;
                int lwidth = Width;
                bool Brush = true;
                mBrush.Color = PColor;

                // Maps pen units to box pixels; with a box 600 wide, 600 / 119.444435 is about
                // 5.02, so Px 10.5 lands near pixel 52.7.
                float px = Box.Width / A4_WIDTH * Px;
                float py = Box.Height / A4_HEIGHT * Py;

                if (State == DotType.PEN_DOWN)
                    BoxBezierInfo.DrawIndex = 0;

                gboard.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gboard.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gboard.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                gboard.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (BoxBezierInfo.DrawIndex == 0)
                {
                    BoxBezierInfo.g_x0 = px;
                    BoxBezierInfo.g_y0 = py;
                    // Width at this point is gScale times pen width times force over 1023; e.g.
                    // gScale 1, width 4 and force 511 give about 2.0, and Math.Max keeps it from
                    // going negative.
                    BoxBezierInfo.g_p0 = Math.Max(0, gScale * lwidth * (float)1.0 * LForce / (float)1023.0);
                    gboard.DrawEllipse(this.P,
                            BoxBezierInfo.g_x0, BoxBezierInfo.g_y0,
                            (float)1.0, (float)1.0
                            );
                    // Moves the stroke on to its next stage.
                    BoxBezierInfo.DrawIndex++;
                    Box.Invalidate();
                }
                else if (BoxBezierInfo.DrawIndex == 1)
                {
                    BoxBezierInfo.g_x1 = px;
                    BoxBezierInfo.g_y1 = py;
                    BoxBezierInfo.g_p1 = Math.Max(0, gScale * lwidth * (float)1.0 * LForce / (float)1023.0);
                    gboard.DrawLine(
                            this.P, BoxBezierInfo.g_x0, BoxBezierInfo.g_y0,
                            BoxBezierInfo.g_x1, BoxBezierInfo.g_y1
                            );
                    // The direction from the first to the second point is scaled so its length is
                    // p0 / 2, because g_norm is twice the length (plus a tiny term under the
                    // root). E.g. points 6 apart with p0 4 give a vector 2 long.
                    BoxBezierInfo.g_vx01 = BoxBezierInfo.g_x1 - BoxBezierInfo.g_x0;
                    BoxBezierInfo.g_vy01 = BoxBezierInfo.g_y1 - BoxBezierInfo.g_y0;
                    BoxBezierInfo.g_norm = (float)(Math.Sqrt(BoxBezierInfo.g_vx01 * BoxBezierInfo.g_vx01 + BoxBezierInfo.g_vy01 * BoxBezierInfo.g_vy01 + (float)0.0001)) * 2;
                    if (BoxBezierInfo.g_norm == 0)
                    {
                        BoxBezierInfo.g_vx01 = 0;
                        BoxBezierInfo.g_vy01 = 0;
                    }
                    else
                    {
                        BoxBezierInfo.g_vx01 = BoxBezierInfo.g_vx01 / BoxBezierInfo.g_norm * BoxBezierInfo.g_p0;
                        BoxBezierInfo.g_vy01 = BoxBezierInfo.g_vy01 / BoxBezierInfo.g_norm * BoxBezierInfo.g_p0;
                    }
                    // Rotating that direction by a quarter turn gives the side offset n0, so the
                    // outline runs p0 / 2 to either side of the start point.
                    BoxBezierInfo.g_n_x0 = BoxBezierInfo.g_vy01;
                    BoxBezierInfo.g_n_y0 = -BoxBezierInfo.g_vx01;
                    BoxBezierInfo.DrawIndex++;
                    Box.Invalidate();
                }
                else
                {
                    BoxBezierInfo.g_x3 = px;
                    BoxBezierInfo.g_y3 = py;
                    BoxBezierInfo.g_p3 = Math.Max(0, gScale * lwidth * LForce / (float)1023.0);
                    // The new segment ends at p2, the midpoint between the previous point and the
                    // new one, with the previous point as its control point; e.g. p1 (10,10) and
                    // p3 (20,10) give p2 (15,10). The width at p2 is averaged the same way.
                    BoxBezierInfo.g_x2 = (BoxBezierInfo.g_x1 + BoxBezierInfo.g_x3) / 2;
                    BoxBezierInfo.g_y2 = (BoxBezierInfo.g_y1 + BoxBezierInfo.g_y3) / 2;
                    BoxBezierInfo.g_p2 = (BoxBezierInfo.g_p1 + BoxBezierInfo.g_p3) / 2;
                    // This is the vector from the midpoint back toward p1, scaled to half of p2's
                    // width. With the points above and a p2 width of 4, it becomes (-2,0), and the
                    // normal n2 below becomes (0,-2).
                    BoxBezierInfo.g_vx21 = BoxBezierInfo.g_x1 - BoxBezierInfo.g_x2;
                    BoxBezierInfo.g_vy21 = BoxBezierInfo.g_y1 - BoxBezierInfo.g_y2;
                    BoxBezierInfo.g_norm = (float)(Math.Sqrt(BoxBezierInfo.g_vx21 * BoxBezierInfo.g_vx21 + BoxBezierInfo.g_vy21 * BoxBezierInfo.g_vy21 + (float)0.0001)) * 2;
                    if (BoxBezierInfo.g_norm == 0)
                    {
                        BoxBezierInfo.g_vx21 = 0;
                        BoxBezierInfo.g_vy21 = 0;
                    }
                    else
                    {
                        BoxBezierInfo.g_vx21 = BoxBezierInfo.g_vx21 / BoxBezierInfo.g_norm * BoxBezierInfo.g_p2;
                        BoxBezierInfo.g_vy21 = BoxBezierInfo.g_vy21 / BoxBezierInfo.g_norm * BoxBezierInfo.g_p2;
                    }
                    BoxBezierInfo.g_n_x2 = -BoxBezierInfo.g_vy21;
                    BoxBezierInfo.g_n_y2 = BoxBezierInfo.g_vx21;

                    // The outline is a curve along one side from the start to the midpoint, then
                    // back along the other side, with control points offset from p1; the fill
                    // closes the shape.
                    GraphPath.Reset();
                    GraphPath.AddBezier(
                                    BoxBezierInfo.g_x0 + BoxBezierInfo.g_n_x0, BoxBezierInfo.g_y0 + BoxBezierInfo.g_n_y0,
                                    BoxBezierInfo.g_x1 + BoxBezierInfo.g_n_x0, BoxBezierInfo.g_y1 + BoxBezierInfo.g_n_y0,
                                    BoxBezierInfo.g_x1 + BoxBezierInfo.g_n_x2, BoxBezierInfo.g_y1 + BoxBezierInfo.g_n_y2,
                                    BoxBezierInfo.g_x2 + BoxBezierInfo.g_n_x2, BoxBezierInfo.g_y2 + BoxBezierInfo.g_n_y2
                                    );

                    // With a negative DrawIndex, a cap is also added around the midpoint, bulging
                    // forward past it.
                    if (BoxBezierInfo.DrawIndex < 0)
                    {
                        GraphPath.AddBezier(
                                        BoxBezierInfo.g_x2 + BoxBezierInfo.g_n_x2,
                                        BoxBezierInfo.g_y2 + BoxBezierInfo.g_n_y2,
                                        BoxBezierInfo.g_x2 + BoxBezierInfo.g_n_x2 - BoxBezierInfo.g_vx21,
                                        BoxBezierInfo.g_y2 + BoxBezierInfo.g_n_y2 - BoxBezierInfo.g_vy21,
                                        BoxBezierInfo.g_x2 - BoxBezierInfo.g_n_x2 - BoxBezierInfo.g_vx21,
                                        BoxBezierInfo.g_y2 - BoxBezierInfo.g_n_y2 - BoxBezierInfo.g_vy21,
                                        BoxBezierInfo.g_x2 - BoxBezierInfo.g_n_x2, BoxBezierInfo.g_y2 - BoxBezierInfo.g_n_y2
                                        );
                    }
                    GraphPath.AddBezier(
                                    BoxBezierInfo.g_x2 - BoxBezierInfo.g_n_x2,
                                    BoxBezierInfo.g_y2 - BoxBezierInfo.g_n_y2,
                                    BoxBezierInfo.g_x1 - BoxBezierInfo.g_n_x2,
                                    BoxBezierInfo.g_y1 - BoxBezierInfo.g_n_y2,
                                    BoxBezierInfo.g_x1 - BoxBezierInfo.g_n_x0,
                                    BoxBezierInfo.g_y1 - BoxBezierInfo.g_n_y0,
                                    BoxBezierInfo.g_x0 - BoxBezierInfo.g_n_x0,
                                    BoxBezierInfo.g_y0 - BoxBezierInfo.g_n_y0
                                    );
                    // On PEN_UP, a curve bulging backwards from the start point closes the outline
                    // with a rounded end there, and DrawIndex is set to 0; the increment below
                    // then leaves it at 1.
                    if (State == DotType.PEN_UP)
                    {
                        BoxBezierInfo.DrawIndex = 0;
                        GraphPath.AddBezier(
                                    BoxBezierInfo.g_x0 - BoxBezierInfo.g_n_x0,
                                    BoxBezierInfo.g_y0 - BoxBezierInfo.g_n_y0,
                                    BoxBezierInfo.g_x0 - BoxBezierInfo.g_n_x0 - BoxBezierInfo.g_vx01,
                                    BoxBezierInfo.g_y0 - BoxBezierInfo.g_n_y0 - BoxBezierInfo.g_vy01,
                                    BoxBezierInfo.g_x0 + BoxBezierInfo.g_n_x0 - BoxBezierInfo.g_vx01,
                                    BoxBezierInfo.g_y0 + BoxBezierInfo.g_n_y0 - BoxBezierInfo.g_vy01,
                                    BoxBezierInfo.g_x0 + BoxBezierInfo.g_n_x0, BoxBezierInfo.g_y0 + BoxBezierInfo.g_n_y0

                                    );
                    }
                    // Fills the outline, then strokes its border with the 1-pixel pen in the same
                    // colour, since Brush is always true here.
                    gboard.FillPath(mBrush, GraphPath);
                    if (Brush)
                    {
                        gboard.DrawPath(this.P, GraphPath);
                    }
                    // Slides the stored points forward: the midpoint becomes the next start and
                    // the new point the next control. The carried direction is flipped to point
                    // forward, so the next segment joins this one with matching side offsets.
                    BoxBezierInfo.g_x0 = BoxBezierInfo.g_x2;
                    BoxBezierInfo.g_y0 = BoxBezierInfo.g_y2;
                    BoxBezierInfo.g_p0 = BoxBezierInfo.g_p2;
                    BoxBezierInfo.g_x1 = BoxBezierInfo.g_x3;
                    BoxBezierInfo.g_y1 = BoxBezierInfo.g_y3;
                    BoxBezierInfo.g_p1 = BoxBezierInfo.g_p3;
                    BoxBezierInfo.g_vx01 = -BoxBezierInfo.g_vx21;
                    BoxBezierInfo.g_vy01 = -BoxBezierInfo.g_vy21;
                    BoxBezierInfo.g_n_x0 = BoxBezierInfo.g_n_x2;
                    BoxBezierInfo.g_n_y0 = BoxBezierInfo.g_n_y2;
                    BoxBezierInfo.DrawIndex++;
                    // Needed because drawing into the background bitmap does not by itself repaint
                    // the box.
                    Box.Invalidate();
                }
            }

        }
        #endregion                

        #region "privaite variable"
        /// <summary>
        /// Pen-space extent of the page: box pixels per pen unit are Box.Width / A4_WIDTH and
        /// Box.Height / A4_HEIGHT. DrawingImage keeps its own copies, which must stay equal to
        /// these for box and image strokes to line up.
        /// </summary>
        public static float A4_WIDTH = (float)119.444435;
        public static float A4_HEIGHT = (float)167.99998;
        /// <summary>
        /// Static, so the null check in the constructor starts the thread only once per process.
        /// </summary>
        public static Thread thread1 = null;
        /// <summary>
        /// Reused for each segment outline and reset before each one.
        /// </summary>
        System.Drawing.Drawing2D.GraphicsPath GraphPath = new System.Drawing.Drawing2D.GraphicsPath();
        /// <summary>
        /// 1-pixel pen for the start dot, the first line and the outline border; its colour is set
        /// on each call.
        /// </summary>
        public Pen P = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0f);
        SolidBrush mBrush = new SolidBrush(System.Drawing.Color.Black);
        public float gScale = 1.0f;

        /// <summary>
        /// Holds the full-size page bitmaps that the box shows scaled copies of.
        /// </summary>
        private DrawingImage Dimage = new DrawingImage();
        private System.Windows.Forms.PictureBox Box = null;
        private MainWindow form = null;
        /// <summary>
        /// Page id last shown in the box; -1 makes the next Drawdot rebuild the background.
        /// </summary>
        private int LastPage = -1;
        private int sp = 1;
        #endregion

    }
}
