/*
 * Draws one periodic-table tile: a rounded rectangle plus text blocks, all held in a Canvas that
 * callers place through ElementCanvas. Callers set the size, colour and text properties first,
 * then call one layout method: ChangeElment for the main table or ChineseChiElement for the
 * Chinese-name layout. The optional methods ChangeAxLanxi, ChangFontfamily, Changfonsize,
 * ChangName, Changfontcolor and DrawFrame then adjust the built blocks. The string fields are read
 * only inside these layout methods. Mouse-enter and mouse-leave handlers on the canvas darken the
 * fill while hovered and restore it afterwards, both from BackGround.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Chemistry.Class
{
    /// <summary>
    /// 周期表中的元素类
    /// </summary>
    public class ChimecialElement
    {
        //宽，高
        private double _dwidth;
        private double _dheight;
        /// <summary>
        /// This colour is read by the layout methods and by both hover handlers. If it is never
        /// set, the constructor default of opaque green is used.
        /// </summary>
        private Color _clorBackground;
        //编号，原子量，化学符号，元素名称，中文名称，中文
        private string _stumber, _stmess, _stsign, _stname, _stchinesename,_stchinesename1,_stchinesename2;
        /// <summary>
        /// 元素背景颜色信息
        /// </summary>
        public Color BackGround
        {
            get { return _clorBackground; }
            set { _clorBackground = value; }
        }
        /// <summary>
        /// 元素长度
        /// </summary>
        public double Rectwidth
        {
            get { return _dwidth; }
            set { _dwidth = value; }
        }
        /// <summary>
        /// 元素高度
        /// </summary>
        public double RectHeight
        {
            get { return _dheight; }
            set { _dheight = value; }
        }
        /// <summary>
        /// 元素编号信息
        /// </summary>
        public string ElementNumber
        {
            get { return _stumber; }
            set { _stumber =value; }
        }
        /// <summary>
        /// 原子量信息
        /// </summary>
        public string ElementMess
        {
            // This setter is write-only, and the value only appears on screen when a layout method
            // copies it into a text block. The same holds for the other setter-only element
            // properties.
            set { _stmess = value; }
        }
        /// <summary>
        /// 化学符号
        /// </summary>
        public string ElementSign
        {
            set { _stsign = value; }
        }
        /// <summary>
        /// 元素名称
        /// </summary>
        public string ElementName
        {
            set { _stname = value; }
        }
        /// <summary>
        /// 中文化学缩写
        /// </summary>
        public string ElementChinesename
        {
            set { _stchinesename = value; }
        }
        /// <summary>
        /// 中文化学符号一
        /// </summary>
        public string ElementChinesename1
        {
            set { _stchinesename1 = value; }
        }
        /// <summary>
        /// 中文化学符号二
        /// </summary>
        public string ElementChinesename2
        {
            set { _stchinesename2 = value; }
        }
            /// <summary>
            /// 文本信息块
            /// </summary>
            private StackPanel _plnumber = new StackPanel();
            /// <summary>
            /// Each block's role depends on the layout method. For example, ChangeElment puts the
            /// atomic mass in _txRightUp, while ChineseChiElement puts the symbol there.
            /// </summary>
            private TextBlock _txUnmber = new TextBlock();
            private TextBlock _txRightUp = new TextBlock();
            private TextBlock _txMid = new TextBlock();
            private TextBlock _txMid1 = new TextBlock();
            private TextBlock _txMid2 = new TextBlock();
            private TextBlock _txBottom = new TextBlock();
            private TextBlock _txBottom1 = new TextBlock();
            /// <summary>
            /// The rectangle, _txUnmber, _txRightUp and _plnumber are all added at the canvas
            /// origin with no Canvas.Left or Canvas.Top. They are positioned only through margins,
            /// and _plnumber stacks the remaining blocks vertically.
            /// </summary>
            private Canvas _canvas = new Canvas();
            private Rectangle _rect = new Rectangle();
        /// <summary>
        /// 元素表的画布
        /// </summary>
        public Canvas ElementCanvas
        {
            get
            {
                return _canvas;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChimecialElement()
        {

            #region 初始化指标

            //矩形指标
            _rect.Stroke = Brushes.Black;
            _rect.StrokeThickness = 0.5;
            _rect.RadiusX = 4;
            _rect.RadiusY = 4;
            // Opaque pure green is the fallback fill until BackGround is assigned.
            _clorBackground = Color.FromArgb(255, 0, 255, 0);

            //文本公共的指标
            _txUnmber.FontSize = 10;
            _txUnmber.FontWeight = FontWeights.Bold;

            _txRightUp.TextAlignment = TextAlignment.Right;
            _txRightUp.FontSize = 10;
            _txRightUp.FontWeight = FontWeights.Normal;

            _txMid.TextAlignment = TextAlignment.Center;
            _txMid.FontSize = 18;
            _txMid.FontWeight = FontWeights.Black;

            _txBottom.TextAlignment = TextAlignment.Center;
            _txBottom.FontSize = 10;
            _txBottom.FontWeight = FontWeights.Normal;

            _txBottom1.TextAlignment = TextAlignment.Center;
            _txBottom1.FontSize = 10;
            _txBottom1.FontWeight = FontWeights.Normal;

            // The handlers are attached once, here. They read BackGround when the event fires, so
            // a colour set later still drives the hover colours.
            _canvas.MouseEnter +=new MouseEventHandler(_canvas_MouseEnter);
            _canvas.MouseLeave += new MouseEventHandler(_canvas_MouseLeave);
            #endregion
        }
        /// <summary>
        /// 绘制中文元素的函数
        /// </summary>
        public void ChineseChiElement()
        {
            #region 初始化指标

            //文本公共的指标
            _txUnmber.FontSize = 10;
            _txUnmber.Foreground = Brushes.Red;
            _txUnmber.FontWeight = FontWeights.Bold;

            _txRightUp.TextAlignment = TextAlignment.Right;
            _txRightUp.FontSize = 10;
            _txRightUp.FontWeight = FontWeights.Bold;

            // A non-null single Chinese name goes centred in _txMid. Otherwise the name is split
            // into two blocks, _txMid1 and _txMid2.
            if (_stchinesename != null)
            {
                _txMid.Text = _stchinesename;
                _txMid.TextAlignment = TextAlignment.Center;
                _txMid.FontSize = 18;
                _txMid.FontWeight = FontWeights.Black;
                // The top margin is a third of the tile width. For a width of 55.78 that pushes
                // the name down by about 18.59.
                _txMid.Margin = new Thickness(0, _dwidth / 3, 0, 0);
                _txMid.Width = _rect.Width / 2;
                _txMid.Height = _rect.Width / 2;

                _plnumber.Children.Add(_txMid);
            }
            else
            { 
                // The two halves sit side by side in their own WrapPanel. The first is
                // right-aligned, and the second is left-aligned with a -9 left margin so it is
                // drawn close against the first.
                WrapPanel wp = new WrapPanel();
                _txMid1.Text = _stchinesename1;
                _txMid2.Text = _stchinesename2;
                _txMid1.TextAlignment = TextAlignment.Right;
                _txMid1.FontSize = 18;
                _txMid1.FontWeight = FontWeights.Black;

                _txMid2.TextAlignment = TextAlignment.Left;
                _txMid2.FontSize = 17;
                _txMid2.FontWeight = FontWeights.Black;
                _txMid2.FontStretch = FontStretches.UltraExpanded;
                _txMid1.Margin = new Thickness(_dwidth / 3, _dwidth / 3, 0, 0);
                _txMid1.Width = _rect.Width / 2;
                _txMid1.Height = _rect.Width / 2;

                _txMid2.Margin = new Thickness(-9, _dwidth / 3, 0, 0);
                _txMid2.Width = _rect.Width / 2;
                _txMid2.Height = _rect.Width / 2;

                wp.Children.Add(_txMid1);
                wp.Children.Add(_txMid2);
                _plnumber.Children.Add(wp);
            }
           
            _txBottom.TextAlignment = TextAlignment.Center;
            _txBottom.FontSize = 10;
            _txBottom.FontWeight = FontWeights.Normal;
            _txBottom1.TextAlignment = TextAlignment.Center;
            _txBottom1.FontSize = 10;
            _txBottom1.FontWeight = FontWeights.Normal;
            //矩形公共指标（填充颜色，长度，高度等）
            _rect.Width = Rectwidth;
            _rect.Height = RectHeight;
            _rect.Fill = new SolidColorBrush(BackGround);
            #endregion
            #region //文本内容赋值

            // In this layout the number goes top-left (shown in red), the symbol top-right, the
            // mass on the first bottom line and the name on the second.
            _txUnmber.Text = _stumber;
            _txRightUp.Text = _stsign;
            _txBottom.Text = _stmess;
            _txBottom1.Text = _stname;

            #endregion

            #region //文本内容的位置控制

            // The offsets scale with the width. For w = 55.78 the number starts at (2.79, 5.58),
            // and the right-hand block starts at 8w/20 ≈ 22.31, is w/2 ≈ 27.89 wide and
            // right-aligned, so its text ends near 50.2.
            _txUnmber.Margin = new Thickness(_dwidth / 20, _dwidth / 10, 0, 0);
            _txUnmber.Width = _rect.Width / 2;
            _txUnmber.Height = _rect.Width / 5;

            _txRightUp.Margin = new Thickness(8 * _dwidth / 20, _dwidth / 10, 0, 0);
            _txRightUp.Width = _rect.Width / 2;
            _txRightUp.Height = _rect.Width / 4;

            _txBottom.Margin = new Thickness(0, 5, 0, 0);
            _txBottom.Width = _rect.Width;
            _txBottom.Height = _rect.Width / 4;
            // _txBottom gets a top margin of 5 and _txBottom1 gets -4, which tucks the second
            // bottom line up under the first. Both are added to _plnumber below the name block.
            _plnumber.Children.Add(_txBottom);
            _txBottom1.Margin = new Thickness(0, -4, 0, 0);
            _txBottom1.Width = _rect.Width;
            _txBottom1.Height = _rect.Width / 4;
            _plnumber.Children.Add(_txBottom1);


            #endregion

            #region 将矩形与文本块加入画布中

            // The canvas is cleared so it holds exactly these four children. _plnumber itself is
            // not cleared, so each call appends to it again.
            _canvas.Children.Clear();
            _canvas.Children.Add(_rect);
            _canvas.Children.Add(_txUnmber);
            _canvas.Children.Add(_txRightUp);
            _canvas.Children.Add(_plnumber);

            #endregion
        }
        /// <summary>
        /// 鼠标移动上时的变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            // On hover the outline turns red at thickness 1, and the fill uses CreateColor's
            // darker version of BackGround.
            _rect.Stroke = Brushes.Red;
            _rect.StrokeThickness = 1;
            _rect.Fill = new SolidColorBrush(CreateColor( BackGround));
        }
        /// <summary>
        /// 鼠标移开回复原状
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            // This restores the constructor's black 0.5 outline. That value also replaces the 0.9
            // set by DrawFrame once the pointer has passed over the tile.
            _rect.Stroke = Brushes.Black;
            _rect.StrokeThickness = 0.5;
            _rect.Fill = new SolidColorBrush(BackGround);
        }
        /// <summary>
        /// 修改行列结构框架
        /// </summary>
        public void ChangeAxLanxi()
        {
            //元素编号位置调整
            _txUnmber.Margin = new Thickness(0, _dwidth / 10, 0, 0);
                // ChangeAxLanxi only moves and realigns blocks that were already filled, so it is
                // called after a layout method. It rearranges them into one centred column, with
                // the number centred at the top.
                _txUnmber.Width = _rect.Width;
            _txUnmber.TextAlignment = TextAlignment.Center;
            //原子量位置
            _txRightUp.Margin = new Thickness(0, _dwidth / 3, 0, 0);
            // The top-right block drops to a top margin of w/3 and spans the full width, centred.
            // The symbol block moves to w/2 + 6, about 33.89 when w = 55.78.
            _txRightUp.Width = _rect.Width;
            _txRightUp.TextAlignment = TextAlignment.Center;
            //化学符号位置
            _txMid.Margin = new Thickness(0, _dwidth / 2 + 6, 0, 0);

            //元素名称位置
            _txBottom1.Width = _rect.Width;
            _txBottom1.TextAlignment = TextAlignment.Center;
            // A top margin of -23 lifts the name line up into the space left by the relocated
            // blocks.
            _txBottom1.Margin = new Thickness(0, -23, 0, 0);
        }
        /// <summary>
        /// 绘出元素表
        /// </summary>
        public void ChangeElment()
        {
            #region 矩形指标与参数

            // The tile takes its size and fill from the properties set before this call.
            _rect.Width = Rectwidth;
            _rect.Height = RectHeight;
            _rect.Fill = new SolidColorBrush(BackGround);

            #endregion

            #region//文本内容赋值

            // In this layout the number goes top-left, the mass top-right, the symbol in the large
            // middle block, the Chinese name on the first bottom line and the name on the last.
            _txUnmber.Text = _stumber;
            _txRightUp.Text = _stmess;
            _txMid.Text = _stsign;
            _txBottom.Text = _stchinesename;
            _txBottom1.Text = _stname;

            #endregion

            #region//文本内容的位置控制

            // The top-left and top-right blocks keep the same horizontal offsets as in
            // ChineseChiElement but are w/6 tall. For w = 55.78 that height is about 9.30.
            _txUnmber.Margin = new Thickness(_dwidth / 20, _dwidth / 10, 0, 0);
            _txUnmber.Width = _rect.Width / 2;
            _txUnmber.Height = _rect.Width / 6;

            _txRightUp.Margin = new Thickness(8 * _dwidth / 20, _dwidth / 10, 0, 0);
            _txRightUp.Width = _rect.Width / 2;
            _txRightUp.Height = _rect.Width / 6;

            // The symbol block starts a third of the width down, about 18.59 for w = 55.78, and is
            // w/2 tall.
            _txMid.Margin = new Thickness(0, _dwidth / 3, 0, 0);
            _txMid.Width = _rect.Width;
            _txMid.Height = _rect.Width / 2;

            // Top margins of -8 pull each bottom line up over the lower edge of the previous
            // block, and the left margin of 5 indents them.
            _txBottom.Margin = new Thickness(5, -8, 0, 0);
            _txBottom.Width = _rect.Width;
            _txBottom.Height = _rect.Width / 4;
            _txBottom1.Margin = new Thickness(5, -8, 0, 0);
            _txBottom1.Width = _rect.Width;
            _txBottom1.Height = _rect.Width / 4;

            // The blocks are appended to _plnumber without clearing it, so the method builds a
            // tile once per instance.
            _plnumber.Children.Add(_txMid);
            _plnumber.Children.Add(_txBottom);
            _plnumber.Children.Add(_txBottom1);

            #endregion

            #region 将矩形与文本块加入画布中

            // The canvas is reset to exactly the rectangle, the two top blocks and the stack.
            _canvas.Children.Clear();
            _canvas.Children.Add(_rect);
            _canvas.Children.Add(_txUnmber);
            _canvas.Children.Add(_txRightUp);
            _canvas.Children.Add(_plnumber);
            #endregion
        }
        /// <summary>
        /// 重新设置字体
        /// </summary>
        public void ChangFontfamily()
        {
            // The middle block switches to a regular weight with wrapping, so longer text fits.
            // The table uses this for the "man-made" sample and for elements whose Type is "2".
            this._txMid.FontFamily = new FontFamily("微软雅黑");
            this._txMid.FontWeight = FontWeights.Regular;
            this._txMid.TextWrapping = TextWrapping.Wrap;
        }
        /// <summary>
        /// 重置字号
        /// </summary>
        public void Changfonsize()
        {
            // 15 points instead of the default 18 for the middle block.
            this._txMid.FontSize = 15;
        }
        /// <summary>
        /// 修改官方公布的名称符号
        /// </summary>
        public void ChangName()
        {
            // The asterisk goes to the block ChineseChiElement filled: _txMid for a single Chinese
            // name, otherwise _txMid2. Each call appends one more "*".
            if (this._stchinesename != null)
                this._txMid.Text = this._txMid.Text + "*";
            else
                this._txMid2.Text = this._txMid2.Text + "*";
              
        }
        /// <summary>
        /// 修改颜色
        /// </summary>
        public void Changfontcolor()
        {
            // Recolours the top-right block, which holds the mass in ChangeElment and the symbol
            // in ChineseChiElement.
            this._txRightUp.Foreground = Brushes.Red;
        }
        /// <summary>
        /// 修改边框宽度
        /// </summary>
        public void DrawFrame()
        {
            // This thicker frame lasts only until the first mouse-leave, which resets the
            // thickness to 0.5.
            _rect.Stroke = Brushes.Black;
            _rect.StrokeThickness = 0.9;
        }
        /// <summary>
        /// 颜色Hover突出。
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static Color CreateColor(Color color)
        {
            // Each RGB channel is scaled to 70% and alpha is kept. For example, (A 255, R 0, G
            // 255, B 0) becomes (255, 0, 178, 0).
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;
            int ir = (Int32)r;
            int ig = (Int32)g;
            int ib = (Int32)b;
            // Casting to Int32 truncates toward zero, so 255 × 0.7 = 178.5 becomes 178. Results
            // never exceed 178, so the byte casts cannot overflow.
            ir = (Int32)((Double)ir * 0.7);
            ig = (Int32)((Double)ig*0.7);
            ib = (Int32)((Double)ib * 0.7);
            r = (byte)ir;
            g = (byte)ig;
            b = (byte)ib;
            return Color.FromArgb(color.A, r, g, b);
        }
        }
}
