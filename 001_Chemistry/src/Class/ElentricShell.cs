/*
 * Builds a WPF Canvas that holds a rectangle with a thin black border and a column of small,
 * centered text lines. The constructor places the empty rectangle on the canvas. Callers then set
 * the width, height and string array, and call AddString, which sizes and strokes the rectangle
 * and adds a StackPanel with one TextBlock per string. Each call to AddString adds a further
 * panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Chemistry.Class
{
    public class ElentricShell
    {

        //宽高
        private double _dwidth;
        private double _dheight;
        //字符数组
        private string[] _string;

        public string[] EleString
        {
            set { _string = value; }
        }

        private Canvas _canvas = new Canvas();
        //获取画布
        public Canvas EleShCanvas
        {
            get { return _canvas; }
        }
        //矩形
        private Rectangle rect = new Rectangle();

        public double Rectwidth
        {
            get { return _dwidth; }
            set { _dwidth = value; }
        }
        public double RectHeight
        {
            get { return _dheight; }
            set { _dheight = value; }
        }
        //构造函数
        public ElentricShell()
        {           
            _canvas.Children.Add(rect);
        }
        //为矩形添加文字
        public void AddString()
        {
            rect.Width = _dwidth;
            rect.Height = _dheight;
            rect.Stroke = Brushes.Black;
            rect.StrokeThickness = 0.5;
            //一行                                   
            double lineHeight = _dheight / 7;                   
            StackPanel sp = new StackPanel();
            int index = 0;
            // The strings must be set before this runs, because foreach over a null array throws.
            foreach (string str in _string)
            {
                TextBlock tb = new TextBlock();
                tb.Width = _dwidth;
                tb.Height = lineHeight;
                tb.Text = str;
                tb.FontSize = 9;
                if (index == 0)
                {
                    //计算Margin
                    tb.Margin = new Thickness(0, _dheight - lineHeight * _string.Length, 0, 0);  
                }
                tb.TextWrapping = TextWrapping.Wrap;
                tb.TextAlignment = TextAlignment.Center;
                sp.Children.Add(tb);
                index++;
            }
            _canvas.Children.Add(sp);
        }
        
    }
}
