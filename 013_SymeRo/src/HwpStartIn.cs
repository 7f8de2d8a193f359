/*
 * Test opens TestWin, a window that draws lines on canvas with the mouse. A left press records the
 * start point, builds a red, 2-unit-wide LineNode anchored there and adds it to the canvas. Each
 * move while the button is down passes the current point to that shape's DrawShape. Releasing only
 * clears the flag.
 */
using SymeRo.DrawViewShape;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo
{
    public class HwpStartIn
    {
        public static void Test()
        {
            TestWin win = new TestWin();
            win.Show();
        }
    }

    /// <summary>
    /// TestWin.xaml 的交互逻辑
    /// </summary>
    public partial class TestWin : Window
    {
        //鼠标点是否按下
        bool m_moseDown;

        //起始点
        Point startPoint;

        ShapeBase shape;

        public TestWin()
        {
            m_moseDown = false;
            InitializeComponent();
        }

        /// <summary>
        /// Every press starts a new shape, and earlier shapes stay on the canvas.
        /// </summary>
        private void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_moseDown = true;

            //记录起始点
            startPoint = e.GetPosition(canvas);

            ShapeParameter parameter = new ShapeParameter()
            {
                startPoint = startPoint,
                strokeWidth = 2,
                strokeColor = new SolidColorBrush(Colors.Red),
                fillColor = new SolidColorBrush(Colors.Red),
            };
            shape = new LineNode(parameter);
            canvas.Children.Add(shape);
        }

        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // The flag is set only in the press handler, which also assigns shape, so shape is
            // never null here.
            if (m_moseDown)
            {
                Point point = e.GetPosition(canvas);
                shape.DrawShape(point);
            }
        }

        private void canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_moseDown = false;
        }
    }

}
