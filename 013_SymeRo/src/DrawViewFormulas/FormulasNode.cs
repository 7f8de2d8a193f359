/*
 * Shows a read-only math equation as a movable, resizable element on a page canvas. Each node
 * wraps an editor control inside a scroll viewer with hidden scrollbars, and sets a translate,
 * scale and rotate transform group, in that order, as its render transform. old_width and
 * old_height hold the unscaled size (the equation size plus padding), while Width and Height
 * follow scaling and handle drags. Position lives in the InkCanvas or Canvas attached Left/Top
 * properties, so the move and resize helpers check the parent type before reading or writing it.
 * Mouse clicks and size refreshes select the node through the edit-mode attribute command or the
 * full-screen teaching page, depending on the current page mode.
 */
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.MathFormulas;
using SymeRo.TeachingModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo.DrawViewFormulas
{
    public class FormulasNode : AnimationBase
    {
        /// <summary>
        /// Displays the equation; both constructors disable it, so it shows the formula but takes
        /// no input of its own.
        /// </summary>
        public EditorControl editor;
        public ScrollViewer scroll;

        public ScaleTransform scaleTransform { get; set; }
        public RotateTransform rotateTransform { get; set; }
        public TranslateTransform translateTransform { get; set; }

        /// <summary>
        /// Unscaled width: the equation width plus 20, set by the first constructor or RefreshSize;
        /// ScaleTransform(Rect) and RefreshSize convert between it and the scaled size.
        /// </summary>
        public double old_width;
        public double old_height;
        /// <summary>
        /// Written only by GestureTransform and UndoTransform, each scaling its previous width and
        /// height; the public bound property does not read it.
        /// </summary>
        private Rect _bound;
        /// <summary>
        /// Rebuilt on every read from the InkCanvas Left/Top and the current Width and Height.
        /// </summary>
        public Rect bound
        {
            get
            {
                return new Rect
                {
                    X = InkCanvas.GetLeft(this),
                    Y = InkCanvas.GetTop(this),
                    Width = this.Width,
                    Height = this.Height
                };
            }
        }
        /// <summary>
        /// In edit mode the node becomes the selected element; in full-screen mode the pointer
        /// position relative to the current page's cache layer goes to the teaching page's point
        /// selection. In any other mode nothing is selected, but the event is still marked handled,
        /// so elements beneath it don't react to the press.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                ExcuteAttribuateCommand.GetInstance().SelectedElement<FormulasNode>(this);
            }
            else if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.FullScreen)
            {
                Point p = Mouse.GetPosition(TeachingToolCommand.GetInstance().curPageNode.cacheLayer);
                FullScreenManager.GetInstance().teachingPageNode.SelectElement(
                    p, false);
            }
            e.Handled = true;
        }
        /// <summary>
        /// 公式的变换矩阵组
        /// </summary>
        private void FormulasRenderTransform()
        {
            TransformGroup rendertransform = new TransformGroup();
            this.translateTransform = new TranslateTransform();
            this.translateTransform.X = 0;
            this.translateTransform.Y = 0;
            // A center of 0,0 scales about the node's top-left corner, so the corner stays put
            // when the scale changes.
            this.scaleTransform = new ScaleTransform();
            this.scaleTransform.CenterX = 0;
            this.scaleTransform.CenterY = 0;
            this.scaleTransform.ScaleX = 1;
            this.scaleTransform.ScaleY = 1;
            this.rotateTransform = new RotateTransform();

            // The copy constructor rebuilds the group in this same order, so a clone renders
            // identically.
            rendertransform.Children.Add(this.translateTransform);
            rendertransform.Children.Add(this.scaleTransform);
            rendertransform.Children.Add(this.rotateTransform);

            this.RenderTransform = rendertransform;
        }
        /// <summary>
        /// 设置默认位置
        /// </summary>
        private void SetDefaultLocation()
        {
            // Centers the node on the current page, e.g. a page 400 wide and a node 100 wide give
            // left 150; Width and Height must already be set.
            double left = (PageManager.GetInstance().curPageNode.Width - this.Width) / 2;
            double top = (PageManager.GetInstance().curPageNode.Height - this.Height) / 2;
            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
        }
        /// <summary>
        /// 传入一个公式
        /// </summary>
        /// <param name="eb"></param>
        public FormulasNode(MathFormulas.EquationBase eb)
        {
            this.scroll = new ScrollViewer
            {
                FocusVisualStyle = null,
                Focusable = true,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
            };
            this.editor = new EditorControl();
            // The equation becomes the root's active child and its size is calculated before
            // eb.Width and eb.Height are read below.
            this.editor.equationRoot.ActiveChild = eb;
            this.editor.equationRoot.CalculateSize();
            this.editor.IsEnabled = false;
            this.editor.ShowOverbar(false);
            this.editor.IsEdit = false;
            this.scroll.Content = this.editor;

            this.Children.Add(this.scroll);
            FormulasRenderTransform();
            // Pads the equation by 20 horizontally and 10 vertically; node, equation root and
            // unscaled size all start equal, e.g. an 80x30 equation gives a 100x40 node.
            this.old_width = this.Width = this.editor.equationRoot.Width = eb.Width + 20;
            this.old_height = this.Height = this.editor.equationRoot.Height = eb.Height + 10;
            this.editor.AdjustView();
            // Runs last because centering depends on the final Width and Height.
            SetDefaultLocation();
        }
        public FormulasNode(FormulasNode formulas)
        {
            this.scroll = new ScrollViewer
            {
                FocusVisualStyle = null,
                Focusable = true,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
            };
            this.editor = new EditorControl();
            // Takes the source's active equation; the transforms below are Freezable clones, so
            // scaling one node later does not change the other.
            this.editor.equationRoot.ActiveChild = formulas.editor.equationRoot.ActiveChild;
            this.translateTransform = formulas.translateTransform.Clone();
            this.scaleTransform = formulas.scaleTransform.Clone();
            this.rotateTransform = formulas.rotateTransform.Clone();
            TransformGroup tg = new TransformGroup();
            tg.Children.Add(this.translateTransform);
            tg.Children.Add(this.scaleTransform);
            tg.Children.Add(this.rotateTransform);
            this.RenderTransform = tg;
            this.RenderTransformOrigin = formulas.RenderTransformOrigin;
            // Copies the source's InkCanvas position instead of centering, so the new node sits
            // exactly over the source.
            double left = 0, top = 0;
            this.old_width = this.Width = formulas.Width;
            this.old_height = this.Height = formulas.Height;
            left = InkCanvas.GetLeft(formulas);
            top = InkCanvas.GetTop(formulas);
            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
            this.scroll.Content = this.editor;
            this.Children.Add(this.scroll);
            this.editor.AdjustView();

        }
        public FormulasNode Clone()
        {
            return new FormulasNode(this);
        }
        public void EditFormulas()
        {
            // Passes the current equation and this node to the shared formula window, then blocks
            // in ShowDialog until it closes.
            FormulasMain formulas_edit_window = ExcuteCommonCommand.GetInstance().formulas_window;
            formulas_edit_window.SetEditStr(this.editor.equationRoot.ActiveChild, this);
            formulas_edit_window.ShowDialog();
        }
        public void RefreshSize(MathFormulas.EquationBase eb)
        {
            // Recomputes the unscaled size from the edited equation with the same 20/10 padding,
            // then sets the node size to that size times the current scale; e.g. an equation 100
            // wide at scale 1.5 gives old_width 120 and Width 180.
            this.editor.equationRoot.CalculateSize();
            this.editor.AdjustView();
            this.scroll.Width = this.old_width = this.editor.equationRoot.Width = eb.Width + 20;
            this.Width = this.old_width * this.scaleTransform.ScaleX;
            this.scroll.Height = this.old_height = this.editor.equationRoot.Height = eb.Height + 10;
            // Height also multiplies by ScaleX; every scaling method here sets ScaleX and ScaleY
            // to the same value.
            this.Height = this.old_height * this.scaleTransform.ScaleX;
            if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
            {
                ExcuteAttribuateCommand.GetInstance().SelectedElement<FormulasNode>(this);
            }
            else
            {
              // Outside edit mode, selection uses a point 10 units inside the node's top-left
              // corner, so the point falls on this node.
              Point p = new Point(
                InkCanvas.GetLeft(this) + 10,
                InkCanvas.GetTop(this) + 10);
              FullScreenManager.GetInstance().teachingPageNode.SelectElement(
                  p, false);
            }
        }

        public void TranslateTransform(double offsetX, double offsetY)
        {
            // Picks the attached Left/Top that matches the parent: a null parent or an InkCanvas
            // uses the InkCanvas properties, a Canvas uses the Canvas ones, and any other parent
            // leaves the position unchanged. The check compares exact type names, so a subclass of
            // either canvas falls into the last case.
            double tmpleft = Canvas.GetLeft(this);
            double tmptop = Canvas.GetTop(this);
            if (this.Parent == null || this.Parent.GetType().Name == nameof(InkCanvas))
            {
                tmpleft = InkCanvas.GetLeft(this);
                tmptop = InkCanvas.GetTop(this);
                InkCanvas.SetLeft(this, tmpleft + offsetX);
                InkCanvas.SetTop(this, tmptop + offsetY);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                Canvas.SetLeft(this, tmpleft + offsetX);
                Canvas.SetTop(this, tmptop + offsetY);
            }
        }
        public void ScaleTransform(Rect rect)
        {
            // Takes a uniform scale from the rect width alone: a rect 200 wide on a node with
            // old_width 100 gives scale 2 on both axes and Height twice old_height; Width is left
            // as it is.
            this.scaleTransform.ScaleX = rect.Width / this.old_width;
            this.scaleTransform.ScaleY = rect.Width / this.old_width;
            this.Height = this.scaleTransform.ScaleX * this.old_height;
            //左上角不动
        }
        public void ScaleTransform(double currentScale, double originalScale)
        {
            // Sets an absolute uniform scale and multiplies the position by the ratio of the two
            // scales, so a node at (100, 50) going from scale 1 to 2 moves to (200, 100).
            this.scaleTransform.ScaleX = currentScale;
            this.scaleTransform.ScaleY = currentScale;
            //左上角不动
            //公式的偏移量更随缩放而改变
            double top = InkCanvas.GetTop(this) * currentScale / originalScale;
            double left = InkCanvas.GetLeft(this) * currentScale / originalScale;
            InkCanvas.SetTop(this, top);
            InkCanvas.SetLeft(this, left);
        }

        public void ScaleTransform(double scaleX,int flag)
        {
            // Flag 0 multiplies the current scale and any other flag divides it; e.g. a scale of
            // 1.2 with factor 1.5 becomes 1.8 or 0.8.
            if(flag==0)  //放大
            {
                this.scaleTransform.ScaleX = this.scaleTransform.ScaleX * scaleX;
                this.scaleTransform.ScaleY = this.scaleTransform.ScaleY * scaleX;
            }
            else  //缩小
            {
                this.scaleTransform.ScaleX = this.scaleTransform.ScaleX / scaleX;
                this.scaleTransform.ScaleY = this.scaleTransform.ScaleY / scaleX;
            }
        }
        public void ScaleTransform(ScaleParameter scaleInfo,System.Windows.HorizontalAlignment hor, System.Windows.VerticalAlignment ver)
        {
             // Resizes by handle-drag offsets without touching the scale transform. Right and
             // Bottom grow the size by the offset; Left and Top move the node by the offset and
             // shrink it by the same amount, so the opposite edge stays in place. The guards skip
             // changes that would make the size non-positive, and other alignments leave that axis
             // alone.
             double offsetX = scaleInfo.offsetX;
             double offsetY = scaleInfo.offsetY;

              switch (hor)
              {
                  case System.Windows.HorizontalAlignment.Right: 
                      if (this.Width + offsetX > 0)
                          this.Width += offsetX; 
                          break;
                  case System.Windows.HorizontalAlignment.Left: 
                      this.TranslateTransform(offsetX, 0);
                      if (this.Width > Math.Abs(offsetX))
                          this.Width -= offsetX;
                      break;
              }
              switch (ver)
              {
                  case System.Windows.VerticalAlignment.Top:
                      this.TranslateTransform(0, offsetY);
                      if (this.Height - offsetY > 0)
                          this.Height -= offsetY;
                          break;
                  case System.Windows.VerticalAlignment.Bottom: 
                      if (this.Height + offsetY > 0)
                          this.Height += offsetY; 
                          break;
              }
        }
        /// <summary>
        /// 新增缩放方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="hor"></param>
        /// <param name="ver"></param>
        public void ScaleTransform(double x, double y, System.Windows.HorizontalAlignment hor, System.Windows.VerticalAlignment ver)
        {
            // Follows the same edge rules as the ScaleParameter overload, with the offsets passed
            // in directly.
            switch (hor)
            {
                case System.Windows.HorizontalAlignment.Right:
                    if (this.Width + x > 0)
                        this.Width += x;
                    break;
                case System.Windows.HorizontalAlignment.Left:
                    this.TranslateTransform(x, 0);
                    if (this.Width > Math.Abs(x))
                        this.Width -= x;
                    break;
            }
            switch (ver)
            {
                case System.Windows.VerticalAlignment.Top:
                    this.TranslateTransform(0, y);
                    if (this.Height - y > 0)
                        this.Height -= y;
                    break;
                case System.Windows.VerticalAlignment.Bottom:
                    if (this.Height + y > 0)
                        this.Height += y;
                    break;
            }
        }

        /// <summary>
        /// 手势的时候，也就是触摸的情况的缩放
        /// </summary>
        /// <param name="scaleX"></param>
        public void GestureTransform(double scaleX, bool IsUndo = false)
        {
            // With IsUndo set, reverses an earlier gesture with the same factor instead of
            // applying a new one.
            if (IsUndo)
            {
                UndoTransform(scaleX);
            }
            else
            {
                // Scales the size about the node's center: the offset is half the lost size, e.g.
                // width 200 at scale 0.5 gives offset 50 and width 100, and left moves right by
                // 50.
                double offsetx = (this.Width * (1 - scaleX)) / 2;
                double offsety = (this.Height * (1 - scaleX)) / 2;
                this.Width *= scaleX;
                this.Height *= scaleX;
                // The offset goes through the attached properties of the matching parent type; any
                // other parent gets the new size but no move.
                if (this.Parent.GetType().Name == nameof(InkCanvas))
                {
                    double tmpleft = InkCanvas.GetLeft(this) + offsetx;
                    double tmptop = InkCanvas.GetTop(this) + offsety;
                    _bound = new Rect(tmpleft, tmptop, _bound.Width * scaleX, _bound.Height * scaleX);
                    InkCanvas.SetTop(this, tmptop);
                    InkCanvas.SetLeft(this, tmpleft);
                }
                else if (this.Parent.GetType().Name == nameof(Canvas))
                {
                    double tmpleft = Canvas.GetLeft(this) + offsetx;
                    double tmptop = Canvas.GetTop(this) + offsety;
                    _bound = new Rect(tmpleft, tmptop, _bound.Width * scaleX, _bound.Height * scaleX);
                    Canvas.SetTop(this, tmptop);
                    Canvas.SetLeft(this, tmpleft);
                }
            }
        }
        public void UndoTransform(double scaleX)
        {
            // Offsets are computed from the size before the gesture (current size divided by
            // scaleX), so this exactly undoes GestureTransform with the same factor: width 100
            // after scale 0.5 returns to 200, and left moves back by 50.
            double offsetx = this.Width / scaleX * (1 - scaleX) / 2;
            double offsety = this.Height / scaleX * (1 - scaleX) / 2;
            this.Width /= scaleX;
            this.Height /= scaleX;
            if (this.Parent.GetType().Name == nameof(InkCanvas))
            {
                double tmpleft = InkCanvas.GetLeft(this) - offsetx;
                double tmptop = InkCanvas.GetTop(this) - offsety;
                // Reverses the earlier scaling of _bound by dividing its width and height by the
                // same factor.
                _bound = new Rect(tmpleft, tmptop, _bound.Width / scaleX, _bound.Height / scaleX);
                InkCanvas.SetTop(this, tmptop);
                InkCanvas.SetLeft(this, tmpleft);
            }
            else if (this.Parent.GetType().Name == nameof(Canvas))
            {
                double tmpleft = Canvas.GetLeft(this) - offsetx;
                double tmptop = Canvas.GetTop(this) - offsety;
                _bound = new Rect(tmpleft, tmptop, _bound.Width / scaleX, _bound.Height / scaleX);
                Canvas.SetTop(this, tmptop);
                Canvas.SetLeft(this, tmpleft);
            }
        }
    }
}
