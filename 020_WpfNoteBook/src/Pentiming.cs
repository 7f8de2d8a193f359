/*
 * Renders pen dots for one renderer. Each dot is wrapped with the current width and colour into a
 * PenData and appended to the timed renderer's list on the main window. Unless DrawType is 2, the
 * DrawingBox then draws it at once. Two DrawBezierInfo records carry curve state between dots, one
 * for the box and one for the image, and clear resets them together with the list and the box.
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using TQLComm;


using System.Drawing;

namespace WpfNoteBook
{
    /// <summary>
    /// The struct captures the width and colour at the moment a dot arrives, so later SetPenColor
    /// or SetPenWidth calls do not alter stored entries.
    /// </summary>
    public struct PenData
    {
        public int PenWidth;
        public Color PenColor;
        public Dot dot;
        public PenData(int PenWidth, Color PenColor,Dot dot)
        {
            this.PenWidth = PenWidth;
            this.PenColor = PenColor;
            this.dot = new Dot(dot);
        }
        public PenData(PenData Data)
        {
            this.PenWidth = Data.PenWidth;
            this.PenColor = Data.PenColor;
            this.dot = new Dot(Data.dot);
        }
    }
    public class DrawBezierInfo
    {
        /// <summary>
        /// Every field is zeroed, including DrawIndex, so nothing from earlier dots carries over.
        /// </summary>
        public void clear()
        {
            g_x0 = 0;
            g_x1 = 0;
            g_x2 = 0;
            g_x3 = 0;
            g_y0 = 0;
            g_y1 = 0;
            g_y2 = 0;
            g_y3 = 0;
            g_p0 = 0;
            g_p1 = 0;
            g_p2 = 0;
            g_p3 = 0;
            g_vx01 = 0;
            g_vy01 = 0;
            g_n_x0 = 0;
            g_n_y0 = 0;
            g_vx21 = 0;
            g_vy21 = 0;
            g_norm = 0;
            g_n_x2 = 0;
            g_n_y2 = 0;
            DrawIndex = 0;
        }
        public float g_x0 = 0;
        public float g_x1 = 0;
        public float g_x2 = 0;
        public float g_x3 = 0;
        public float g_y0 = 0;
        public float g_y1 = 0;
        public float g_y2 = 0;
        public float g_y3 = 0;
        public float g_p0 = 0;
        public float g_p1 = 0;
        public float g_p2 = 0;
        public float g_p3 = 0;
        public float g_vx01 = 0;
        public float g_vy01 = 0;
        public float g_n_x0 = 0;
        public float g_n_y0 = 0;
        public float g_vx21 = 0;
        public float g_vy21 = 0;
        public float g_norm = 0;
        public float g_n_x2 = 0;
        public float g_n_y2 = 0;
        public int DrawIndex = 0;
    }
    public class Pentiming
    {
        /// <summary>
        /// Width is the base that SetPenWidth multiplies. For example, Raio 3 gives 15, and
        /// repeated calls do not compound.
        /// </summary>
        int Width = 5;
        int PenWidth = 5;
        Color PenColor = Color.Black;
        public ArrayList DotData = new ArrayList();
        public DrawingBox Drawing = null;
        public long DrawIndex = 0;
        public DrawBezierInfo BoxBezierInfo = new DrawBezierInfo();
        public DrawBezierInfo ImageBezierInfo = new DrawBezierInfo();
        MainWindow form = null;
        public Pentiming(PictureBox Box,MainWindow form)
        {
            this.form = form;
            Drawing = new DrawingBox(Box, form);
        }
        public void SetPenWidth(int Raio)
        {
            PenWidth = Width * Raio;
        }
        public void SetPenColor(Color PenColor)
        {
            this.PenColor = PenColor;
        }
        //显示连接解析后的笔迹
        public void DrawImaging(Dot dot)
        {
             PenData pendate = new PenData(PenWidth,PenColor,dot);
             // The entry goes into form.timed's list whichever renderer is drawing, so timed
             // accumulates dots from both the live and the offline paths.
             form.timed.DotData.Add(pendate);
             if (DrawingBox.DrawType == 2) //离线数据,所有离线数据解析一起出来
                 return;
             // Both Bezier records are passed by ref, so the drawing box can update the state kept
             // here between dots.
             Drawing.Drawdot(pendate,ref  BoxBezierInfo, ref ImageBezierInfo);
        }
        public void SetgScale(float gScale)
        {
            Drawing.SetgScale(gScale);
        }
        public Image GetImage()
        {
            return Drawing.GetImage();
        }
        public void Seep(int sp)
        {
            Drawing.Seep(sp);
        }
        public void clear()
        {
            // This renderer's counter, both Bezier records, its list and its drawing box are reset
            // together.
            DrawIndex = 0;
            BoxBezierInfo.clear();
            ImageBezierInfo.clear();
            DotData.Clear();
            Drawing.clear();
        }
    }
}
