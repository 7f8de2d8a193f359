/*
 * Builds one legend entry: a small filled rectangle followed by a wrapping text block, both placed
 * in a WrapPanel that callers read through Wrappl. Callers set Rectwidth, RectHeight, Rtcolor and
 * textstring first and then call addcontrl. The constructor gives the fixed styling: a black 0.9
 * outline and 14-point text in a fixed font family.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Chemistry.Class
{
  public  class AbstractConctrol
    {
        private double _dwidth;
        private double _dheight;
        private Rectangle _rect = new Rectangle();
        private WrapPanel wrappl  = new WrapPanel();
        private TextBlock textblock = new TextBlock();
        public AbstractConctrol()
        {
            _rect.Stroke = Brushes.Black;
            _rect.StrokeThickness = 0.9;
            textblock.FontSize = 14;
            textblock.FontFamily = new FontFamily("微软雅黑");
        }
        /// <summary>
        /// 可视化控件长度
        /// </summary>
        public double Rectwidth
        {
            get { return _dwidth; }
            set { _dwidth = value; }
        }
        /// <summary>
        /// 可视化控件高度
        /// </summary>
        public double RectHeight
        {
            get { return _dheight; }
            set { _dheight = value; }
        }
        /// <summary>
        /// 构建的控件
        /// </summary>
        public WrapPanel Wrappl
        {
            get { return wrappl; }
        }
        /// <summary>
        /// 控件内的字符串
        /// </summary>
        public string textstring
        { get; set; }
        /// <summary>
        /// 方形背景颜色
        /// </summary>
        public Color Rtcolor
        { get; set; }
        /// <summary>
        /// 添加控件的方法
        /// </summary>
        public void addcontrl()
        {
            // Property values are copied into the rectangle and text only here, so they must be
            // set before this call; changing them afterwards does not update the panel.
            _rect.Width = Rectwidth;
            _rect.Height = RectHeight;
            _rect.Fill = new SolidColorBrush(Rtcolor);
            textblock.Text = textstring;
            textblock.TextWrapping = TextWrapping.Wrap;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            // The swatch is added before the text, so the WrapPanel lays them out left to right.
            // The same two element instances are added on every call, so the method is called once
            // per instance.
            wrappl.Children.Add(_rect);
            wrappl.Children.Add(textblock);
        }
    }
}
