/*
 * Holds pointer-press state and draws a translucent selection rectangle on a Canvas. PressedData
 * is a plain holder whose four properties read and write their own fields with no checks, so
 * setting one never clears the others. SelectionRectangle keeps its corners in left, top, right
 * and bottom and mirrors them into a RectangleGeometry on its Path child; Move rewrites the far
 * corner and updates that same geometry object in place.
 */
using SymeRo.DrawViewShape;
using SymeRo.TeachingModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.IO;
using System.Runtime.CompilerServices;

namespace SymeRo
{
    public class PressedData
    {
        private EnumDataType _pDataType;
        private MousePressedData _pMoudlePressedData;
        private TouchPressedData _pTouchPressedData;
        private SelectionRectangle _selectionRectangle;

        public EnumDataType dataType { [MethodImpl(MethodImplOptions.NoInlining)] get => _pDataType; [MethodImpl(MethodImplOptions.NoInlining)] set => _pDataType = value; }
        public MousePressedData mouseData { [MethodImpl(MethodImplOptions.NoInlining)] get => _pMoudlePressedData; [MethodImpl(MethodImplOptions.NoInlining)] set => _pMoudlePressedData = value; }
        public TouchPressedData touchData { [MethodImpl(MethodImplOptions.NoInlining)] get => _pTouchPressedData; [MethodImpl(MethodImplOptions.NoInlining)] set => _pTouchPressedData = value; }

        public SelectionRectangle selectionRectangle { [MethodImpl(MethodImplOptions.NoInlining)] get => _selectionRectangle; [MethodImpl(MethodImplOptions.NoInlining)] set => _selectionRectangle = value; }
    }

    /// <summary>
    /// 选择矩形
    /// </summary>
    public class SelectionRectangle : Canvas
    {
        /// <summary>
        /// The corners are stored as given, not sorted: left and top come from the start point,
        /// right and bottom from the end, so left can exceed right after a drag up or to the left.
        /// </summary>
        protected double _left;
        protected double _top;
        protected double _right;
        protected double _bottom;

        private System.Windows.Shapes.Path _curPath;

        public double left { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._left; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._left = value; } }
        public double top { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._top; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._top = value; } }
        public double right { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._right; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._right = value; } }
        public double bottom { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._bottom; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._bottom = value; } }

        public System.Windows.Shapes.Path curPath { [MethodImpl(MethodImplOptions.NoInlining)] get => _curPath; [MethodImpl(MethodImplOptions.NoInlining)] set => _curPath = value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectionRectangle(Point tStart,Point tEnd) : base()
        {
            //自定义一个Path
            _curPath = new System.Windows.Shapes.Path();
            // The Path is the only child this constructor adds, and curPath keeps the reference
            // that Move later updates.
            this.Children.Add(_curPath);

            //设置Path颜色
            _curPath.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#06cdff"));
            _curPath.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#8959e9"));
            _curPath.Opacity = 0.5;
            _curPath.StrokeThickness = 1;
            _curPath.StrokeDashArray = new DoubleCollection(2);
            //设定初试位置
            left = tStart.X;
            right = tEnd.X;
            top = tStart.Y;
            bottom = tEnd.Y;
            //构建选择矩形
            RectangleGeometry geometry = new RectangleGeometry();
            // A Rect built from two points takes the smaller coordinates as its origin, so for
            // tStart (100, 50) and tEnd (40, 80) it is X 40, Y 50, width 60, height 30.
            Rect rect = new Rect(tStart, tEnd);
            geometry.Rect = rect;
            this.curPath.Data = geometry;
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Move(double deltaX, double deltaY)
        {
            // The arguments become the absolute far corner rather than being added to it: after a
            // start at (100, 50), Move(150, 90) gives a rect from (100, 50) to (150, 90).
            _right = deltaX;
            _bottom = deltaY;

            // left and top are read through the public properties, so changing them from outside
            // moves the anchored corner on the next Move.
            Rect rect = new Rect(new Point(this.left,this.top),new Point(this.right,this.bottom));

            // Requires curPath.Data to still be a RectangleGeometry; if the public curPath or its
            // Data has been replaced with another geometry type, this cast throws
            // InvalidCastException.
            RectangleGeometry curData = (RectangleGeometry)this.curPath.Data;
            curData.Rect = rect;
        }
    }
}
