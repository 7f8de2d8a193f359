/*
 * Routes touch down, move and up on a full-screen teaching page to selection, four eraser modes
 * and panning, switching on the shared FullScreenManager state. In Select mode a polyline traces
 * the gesture. On release the trace is first offered to a fuzzy shape recognizer; otherwise it
 * becomes a tap or box selection that builds a TeachingSelectedBorder, which the static MoveThumb
 * and ScaleThumb hooks then move and scale. m_startPoint ties the phases together: Down sets it,
 * and box selection and the eraser rectangles measure from it. Handwritten point lists are also
 * recognized into text boxes, and the page can be panned, restored and zoomed about its center.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Documents;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewFormulas;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewTable;
using SymeRo.DrawViewMedia;
using SymeRo.RecoderAction;
using SymeRo.TextNode;
using ShapMethod;
using DrawView_UIResource.SelectResource;
using System.Diagnostics;
using gardetix = com.gardetix;

namespace SymeRo.TeachingModel
{
	/// <summary>
	/// One instance serves whichever page is current: curPageNode is read from PageToolCommand on
	/// every access, so cacheLayer and toolCanvas follow page switches without rebinding. The
	/// constructor binds the static thumb hooks to this instance through InsertAction.
	/// </summary>
	public class TeachingPageNode
	{
		private SelectionRectangle m_selectionRectangle;

        /// <summary>
        /// Anchor shared by several paths. TeachingModelDown and the eraser starts store the touch
        /// point here, and box selection spans from it to the release point. The eraser moves erase
        /// the rectangle centered on it and then advance it to the current point.
        /// </summary>
        private Point m_startPoint;

		/// <summary>
		/// Dashed outline for GuestureEraser and MultiGuestureEraser. It is created lazily and
		/// parented on the drawing layer, or on the pressure layer while the pen type is
		/// PressurePen.
		/// </summary>
		private Rectangle m_eraserShape;

		/// <summary>
		/// Dashed outline for PointEraser and ObjectEraser. It sits on the page's cache layer, so
		/// it is one of the cache children the ObjectEraser scan has to skip.
		/// </summary>
		private Rectangle m_cacheEraserShape;

		/// <summary>
		/// Text box that RecontionText appends recognized text to while new ink stays inside the
		/// previous block; MeasureString also takes its font from it.
		/// </summary>
		private TextBoxNode m_curOoperateTxt;

        /// <summary>
        /// Set by SelectElement(Point, bool). Both flags become true when strokes are selected and
        /// both become false when strokes and elements are selected together. IsElements becomes
        /// false for a single video without a toolbar.
        /// </summary>
        private bool IsStrokes = false;

        private bool IsElements = false;

		/// <summary>
		/// Bounds of the last text block started by RecontionText, used to decide whether new ink
		/// continues it. txtTop receives the largest Y of that ink and txtBottom the smallest. The
		/// starting values 0, 2000 and 2000 make the first call open a new box for any ink whose
		/// smallest Y is positive.
		/// </summary>
		private double txtTop = 0.0;

		private double txtBottom = 2000.0;

		private double txtLeft = 2000.0;

		/// <summary>
		/// Copy of the cache-layer strokes, taken on touch down in the point, gesture and
		/// multi-gesture eraser modes. On touch up it goes to RecorderCollection as a delete action
		/// so the erase can be undone.
		/// </summary>
		private StrokeCollection m_stroke = null;

		/// <summary>
		/// Set to DateTime.Now.Ticks each time RecontionText finishes placing text, together with
		/// m_firstTime set to true.
		/// </summary>
		public double m_curTime = 0;

		public bool m_firstTime = true;

		/// <summary>
		/// Points of the current Select-mode trace, kept for shape recognition. A new one is made
		/// on touch down only while touchDownPoint is at most 2. BeRecognitionShape clears it after
		/// a completed run.
		/// </summary>
		private RecongPenStroke m_RecongPenStroke;
		/// <summary>
		/// Visible trace of the Select gesture. It is added to the cache layer on down and removed
		/// on up, and its point count also tells a tap from a drag during a PPT show.
		/// </summary>
		private Polyline _Polyline;

        /// <summary>
        /// Handwriting recognizer and the stroke input it reads. The constructor attaches language
        /// resources and sets input as the source; RecontionText fills input, runs the recognizer
        /// and clears input again.
        /// </summary>
        private gardetix.text.StructuredInputRecognizer recognizer;
        private gardetix.engine.FloatStructuredInput input;

        /// <summary>
        ///   当前操作的元素集合
        /// </summary>
        private List<FrameworkElement> m_selectedElements;
        /// <summary>
        /// Eraser width, capped at 150 by the setter. The erasers use a height of eraserSize / 7 *
        /// 9, so the default 60 gives 60 by about 77.14 before the screen scaling inside the eraser
        /// methods.
        /// </summary>
        private double _eraserSize = 60;
        private TeachingSelectedBorder _selectedBorder;
        /// <summary>
        /// Read on Select-mode touch down. A new RecongPenStroke is created only while this is 2 or
        /// less; otherwise the previous one is kept.
        /// </summary>
        private double _touchDownPoint = 0;
        /// <summary>
        /// Cache-layer eraser rectangle last computed by ChangeEraserSizeSS. On each ObjectEraser
        /// move, every non-Rectangle cache child that intersects it is removed.
        /// </summary>
        private Rect rectEraser = Rect.Empty;

        /// <summary>
        /// Last pan position for Roaming. Down sets it and each Move advances it to movePoint, so
        /// every pan step is measured from the previous touch point rather than from the first.
        /// </summary>
        public Point startPoint;
        private Point movePoint;

        /// <summary>
        /// InsertAction runs first so the static MoveThumb and ScaleThumb hooks point at this
        /// instance. The trace polyline style is set once and reused for every Select gesture.
        /// Recognizer setup follows a fixed order: the engine is created from Certificate.Bytes,
        /// the recognizer from the engine, then the language resources named by the handTxtLange
        /// setting are attached, and only then is the input created and set as the source.
        /// </summary>
        public TeachingPageNode()
        {
            this.InsertAction();

            _Polyline = new Polyline();
            _Polyline.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff009aff"));
            _Polyline.StrokeThickness = 5;
            _Polyline.FillRule = FillRule.EvenOdd;

            gardetix.engine.Engine engine = gardetix.engine.Engine.Create(Certificate.Bytes);
            recognizer = gardetix.text.StructuredInputRecognizer.Create(engine);
            LoadLangeRes(engine, recognizer, CommonMethod.GetConfigValue("handTxtLange"));
            input = gardetix.engine.FloatStructuredInput.Create(engine);
            recognizer.Source = input;
        }

        #region 属性

		public PageNode curPageNode
		{
			get
			{
				return PageToolCommand.GetInstance().curPageNode;
			}
		}

		/// <summary>
		/// Returns the pressure layer instead of the normal drawing layer while the page drawing
		/// pen type is PressurePen. The eraser methods repeat the same pen-type test on
		/// FullScreenManager's window.
		/// </summary>
		public InkCanvas drawingLayer
		{
            get
            {
				InkCanvas layer = TeachingCommand.fullScreenWin.drawingLayer;
				if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
				{
					layer = TeachingCommand.fullScreenWin.PressureLayer;
				}
                return layer;
            }
        }

		/// <summary>
		/// Reading this property has side effects. It puts the drawing layer in EditingMode None
		/// and sets the cache layer's mode from the FullScreenManager state: EraseByStroke for
		/// ObjectEraser, and None for every other state. PointEraser also gets a 50 by 50 ellipse
		/// eraser shape. Only then is the state returned.
		/// </summary>
		public EnumTeachingType state
		{
			get
			{
				EnumTeachingType state = FullScreenManager.GetInstance().state;
				this.drawingLayer.EditingMode = InkCanvasEditingMode.None;
				switch (state)
				{
				case EnumTeachingType.PointEraser:
					this.curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
					this.curPageNode.cacheLayer.EraserShape = new EllipseStylusShape(50.0, 50.0);
					break;
				case EnumTeachingType.ObjectEraser:
					this.curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.EraseByStroke;
					break;
				default:
					this.curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.None;
					break;
				}
				return state;
			}
		}

		/// <summary>
		/// Only an upper bound is enforced: 200 is stored as 150, while zero or negative values are
		/// stored unchanged.
		/// </summary>
		public double eraserSize
		{
			get
			{
				return this._eraserSize;
			}
			set
			{
				if (value <= 150.0)
				{
					this._eraserSize = value;
				}
				else
				{
					this._eraserSize = 150;
				}
			}
		}

		/// <summary>
		/// Assigning a non-null border also hands it to ElementSelectorCommand.Border; assigning
		/// null only sets the field.
		/// </summary>
		public TeachingSelectedBorder selectedBorder
		{
			get
			{
				return this._selectedBorder;
			}
			set
			{
				this._selectedBorder = value;
				if (value != null)
				{
					ElementSelectorCommand.GetInstance().Border(this.selectedBorder);
				}
			}
		}

        public double touchDownPoint
        {
            get
            {
                return this._touchDownPoint;
            }
            set
            {
                this._touchDownPoint = value;
            }
        }
        #endregion

        /// <summary>
        ///  选中元素的操作事件
        /// </summary>
        /// <param name="_state"></param>
        private void SelectedBorderEvent(EnumState _state)
        {
            // Wired as SelectedBorderAction on every border built in SelectElement.
            // ScaleDragStarted sends Down and ScaleDragCompleted sends Up, so the global state is
            // SelectDrag for the length of a scale drag and Select afterwards.
            switch (_state)
            {
                case EnumState.Down:
                    FullScreenManager.GetInstance().state = EnumTeachingType.SelectDrag;
                    break;
                case EnumState.Up:
                    FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                    break;
            }
            // Runs for every state value, not only Down and Up, and empties drawingDatas on
            // TeachingToolCommand's current page.
            TeachingToolCommand.GetInstance().curPageNode.drawingDatas.Clear();
        }
        
        /// <summary>
        ///  手势擦
        /// </summary>
        /// <param name="size"></param>
        /// <param name="point"></param>
        private void GestureEraser(Size size, Point point)
		{
            // Starts a gesture erase. The touch point becomes m_startPoint, which the first
            // ChangeEraserSize call uses as the center of its first erase.
            m_startPoint = point;
			InkCanvas layer = FullScreenManager.GetInstance().m_fullSreenWin.drawingLayer;
			if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
			{
				layer = FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer;
			}
			double l = System.Math.Min(size.Width, size.Height);
            // The outline is built once and then kept. Its size comes from the size passed on this
            // first call, scaled from a 1920 by 1080 reference to CommonVariable's bounds; with a
            // bound width of 3840, a width of 60 becomes 120. Later GestureEraser calls do not
            // resize it, but ChangeEraserSize does.
            if (this.m_eraserShape == null)
            {
                this.m_eraserShape = new Rectangle
                {
                    Width = size.Width * CommonVariable.s_boundWidth / 1920.0,
                    Height = size.Height * CommonVariable.s_boundHeight / 1080.0,
                    Fill = Brushes.Transparent,
                    Stroke = new BrushConverter().ConvertFromString("#FF808080") as Brush,
                    StrokeDashArray = new DoubleCollection
					{
						5.0,
						3.0
					}
                };
            }
			// A WPF element can have only one logical parent, so the outline is removed from this
			// layer and from any other InkCanvas still holding it before it is added again.
			// Re-adding also places it last, drawn over the layer's other children.
			if (layer.Children.Contains(this.m_eraserShape))
			{
				layer.Children.Remove(this.m_eraserShape);
			}
			if (this.m_eraserShape.Parent is InkCanvas)
			{
				(this.m_eraserShape.Parent as InkCanvas).Children.Remove(this.m_eraserShape);
			}
			layer.Children.Add(this.m_eraserShape);
			// Centers the outline on the touch point using its current width and height.
			InkCanvas.SetLeft(this.m_eraserShape, point.X - this.m_eraserShape.Width / 2.0);
			InkCanvas.SetTop(this.m_eraserShape, point.Y - this.m_eraserShape.Height / 2.0);
		}

		private void ChangeEraserSize(Size size, Point point)
        {
			// Called on each gesture-eraser move. It shows the outline at the new point. In
			// GuestureEraser state only, it also erases cache-layer ink inside a rectangle of the
			// new size centered on the previous anchor, then makes the new point the anchor.
			var temp = this.m_startPoint;
            // Moves within 5 units on both axes return early and do not advance m_startPoint, so
            // small steps build up until one axis passes 5. Example: with the anchor at (100,100),
            // a move to (103,104) returns, while a move to (106,104) carries on.
            if (Math.Abs(this.m_startPoint.X - point.X) <= 5.0 && Math.Abs(this.m_startPoint.Y - point.Y) <= 5.0)
            {
                return;
            }
			InkCanvas layer = FullScreenManager.GetInstance().m_fullSreenWin.drawingLayer;
			if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
			{
				layer = FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer;
			}
            InkCanvas inkLayer = this.curPageNode.cacheLayer;
			double sizeD = System.Math.Min(size.Width, size.Height);
            if (FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser)
            {
                if (this.eraserSize < 33.0)
                    sizeD = 33.0;
                else
                    sizeD = this.eraserSize * 1.3;

            }
			if (this.m_eraserShape == null)
            {
                this.m_eraserShape = new Rectangle
                {
                    Width = size.Width * CommonVariable.s_boundWidth / 1920.0,
                    Height = size.Height * CommonVariable.s_boundHeight / 1080.0,
                    Fill = Brushes.Transparent,
                    Stroke = new BrushConverter().ConvertFromString("#FF808080") as Brush,
                    StrokeDashArray = new DoubleCollection
					{
						5.0,
						3.0
					}
                };
            }
            // Unlike GestureEraser, an outline already on this layer is left in place; only a
            // missing one is taken from any other InkCanvas and added here.
            if (!layer.Children.Contains(this.m_eraserShape))
            {
				if (this.m_eraserShape.Parent is InkCanvas)
				{
					(this.m_eraserShape.Parent as InkCanvas).Children.Remove(this.m_eraserShape);
				}
				layer.Children.Add(this.m_eraserShape);
            }
            // The position is computed from the width and height before this call's resize, and
            // the new size from the touch is applied afterwards.
            InkCanvas.SetLeft(this.m_eraserShape, point.X - this.m_eraserShape.Width / 2.0);
            InkCanvas.SetTop(this.m_eraserShape, point.Y - this.m_eraserShape.Height / 2.0);
            this.m_eraserShape.Width = size.Width * CommonVariable.s_boundWidth / 1920.0;
            this.m_eraserShape.Height = size.Height * CommonVariable.s_boundHeight / 1080.0;
            // The erase rectangle has the new size and is centered on m_startPoint. Example with
            // bounds of 1920 by 1080: anchor (200,300) and size 60 by 77 give a rectangle from
            // (170,261.5) to (230,338.5).
            var l = this.m_startPoint.X - this.m_eraserShape.Width / 2.0;
			var t = this.m_startPoint.Y - this.m_eraserShape.Height / 2.0;
            // MultiGuestureEraser also reaches this method, but in that state it only moves and
            // resizes the outline.
            if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser)
            {
                inkLayer.Strokes.Erase(new Rect(l, t, this.m_eraserShape.Width, this.m_eraserShape.Height));
            }
            this.m_startPoint = point;
		}

		/// <summary>
		/// Ends a gesture erase: removes the outline from the active layer, clears
		/// FullScreenManager.touchDown and sets the state back to the page drawing pen type.
		/// </summary>
		private void StopGuestureEraser()
		{
			InkCanvas layer = FullScreenManager.GetInstance().m_fullSreenWin.drawingLayer;
			if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
			{
				layer = FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer;
			}
			layer.Children.Remove(this.m_eraserShape);
			FullScreenManager.GetInstance().touchDown = false;
			FullScreenManager.GetInstance().state = FullScreenManager.GetInstance().pageDrawing.penType;
		}

		/// <summary>
		/// Same steps as StopGuestureEraser, except that the state returns to the window's
		/// teachingType instead of the pen type.
		/// </summary>
		private void StopMulGuestureEraser()
		{
			InkCanvas layer = FullScreenManager.GetInstance().m_fullSreenWin.drawingLayer;
			if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
			{
				layer = FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer;
			}
			layer.Children.Remove(this.m_eraserShape);
			FullScreenManager.GetInstance().touchDown = false;
			FullScreenManager.GetInstance().state = FullScreenManager.GetInstance().m_fullSreenWin.teachingType;
		}


		private void ChangeEraserSizeSS(Size size, Point point)
		{
			// Cache-layer version of ChangeEraserSize, without the 5-unit threshold. It stores the
			// computed rectangle in rectEraser for the ObjectEraser scan on every call.
			// TeachingModelMove calls it only in PointEraser and ObjectEraser states, so the
			// GuestureEraser erase below is skipped on those paths.
			InkCanvas inkLayer = this.curPageNode.cacheLayer;
			double sizeD = System.Math.Min(size.Width, size.Height);
            if (FullScreenManager.GetInstance().state == EnumTeachingType.MultiGuestureEraser)
            {
                if (this.eraserSize < 33.0)
                    sizeD = 33.0;
                else
                    sizeD = this.eraserSize * 1.3;

            }
            if (this.m_cacheEraserShape == null)
            {
                this.m_cacheEraserShape = new Rectangle
                {
                    Width = size.Width * CommonVariable.s_boundWidth / 1920.0,
                    Height = size.Height * CommonVariable.s_boundHeight / 1080.0,
                    Fill = Brushes.Transparent,
                    Stroke = new BrushConverter().ConvertFromString("#FF808080") as Brush,
                    StrokeDashArray = new DoubleCollection
					{
						5.0,
						3.0
					}
                };
            }
            if (!inkLayer.Children.Contains(this.m_cacheEraserShape))
            {
				if (this.m_cacheEraserShape.Parent is InkCanvas)
				{
					(this.m_cacheEraserShape.Parent as InkCanvas).Children.Remove(this.m_cacheEraserShape);
				}
				inkLayer.Children.Add(this.m_cacheEraserShape);
            }
            InkCanvas.SetLeft(this.m_cacheEraserShape, point.X - this.m_cacheEraserShape.Width / 2.0);
            InkCanvas.SetTop(this.m_cacheEraserShape, point.Y - this.m_cacheEraserShape.Height / 2.0);
            this.m_cacheEraserShape.Width = size.Width * CommonVariable.s_boundWidth / 1920.0;
            this.m_cacheEraserShape.Height = size.Height * CommonVariable.s_boundHeight / 1080.0;
			var left = this.m_startPoint.X - this.m_cacheEraserShape.Width / 2.0;
			var top = this.m_startPoint.Y - this.m_cacheEraserShape.Height / 2.0;
            // As in ChangeEraserSize, the rectangle is centered on the previous point, so the
            // ObjectEraser scan trails the finger by one move.
            rectEraser = new Rect(left, top, this.m_cacheEraserShape.Width, this.m_cacheEraserShape.Height);
            if (FullScreenManager.GetInstance().state == EnumTeachingType.GuestureEraser)
            {
                inkLayer.Strokes.Erase(rectEraser);
            }
            this.m_startPoint = point;
		}
        private void GestureEraserSS(Size size, Point point)
		{
            // Touch-down start for the point and object erasers. It takes the same steps as
            // GestureEraser, but on the cache layer and with m_cacheEraserShape.
            this.m_startPoint = point;
            InkCanvas layer = this.curPageNode.cacheLayer;
			double l = System.Math.Min(size.Width, size.Height);
            if (this.m_cacheEraserShape == null)
            {
                this.m_cacheEraserShape = new Rectangle
                {
                    Width = size.Width * CommonVariable.s_boundWidth / 1920.0,
                    Height = size.Height * CommonVariable.s_boundHeight / 1080.0,
                    Fill = Brushes.Transparent,
                    Stroke = new BrushConverter().ConvertFromString("#FF808080") as Brush,
                    StrokeDashArray = new DoubleCollection
					{
						5.0,
						3.0
					}
                };
            }
			if (layer.Children.Contains(this.m_cacheEraserShape))
			{
				layer.Children.Remove(this.m_cacheEraserShape);
			}
			if (this.m_cacheEraserShape.Parent is InkCanvas)
			{
				(this.m_cacheEraserShape.Parent as InkCanvas).Children.Remove(this.m_cacheEraserShape);
			}
			layer.Children.Add(this.m_cacheEraserShape);
            InkCanvas.SetLeft(this.m_cacheEraserShape, point.X - this.m_cacheEraserShape.Width / 2.0);
            InkCanvas.SetTop(this.m_cacheEraserShape, point.Y - this.m_cacheEraserShape.Height / 2.0);
        }

        private void SelectElement(TouchPressedData data)
		{
			// Handles the Select gesture by phase. Down restarts the trace, Move extends it while
			// the state is Select, and Up passes it to shape recognition and then to
			// SelectElement(Point, bool). Any other phase is ignored.
			EnumState state = data.state;
			if (state == EnumState.Down)
			{
				{
                    // Old SelectionRectangle children are removed and the shared polyline restarts
                    // at the touch point. The polyline is added to the cache layer only when it is
                    // not already there, so repeated downs do not add it twice.
                    this.RemoveSelectionRectangle();

					this._Polyline.Points.Clear();
					this._Polyline.Points.Add(data.point);
					if (!this.curPageNode.cacheLayer.Children.Contains(_Polyline))
                    {
						this.curPageNode.cacheLayer.Children.Add(_Polyline);
					}

					// With touchDownPoint above 2 the method returns before making a new
					// recognizer stroke, so the next Up works with whatever m_RecongPenStroke
					// already holds.
					if (this.touchDownPoint > 2) return;
					m_RecongPenStroke = new RecongPenStroke();
				}
				return;
			}
			if (state != EnumState.Move)
			{
				if (state != EnumState.Up)
				{
					return;
				}
				{
					if (FullScreenManager.GetInstance().state == EnumTeachingType.Select)
					{
						{
							// The Up point is added before the polyline is removed, so the point
							// count checked below includes it.
							this._Polyline.Points.Add(data.point);
							if (this.curPageNode.cacheLayer.Children.Contains(_Polyline))
							{
                                this.curPageNode.cacheLayer.Children.Remove(_Polyline);
                            }
                            this.ClearSelectedRectangle();
                            // Shape recognition comes first. When BeRecognitionShape returns true,
                            // the gesture has been taken as a command and no selection is made.
                            if (m_RecongPenStroke != null)
                            {
                                if (BeRecognitionShape())
                                    return;
                            }
                            // The polyline was removed from the cache layer above, so it is not
                            // hit-tested here as one of the page's elements.
                            bool b = this.SelectElement(data.point, true);
                            if (TeachingCommand.IsPPTShow)
                            {
                                // During a PPT show a short trace counts as a tap and advances the
                                // slide. Down and Up already add two points, so up to eight moves
                                // still count as a tap. The slide advances even when the tap also
                                // selected something.
                                if (_Polyline.Points.Count <= 10)
                                {
                                    PowerPointCommand.GetInstance().PPTNext();
								}
                            }
						}
					}
					return;
				}
			}
			else if (FullScreenManager.GetInstance().state == EnumTeachingType.Select)
			{
                // Each move feeds both the recognizer stroke, as float coordinates, and the
                // visible trace.
                if (m_RecongPenStroke != null)
                    m_RecongPenStroke.AddActivePoint(new Vector2F(data.point.X, data.point.Y));
				this._Polyline.Points.Add(data.point);
			}
		}

		public bool SelectElement(Point point, bool IsMulti = true)
		{
			// Builds a new selection spanning m_startPoint to point after clearing the old border
			// and rectangle. A span narrower or shorter than 5 units is treated as a tap at point,
			// and a larger one as a box. The elements and strokes found decide the border type and
			// the menu options sent to ElementSelectorCommand; the return value tells whether
			// anything was selected.
			bool selected = false;
            if (this.selectedBorder != null)
            {
                this.selectedBorder.ClearSelectedStrokes();
                this.selectedBorder.ClearSelectedElements();
			}
			this.ClearSelectedBorder();
			this.ClearSelectedRectangle();
            UIElementCollection items = this.curPageNode.cacheLayer.Children;
            StrokeCollection strokes = this.curPageNode.cacheLayer.Strokes;
            // A page with no children and no strokes returns false after the clearing above and
            // before any new border is built.
            if (items.Count == 0 && strokes.Count == 0)
            {
                return false;
            }
            // With IsMulti false the anchor moves to point, which gives a zero-sized rectangle and
            // so a tap selection.
            if (!IsMulti)
            {
                this.m_startPoint = point;
            }
			Rect rect = new Rect(this.m_startPoint, point);
			Rect pointRect = Rect.Empty;
			Rect unionRect = Rect.Empty;
			this.m_selectedElements = new List<FrameworkElement>();
			StrokeCollection collection = new StrokeCollection();
			// Example: start (100,100) and release (103,200) give a width of 3, so this is a tap
			// at (103,200) even though the drag was 100 tall.
			if (rect.Width < 5.0 || rect.Height < 5.0)
			{
				UIElement selectItem = null;
                if (items.Count > 0)
                {
                    selectItem = SelectToolManager.GetInstance().PointSelection(point, items, ref pointRect);
                    if (selectItem != null)
					{
						unionRect = CommonMethod.GetUnionRect(unionRect, pointRect);
						this.m_selectedElements.Add(selectItem as FrameworkElement);
					}
				}
                if (strokes.Count > 0)
                {
                    foreach (Stroke stroke in strokes)
                    {
                        Rect bounds = stroke.GetBounds();
                        // A stroke under the tap overrides an element found above. The element
                        // list and union are reset, and only the first stroke in collection order
                        // whose bounds contain the point is kept.
                        if (bounds != Rect.Empty && bounds.Contains(point))
                        {
                            unionRect = Rect.Empty;
                            this.m_selectedElements.Clear();
                            unionRect = CommonMethod.GetUnionRect(unionRect, bounds);
							collection.Add(stroke);
							break;
						}
					}
				}
			}
			else
			{
                List<FrameworkElement> selectList = null;
				Rect boxSelectRect = Rect.Empty;
                // Box mode: BoxSelection supplies the elements and their union. Every stroke whose
                // bounds intersect the box is then added and merged into the union.
                if (items.Count > 0)
                {
                    selectList = SelectToolManager.GetInstance().BoxSelection(rect, items, ref boxSelectRect);
                    if (selectList != null)
					{
						this.m_selectedElements.AddRange(selectList);
					}
				}
				unionRect = boxSelectRect;
                foreach (Stroke stroke in strokes)
                {
                    Rect bounds2 = stroke.GetBounds();
                    if (bounds2 != Rect.Empty && rect.IntersectsWith(bounds2))
                    {
                        unionRect = CommonMethod.GetUnionRect(unionRect, bounds2);
						collection.Add(stroke);
					}
				}
			}
			// A selected line or arrow gets a border built around a Path holding its start and end
			// points; when several are selected, the last one's border replaces the earlier ones.
			// Everything else gets a border without a path.
			bool lineBorderSet = false;
			foreach (FrameworkElement frameworkElement in this.m_selectedElements)
			{
				if (frameworkElement.Parent is LineNode)
				{
					Path path = new Path();
					LineGeometry lineGeometry = new LineGeometry((frameworkElement.Parent as LineNode).startPoint, (frameworkElement.Parent as LineNode).endPoint);
					path.Data = lineGeometry;
					this.selectedBorder = new TeachingSelectedBorder(path);
					this.selectedBorder.SelectedBorderAction = new Action<EnumState>(this.SelectedBorderEvent);
					lineBorderSet = true;
				}
                if (frameworkElement.Parent is ArrowNode)
                {
                    Path path = new Path();
                    LineGeometry lineGeometry = new LineGeometry((frameworkElement.Parent as ArrowNode).startPoint, (frameworkElement.Parent as ArrowNode).endPoint);
                    path.Data = lineGeometry;
                    this.selectedBorder = new TeachingSelectedBorder(path);
                    this.selectedBorder.SelectedBorderAction = new Action<EnumState>(this.SelectedBorderEvent);
                    lineBorderSet = true;
                }
            }
            if (!lineBorderSet)
            {
                this.selectedBorder = new TeachingSelectedBorder(null);
                this.selectedBorder.SelectedBorderAction = new Action<EnumState>(this.SelectedBorderEvent);
            }
            // One element: the strokes, the element and the union bounds are pushed to the border
            // on the tool canvas.
            if (this.m_selectedElements.Count == 1 && unionRect != Rect.Empty)
            {
				this.selectedBorder.SetSelectedStrokes(collection);
				this.selectedBorder.SetSelectedElements(this.m_selectedElements);
				this.selectedBorder.SetBorderSize(unionRect, this.curPageNode.toolCanvas);
            }
            // Several elements: the current border's visual is removed from the tool canvas and
            // replaced by a fresh border without a path, so a multi-selection never keeps a
            // line-style border.
            if (this.m_selectedElements.Count > 1 && unionRect != Rect.Empty)
            {
				this.curPageNode.toolCanvas.Children.Remove(this.selectedBorder.m_selectedBorder);
                this.selectedBorder = new TeachingSelectedBorder(null);
                this.selectedBorder.SelectedBorderAction = new Action<EnumState>(this.SelectedBorderEvent);
				this.selectedBorder.SetSelectedStrokes(collection);
				this.selectedBorder.SetSelectedElements(this.m_selectedElements);
				this.selectedBorder.SetBorderSize(unionRect, this.curPageNode.toolCanvas);
            }
            ElementSelectorCommand.GetInstance().VisibilityVisibleHierarchy();
            // Strokes decide the menu first: one stroke gives the stroke options and several give
            // MultiSelect. The border is filled again here because the blocks above run only when
            // elements were found.
            if (collection.Count > 0)
            {
                this.IsStrokes = true;
                this.IsElements = true;
                this.selectedBorder.SetSelectedStrokes(collection);
                this.selectedBorder.SetSelectedElements(this.m_selectedElements);
                this.selectedBorder.SetBorderSize(unionRect, this.curPageNode.toolCanvas);
                if (collection.Count == 1)
                {
                    ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Strokes);
                }
                else
                {
                    ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.MultiSelect);
                }
                selected = true;
            }
            else if (this.m_selectedElements.Count > 0)
            {
                if (this.m_selectedElements.Count == 1)
                {
                    // A single element picks its option set by type. A ShapeBase or Path whose
                    // parent is a LineNode shows line options and other shapes show form options.
                    // An image whose Name contains Chemistry gets the chemistry options.
                    foreach (var m_selectedElement in this.m_selectedElements)
                    {
                        if (m_selectedElement is ShapeBase || m_selectedElement is Path)
                        {
                            if (m_selectedElement.Parent is LineNode)
                                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Line);
                            else
                                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Form);
                        }
                        else if (m_selectedElement is ImageNode)
                        {
                            var imgNode = m_selectedElement as ImageNode;
                            if (imgNode.Name.Contains("Chemistry"))//Chemistry
                            {
                                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Chemistry);
                            }
                            else
                            {
                                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Image);
                            }
                        }
                        else if (m_selectedElement is TextBoxNode)
                        {
                            TextBoxNode textItem = m_selectedElement as TextBoxNode;
                            // SelectText ends up holding the last non-empty Run across all
                            // paragraphs, because each match overwrites the previous one. Runs
                            // that are empty or hold only a line break are skipped.
                            List<Block> blocks = textItem.richTextBox.Document.Blocks.ToList();
                            foreach (var item in blocks)
                            {
                                if (item is Paragraph)
                                {
                                    Paragraph para = item as Paragraph;
                                    foreach (var inline in para.Inlines)
                                    {
                                        if (inline is Run)
                                        {
                                            Run run = inline as Run;
                                            if (run.Text != "" && run.Text != "\r\n")
                                            {
                                                ElementSelectorCommand.GetInstance().SelectText = run.Text;
                                            }
                                        }
                                    }
                                }
                            }
                            ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Text);
                        }
                        else if (m_selectedElement is TextTableNode)
                        {
                            ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Text);
                        }
                        else if (m_selectedElement is AudioNode)
                        {
                            ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.VoiceFrequency);
                        }
                        else if (m_selectedElement is VideoNode)
                        {
                            var video = m_selectedElement as VideoNode;
                            // A video whose toolbar is showing sets no option set at all.
                            if (!video.isToolbar)
                            {
                                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Video);
                                this.IsElements = false;
                            }
                        }
                        else if (m_selectedElement is OfficefileNode)
                        {
                            ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.MultiSelect);
                        }
                        else if (m_selectedElement is FormulasNode)
                        {
                            ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.Formulas);
                        }
                    }
                }
                else
                {
                    ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.MultiSelect);
                }
                selected = true;
            }

            // When strokes and elements are selected together, this overrides the choices above:
            // options become MultiSelect, the hierarchy view is hidden and both flags reset to
            // false.
            if (collection.Count > 0 && this.m_selectedElements.Count > 0)
            {
                ElementSelectorCommand.GetInstance().VisibilityHierarchy();
                ElementSelectorCommand.GetInstance().IsSelectOptions(true, MenuToolEnum.SelectOptionsEnum.MultiSelect);
                this.IsStrokes = false;
                this.IsElements = false;
            }
            if (collection.Count == 0 && this.m_selectedElements.Count == 0)
            {
                ElementSelectorCommand.GetInstance().VisibilityHierarchy();
            }
			// A selected video in full screen clears the border and rectangle again, but the
			// method still returns true.
			foreach (var m_selectedElement in this.m_selectedElements)
			{
				if (m_selectedElement is VideoNode)
				{
                    VideoNode video = m_selectedElement as VideoNode;
					if (video.m_IsFullScreen)
					{
                        this.ClearSelectedBorder();
                        this.ClearSelectedRectangle();
					}
				}
			}
			return selected;
		}

		private void RemoveSelectionRectangle()
		{
			for (int i = 0; i < this.curPageNode.cacheLayer.Children.Count; i++)
			{
				UIElement uielement = this.curPageNode.cacheLayer.Children[i];
                if (uielement is SelectionRectangle)
                {
                    this.curPageNode.cacheLayer.Children.Remove(uielement);
                }
            }
        }

        /// <summary>
        ///  清除边框选择
        /// </summary>
        public void ClearSelectedBorder()
        {
			if (this.selectedBorder != null)
            {
                this.selectedBorder.Clear();
            }
        }

        /// <summary>
        ///  清除手势选择
        /// </summary>
        public void ClearSelectedRectangle()
        {
            // Only the stored m_selectionRectangle is removed here; RemoveSelectionRectangle
            // removes any other SelectionRectangle children.
            if (this.m_selectionRectangle != null)
            {
                if (this.curPageNode.cacheLayer.Children.Contains(this.m_selectionRectangle))
                    this.curPageNode.cacheLayer.Children.Remove(this.m_selectionRectangle);
            }
        }

		/// <summary>
		/// 教学功能的一系列操作
		/// </summary>
		public void TeachingModelOperate(TouchPressedData data)
		{
            // Single entry point for touch phases. Move is passed with IsBoard set, so gesture
            // erasing uses the contact size; any other state value is ignored.
            switch (data.state)
            {
                case EnumState.Down:
                    {
						this.TeachingModelDown(data);
                    }
                    break;
                case EnumState.Move:
                    {
						this.TeachingModelMove(data, true);
                    }
                    break;
                case EnumState.Up:
					{
						this.TeachingModelUp(data);
                    }
                    break;
            }
        }

        #region 触屏
        /// <summary>
		/// DOWN
		/// </summary>
		public void TeachingModelDown(TouchPressedData data)
        {
            // While the page reports an active gesture, the whole touch path is skipped, here and
            // in Move and Up alike.
            if (PageManager.GetInstance().curPageNode.GetGestureState())
            {
                return;
            }
            this.ClearSelectedBorder();
            MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
            TeachingToolCommand.GetInstance().ClosePopup();
            // Every mode starts from this anchor; box selection and the eraser rectangles measure
            // from it.
            this.m_startPoint = data.point;
			// data.state is written back so that SelectElement(TouchPressedData), which switches
			// on it, sees this handler's phase even when the handler is called directly.
			data.state = EnumState.Down;
			switch (FullScreenManager.GetInstance().state)
			{
			case EnumTeachingType.Select:
				this.SelectElement(data);
				break;
			case EnumTeachingType.PointEraser:
				// Snapshot taken before erasing so that Up can record the erase for undo.
				// ObjectEraser takes no snapshot and records nothing on Up.
				m_stroke = this.curPageNode.cacheLayer.Strokes.Clone();
				this.GestureEraserSS(new Size(this.eraserSize, this.eraserSize/7*9), data.point);
				this.curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(this.eraserSize, this.eraserSize/7*9);
                break;
			case EnumTeachingType.ObjectEraser:
                this.curPageNode.cacheLayer.EditingMode = InkCanvasEditingMode.EraseByStroke;
                this.GestureEraserSS(new Size(this.eraserSize, this.eraserSize / 7 * 9), data.point);
                this.curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(this.eraserSize, this.eraserSize / 7 * 9);
                break;
			case EnumTeachingType.GuestureEraser:
				// Ink still on the drawing layer is first moved into the cache layer, because
				// gesture erasing acts only on cache-layer strokes; the snapshot then includes
				// that ink.
				FullScreenManager.GetInstance().teachingPageNode.AddStrokesToCache();
                m_stroke = this.curPageNode.cacheLayer.Strokes.Clone();
                this.GestureEraser(new Size(this.eraserSize, this.eraserSize/7*9), data.point);
                this.curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(this.eraserSize, this.eraserSize / 7 * 9);
                break;
			case EnumTeachingType.MultiGuestureEraser:
				// Unlike GuestureEraser, no ink is moved in from the drawing layer first.
				m_stroke = this.curPageNode.cacheLayer.Strokes.Clone();
                this.GestureEraser(new Size(this.eraserSize, this.eraserSize / 7 * 9), data.point);
                this.curPageNode.cacheLayer.EraserShape = new RectangleStylusShape(this.eraserSize, this.eraserSize / 7 * 9);
                break;
			case EnumTeachingType.Roam:
                Roaming(data.state, data.point);
				break;
			}
		}

		/// <summary>
		/// Move
		/// </summary>
		public void TeachingModelMove(TouchPressedData data, bool IsBoard = false)
		{
            if (PageManager.GetInstance().curPageNode.GetGestureState())
            {
                return;
            }
			data.state = EnumState.Move;
			switch (FullScreenManager.GetInstance().state)
			{
			case EnumTeachingType.Select:
				this.SelectElement(data);
				break;
			case EnumTeachingType.PointEraser:
                // Both cache erasers move and resize the outline at eraserSize by eraserSize / 7 *
                // 9; IsBoard does not affect them.
                this.ChangeEraserSizeSS(new Size(this.eraserSize, this.eraserSize / 7 * 9), data.point);
				break;
			case EnumTeachingType.ObjectEraser:
                this.ChangeEraserSizeSS(new Size(this.eraserSize, this.eraserSize / 7 * 9), data.point);
                try
                {
                    // Removes every cache child whose placed rectangle, built from InkCanvas Left
                    // and Top and the actual size, meets rectEraser. After a removal the index
                    // steps back so that the element moving into that slot is also checked.
                    // Rectangles, including m_cacheEraserShape itself, are skipped. Any exception
                    // is logged and ends the scan.
                    for (int index = 0; index < this.curPageNode.cacheLayer.Children.Count; index++)
                    {
                        FrameworkElement item = (this.curPageNode.cacheLayer.Children[index] as FrameworkElement);
                        if (item is Rectangle)
                        { }
                        else
                        {
                            Rect itemRect = new Rect(InkCanvas.GetLeft(item), InkCanvas.GetTop(item), item.ActualWidth, item.ActualHeight);
                            if (itemRect.IntersectsWith(this.rectEraser))
                            {
                                this.curPageNode.cacheLayer.Children.Remove(item);
                                index--;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.Message);
                }
				break;
			case EnumTeachingType.GuestureEraser:
                // With IsBoard, as TeachingModelOperate passes it, the touch's own contact size
                // drives the eraser; otherwise the fixed eraserSize proportions are used.
                if (IsBoard)
                    this.ChangeEraserSize(data.size, data.point);
                else
				    this.ChangeEraserSize(new Size(this.eraserSize, this.eraserSize/7*9), data.point);
				break;
			case EnumTeachingType.MultiGuestureEraser:
				// A contact wider than 150 is replaced by 150 by 189. Narrower contacts pass
				// through unchanged, whatever their height.
				Size size = data.size;
				if (size.Width > 150.0)
				{
					size = new Size(150, 189);
				}
				this.ChangeEraserSize(size, data.point);
				break;
			case EnumTeachingType.Roam:
                Roaming(data.state, data.point);
				break;
			}
		}

		/// <summary>
		/// UP
		/// </summary>
		public void TeachingModelUp(TouchPressedData data)
        {
            if (PageManager.GetInstance().curPageNode.GetGestureState())
            {
                return;
            }
            data.state = EnumState.Up;
			switch (FullScreenManager.GetInstance().state)
			{
			case EnumTeachingType.Select:
				this.SelectElement(data);
				break;
			case EnumTeachingType.PointEraser:
                this.curPageNode.cacheLayer.Children.Remove(this.m_cacheEraserShape);
				// Records the snapshot taken on Down as a delete action; the outline was removed
				// from the cache layer just before.
				if (m_stroke != null )
                {
                    TeachingToolCommand.GetInstance().RecorderCollection(null, EnumElementActionType.Dele, null, m_stroke);
                }
				break;
			case EnumTeachingType.ObjectEraser:
                this.curPageNode.cacheLayer.Children.Remove(this.m_cacheEraserShape);
                break;
			case EnumTeachingType.GuestureEraser:
				this.StopGuestureEraser();
				if (m_stroke != null)
				{
					TeachingToolCommand.GetInstance().RecorderCollection(null, EnumElementActionType.Dele, null, m_stroke);
				}
				break;
			case EnumTeachingType.MultiGuestureEraser:
				this.StopMulGuestureEraser();
				if (m_stroke != null)
				{
					TeachingToolCommand.GetInstance().RecorderCollection(null, EnumElementActionType.Dele, null, m_stroke);
				}
				break;
			case EnumTeachingType.Roam:
                Roaming(data.state, data.point);
                break;
		    }
		    // Runs for every state once the gesture check has passed, so leftover eraser outlines
		    // and the stored selection rectangle are cleared after each such up.
		    this.ClearSelectedRectangle();
            this.ClearEraserShape();
        }
		#endregion

		/// <summary>
		/// 平移选中的元素
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="offsetX"></param>
		/// <param name="offsetY"></param>
		public void TranslateSelectedElements(Matrix matrix, double offsetX, double offsetY)
		{
			// These transform helpers forward to the current border, so a selection must have
			// created one first. Only TranslateElements creates a border without a path when none
			// exists, which lets Roaming and UnRoam pan without a selection.
			this.selectedBorder.TranslateSelectedElements(matrix, offsetX, offsetY);
		}

		/// <summary>
		/// 平移元素
		/// </summary>
		/// <param name="element"></param>
		/// <param name="offsetX"></param>
		/// <param name="offsetY"></param>
		public void TranslateElements(FrameworkElement element, double offsetX, double offsetY)
		{
			if (this.selectedBorder == null)
			{
				this.selectedBorder = new TeachingSelectedBorder(null);
			}
			this.selectedBorder.TranslateElements(element, offsetX, offsetY);
		}

		/// <summary>
		/// 缩放选中的元素
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		public void ScaleSelectedElements(Matrix matrix, double scaleX, double scaleY)
		{
			this.selectedBorder.ScaleSelectedElements(matrix, scaleX, scaleY);
		}

		/// <summary>
		/// 缩放元素
		/// </summary>
		/// <param name="element"></param>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		public void ScaleElements(FrameworkElement element, double scaleX, double scaleY, bool IsUndo)
		{
			Rect rect = Rect.Empty;
			this.selectedBorder.ScaleElements(element, out rect, scaleX, scaleY, IsUndo);
		}

		/// <summary>
		/// 旋转
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="angle"></param>
		public void Rotateform(Matrix matrix, double angle)
		{
			this.selectedBorder.RoateSelectedElements(matrix, angle);
		}

		/// <summary>
		/// 保存状态到撤销重做堆栈
		/// </summary>
		/// <param name="tran">平移值</param>
		/// <param name="scale">缩放值</param>
		/// <param name="angle">旋转角度</param>
		public void AddFullHistory(Vector tran, Vector scale, double angle)
		{
			this.selectedBorder.AddFullHistory(tran, scale, angle);
		}

		/// <summary>
		///   将墨条添加到缓存层中
		/// </summary>
		public void AddStrokesToCache()
		{
            // Moves all ink from the active drawing layer into the cache layer. The existing cache
            // strokes are recorded as an add action before the new ink goes in; then the drawing
            // ink is copied over and cleared. With no drawing ink, nothing is recorded.
            if (this.drawingLayer.Strokes.Count > 0)
            {
                InkCanvas cacheLayer = this.curPageNode.cacheLayer;
				TeachingToolCommand.GetInstance().RecorderCollection(null, EnumElementActionType.Add, null, cacheLayer.Strokes.Clone());
                StrokeCollection drawingStrokes = this.drawingLayer.Strokes.Clone();
				cacheLayer.Strokes.Add(drawingStrokes);
				this.drawingLayer.Strokes.Clear();
            }
        }

        /// <summary>
        ///   选择元素
        /// </summary>
        /// <param name="element"></param>
        public void SelectElement(FrameworkElement element)
        {
            this.ClearSelectedBorder();
            this.ClearSelectedRectangle();
            // A clicked Path stands for its parent shape, so the parent is selected instead.
            if (element is Path)
            {
                element = (element as Path).Parent as FrameworkElement;
            }
            // Bounds use the set Width and Height rather than the rendered size. If no border
            // exists yet, the clears above still run but nothing is selected.
            double left = InkCanvas.GetLeft(element);
            double top = InkCanvas.GetTop(element);
            Rect rect = new Rect(left, top, element.Width, element.Height);
            if (this.selectedBorder != null)
            {
                this.selectedBorder.SetBorderSize(rect, this.curPageNode.toolCanvas);
                this.selectedBorder.ClearSelectedStrokes();
                this.selectedBorder.SetSelectedElements(new List<FrameworkElement>
				{
					element
				});
            }
        }

        /// <summary>
        ///   触摸结束事件
        /// </summary>
        public void OnManipulationCompleted()
        {
            this.selectedBorder.touchDown = false;
        }

        public void RecontionText(ref List<List<Point>> listPoint, bool _flag)
        {
            // Without an available engine the caller's point list is still emptied, so those
            // strokes are dropped.
            if (!DrawView_CommonLib.CommonMethod.IsCanEngine())
            {
                listPoint.Clear();
                return;
            }
            try
            {
                // Works in two passes. The first counts all points to size the flat X and Y
                // arrays. The second copies each stroke into its own arrays for the recognizer
                // input and into the flat arrays used for placement. An empty list reaches Min on
                // an empty array, which throws and is logged by the catch below.
                int totalPointNum = 0;
                for (int iIndex = 0; iIndex < listPoint.Count; iIndex++)
                {
                    totalPointNum += listPoint[iIndex].Count();
                }
                float[] allXPoint = new float[totalPointNum];
                float[] allYPoint = new float[totalPointNum];
                totalPointNum = 0;
                for (int iIndex = 0; iIndex < listPoint.Count; iIndex++)
                {
                    float[] x = new float[listPoint[iIndex].Count];
                    float[] y = new float[listPoint[iIndex].Count];
                    List<Point> liPoint = listPoint[iIndex];
                    for (int jIndex = 0; jIndex < liPoint.Count; jIndex++)
                    {
                        x[jIndex] = (float)liPoint[jIndex].X;
                        y[jIndex] = (float)liPoint[jIndex].Y;
                        allXPoint[totalPointNum] = (float)liPoint[jIndex].X;
                        allYPoint[totalPointNum] = (float)liPoint[jIndex].Y;
                        totalPointNum += 1;
                    }
                    input.AddStroke(x, y);
                }
                // The list is passed by ref and is emptied once its strokes are in the recognizer
                // input.
                listPoint.Clear();
                ConfigureCandidateListProduction(recognizer);
                recognizer.Run();
                gardetix.text.RecognitionResult result = recognizer.GetResult();
                gardetix.text.CandidateIterator candidates = result.Candidates;
                // A new box starts when the ink lies wholly below the previous block's largest Y,
                // wholly above its smallest Y, begins left of its left edge, or when _flag forces
                // it; otherwise the text is appended. Example: after a block spanning Y 100 to 160
                // from X 50, ink spanning Y 110 to 150 from X 80 is appended, while ink starting
                // at X 40 opens a new box.
                if ((allYPoint.Min() > this.txtTop || allYPoint.Max() < this.txtBottom || allXPoint.Min() < this.txtLeft) || _flag)
                {
                    // The bounds change only when a new box starts, so appended ink does not widen
                    // them.
                    this.txtLeft = allXPoint.Min();
                    this.txtTop = allYPoint.Max();
                    this.txtBottom = allYPoint.Min();
                    TextBoxNode textBoxNode = new TextBoxNode();
                    textBoxNode.richTextBox.SetValue(TextElement.ForegroundProperty, FullScreenManager.GetInstance().pageDrawing.penColor);
                    textBoxNode.IsEnabled = false;
                    textBoxNode.richTextBox.AppendText(candidates.GetLabel());
                    // Font size is 80% of the ink height: ink from Y 100 to 160 gives 48. The box
                    // is placed at the leftmost X, 15 above the smallest Y.
                    textBoxNode.richTextBox.FontSize = (allYPoint.Max() - allYPoint.Min()) * 0.8;
                    textBoxNode.richTextBox.Document.TextAlignment = TextAlignment.Left;
                    textBoxNode.VerticalAlignment = VerticalAlignment.Top;
                    textBoxNode.HorizontalAlignment = HorizontalAlignment.Left;
                    this.curPageNode.cacheLayer.Children.Add(textBoxNode);
                    InkCanvas.SetLeft(textBoxNode, (double)allXPoint.Min());
                    InkCanvas.SetTop(textBoxNode, (double)(allYPoint.Min() - 15));
                    this.m_curOoperateTxt = textBoxNode;
                }
                else
                {

                    this.m_curOoperateTxt.richTextBox.AppendText(candidates.GetLabel());
                }
                // The box is sized from its whole document text, not just the new label, plus 20
                // in each direction.
                TextRange textRange = new TextRange(this.m_curOoperateTxt.richTextBox.Document.ContentStart, this.m_curOoperateTxt.richTextBox.Document.ContentEnd);
                string candidate = textRange.Text;
                Size size2 = this.MeasureString(candidate);
                this.m_curOoperateTxt.Height = size2.Height + 20.0;
                this.m_curOoperateTxt.Width = size2.Width + 20.0;

                this.m_curTime = System.DateTime.Now.Ticks;
                this.m_firstTime = true;
                Console.WriteLine();
                // Candidates and result are disposed and the input cleared, so the next call
                // starts with an empty input.
                candidates.Dispose();
                result.Dispose();
                input.Clear(false);

            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message.ToString());
            }
        }

        private Size MeasureString(string candidate)
		{
            // Measures with the current box's rich-text font family, style, weight, stretch and
            // size in the current culture; the brush does not affect the size.
            var formattedText = new FormattedText(
            candidate,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new Typeface(this.m_curOoperateTxt.richTextBox.FontFamily, this.m_curOoperateTxt.richTextBox.FontStyle, this.m_curOoperateTxt.richTextBox.FontWeight, this.m_curOoperateTxt.richTextBox.FontStretch),
            this.m_curOoperateTxt.richTextBox.FontSize,
            Brushes.Black,
            new NumberSubstitution());

            return new Size(formattedText.Width, formattedText.Height);
		}

        private static void ConfigureCandidateListProduction(gardetix.text.Recognizer recognizer)
        {
            System.Diagnostics.Debug.Assert(recognizer != null, "recognizer is null");
            // Each of the character, word and text candidate lists is capped at 5 entries, and
            // RecontionText reads one label from the candidate iterator.
            recognizer.CharacterCandidateListSize = 5;
            recognizer.WordCandidateListSize = 5;
            recognizer.TextCandidateListSize = 5;
            recognizer.DiscardCaseVariations = true;
            recognizer.EnableAlienCharacters = true;
        }
        public void LoadLangeRes(gardetix.engine.Engine engine, gardetix.text.StructuredInputRecognizer recognizer, string flag)
        {
            gardetix.text.Resource resource = null;
            gardetix.text.Resource res = null;
            // The flag selects one of five locale folders under Resource/handTxt in the
            // application base directory. Any other value falls back to en_US. Each folder
            // supplies two resources.
            switch (flag)
            {
                case "zh_CN":
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/zh_CN/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/zh_CN/lk.res") as gardetix.text.Resource;
                    break;
                case "zh_TW":
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/zh_TW/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/zh_TW/lk.res") as gardetix.text.Resource;
                    break;
                case "en_US":
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_US/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_US/lk.res") as gardetix.text.Resource;
                    break;
                case "ja_JP":
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/ja_JP/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/ja_JP/lk.res") as gardetix.text.Resource;
                    break;
                case "en_IN":
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_IN/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_IN/lk.res") as gardetix.text.Resource;
                    break;
                default:
                    resource = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_US/handTXT.res") as gardetix.text.Resource;
                    res = gardetix.engine.EngineObject.Load(engine, AppDomain.CurrentDomain.BaseDirectory + @"Resource/handTxt/en_US/lk.res") as gardetix.text.Resource;
                    break;
            }

            // handTXT.res is attached before lk.res, and each local resource handle is disposed
            // right after it is attached.
            recognizer.Attach(resource);
            resource.Dispose();

            recognizer.Attach(res);
            res.Dispose();
        }

        #region 元素移动等操作

		/// <summary>
		/// 释放绑定操作 
		/// </summary>
		public void DeleteAction()
		{
            // Clears the six static MoveThumb and ScaleThumb hooks, which are shared by every
            // thumb and so by every TeachingPageNode.
            MoveThumb.MoveDragStartedAction = null;
			MoveThumb.MoveDragDeltaAction = null;
			MoveThumb.MoveDragCompletedAction = null;
			ScaleThumb.ScaleDragStartedAction = null;
			ScaleThumb.ScaleDragDeltaAction = null;
			ScaleThumb.ScaleDragCompletedAction = null;
        }

		/// <summary>
		/// 绑定相关的移动和缩放
		/// </summary>
		public void InsertAction()
        {
			// DeleteAction has just set every hook to null, so each null check passes and +=
			// simply assigns this instance's handler. The most recent InsertAction call owns all
			// the thumbs.
			this.DeleteAction();
			if (MoveThumb.MoveDragStartedAction == null)
            {
				MoveThumb.MoveDragStartedAction += MoveDragStarted;
            }
			if (MoveThumb.MoveDragDeltaAction == null)
            {
				MoveThumb.MoveDragDeltaAction += MoveDragDelta;
            }
			if (MoveThumb.MoveDragCompletedAction == null)
            {
				MoveThumb.MoveDragCompletedAction += MoveDragCompleted;
            }
            //缩放控制柄
            if (ScaleThumb.ScaleDragStartedAction == null)
            {
				ScaleThumb.ScaleDragStartedAction += ScaleDragStarted;
            }
            if (ScaleThumb.ScaleDragDeltaAction == null)
            {
				ScaleThumb.ScaleDragDeltaAction += ScaleDragDelta;
            }
            if (ScaleThumb.ScaleDragCompletedAction == null)
            {
				ScaleThumb.ScaleDragCompletedAction += ScaleDragCompleted;
            }
        }

        private void MoveDragStarted(object obj, DragStartedEventArgs e)
        {
            // The offsets are reset at drag start because MoveDragDelta adds to them and
            // MoveDragCompleted checks them to decide whether anything moved.
            this.selectedBorder.m_offsetX = 0.0;
            this.selectedBorder.m_offsetY = 0.0;
        }

		private void MoveDragDelta(object obj, DragDeltaEventArgs e)
        {
            // During the drag the border drops to 0.001 opacity and the hierarchy view is hidden.
            // Each delta is treated as a step since the last one: it is applied to every element
            // and to the strokes, and added to m_offsetX and m_offsetY.
            this.selectedBorder.m_selectedBorder.Opacity = 0.001;
            ElementSelectorCommand.GetInstance().VisibilityHierarchy();
            foreach (var rect in this.selectedBorder.selectedElements)
            {
				this.TranslateElements(rect, e.HorizontalChange, e.VerticalChange);
            }
            if (this.selectedBorder.selectedStrokes != null)
            {
                // In WPF, default(Matrix) is the identity, so Translate yields a pure shift.
                Matrix transformMatrix = default(Matrix);
				transformMatrix.Translate(e.HorizontalChange, e.VerticalChange);
				this.selectedBorder.selectedStrokes.Transform(transformMatrix, false);
			}
			this.selectedBorder.m_offsetX += e.HorizontalChange;
			this.selectedBorder.m_offsetY += e.VerticalChange;
			this.selectedBorder.TranslateSelectedBorder(e.HorizontalChange, e.VerticalChange);
		}

		private void MoveDragCompleted(object obj, DragCompletedEventArgs e)
        {
			// A drag that ends where it started records nothing. Otherwise lines and arrows get
			// their border content rebuilt from their new end points before the move is committed
			// and the hierarchy recalculated.
			if (this.selectedBorder.m_offsetX != 0.0 || this.selectedBorder.m_offsetY != 0.0)
			{
				foreach (var rect in this.selectedBorder.selectedElements)
				{
					if (rect.Parent is LineNode || rect.Parent is ArrowNode)
					{
						this.ScaleSelectedLineTool(this.selectedBorder.m_selectedBorder, rect.Parent as ShapeBase);
					}

				}
				this.selectedBorder.TranslateCompleted();
				ElementSelectorCommand.GetInstance().recalculationHierarchy();
			}
        }

		private void ScaleDragStarted(object obj, DragStartedEventArgs e)
        {
            // With SelectedBorderEvent wired, Down sets the global state to SelectDrag for the
            // length of the scale.
            if (this.selectedBorder.SelectedBorderAction != null)
            {
				this.selectedBorder.SelectedBorderAction(EnumState.Down);
			}
			this.selectedBorder.m_offsetX = 0.0;
			this.selectedBorder.m_offsetY = 0.0;
		}

		private void ScaleDragDelta(object obj, DragDeltaEventArgs e)
        {
            // Unlike MoveDragDelta, each delta here is taken as the total since drag start. The
            // change applied is the difference from the previous value stored in m_offsetX and
            // m_offsetY, which then receive the new total. Example: reports of 3, 7 and 10 apply
            // steps of 3, 4 and 3.
            this.selectedBorder.m_selectedBorder.Opacity = 0.001;
            ScaleThumb scaleThumb = obj as ScaleThumb;
            ElementSelectorCommand.GetInstance().VisibilityHierarchy();
            foreach (var item in this.selectedBorder.selectedElements)
            {
				if (item.Parent is LineNode)
                {
                    // Lines and arrows move the end chosen by the thumb's horizontal alignment,
                    // and lines also pass their endTopStyle. Office file nodes are left unscaled;
                    // everything else goes through SelectToolManager.Scale with both alignments.
                    var state = (item.Parent as LineNode).endTopStyle;
                    (item.Parent as LineNode).ChangeLineNode(scaleThumb.HorizontalAlignment, e.HorizontalChange - this.selectedBorder.m_offsetX, e.VerticalChange - this.selectedBorder.m_offsetY, state);
				}
                else if (item.Parent is ArrowNode)
                {
                    (item.Parent as ArrowNode).ChangeArrowNode(scaleThumb.HorizontalAlignment, e.HorizontalChange - this.selectedBorder.m_offsetX, e.VerticalChange - this.selectedBorder.m_offsetY);
                }
                else if (item is OfficefileNode)
                {
                    continue;
                }
                else
                {
					SelectToolManager.GetInstance().Scale(item, e.HorizontalChange - this.selectedBorder.m_offsetX, e.VerticalChange - this.selectedBorder.m_offsetY, scaleThumb.HorizontalAlignment, scaleThumb.VerticalAlignment);
				}
            }
			// Strokes are scaled only when the border holds at least one.
			if (this.selectedBorder.selectedStrokes != null && this.selectedBorder.selectedStrokes.Count > 0)
			{
				this.selectedBorder.ScaleStrokes(e.HorizontalChange - this.selectedBorder.m_offsetX, e.VerticalChange - this.selectedBorder.m_offsetY, scaleThumb.HorizontalAlignment, scaleThumb.VerticalAlignment);
			}
			this.selectedBorder.m_HorizontalAlignment = scaleThumb.HorizontalAlignment;
			this.selectedBorder.m_VerticalAlignment = scaleThumb.VerticalAlignment;
			this.selectedBorder.m_offsetX = e.HorizontalChange;
			this.selectedBorder.m_offsetY = e.VerticalChange;
		}

		private void ScaleDragCompleted(object obj, DragCompletedEventArgs e)
        {
			// A scale with no net change skips the commit, but the Up notification below is sent
			// either way, so the state returns to Select.
			if (this.selectedBorder.m_offsetX != 0.0 || this.selectedBorder.m_offsetY != 0.0)
			{
				this.selectedBorder.ScaleCompleted();
				foreach (var item in this.selectedBorder.selectedElements)
                {
					if (item.Parent is LineNode)
					{
						this.ScaleSelectedLineTool(this.selectedBorder.m_selectedBorder, item.Parent as ShapeBase);
					}
                    if (item.Parent is ArrowNode)
                    {
                        this.ScaleSelectedArrowTool(this.selectedBorder.m_selectedBorder, item.Parent as ShapeBase);
                    }
				}
                ElementSelectorCommand.GetInstance().recalculationHierarchy();
			}
            if (this.selectedBorder.SelectedBorderAction != null)
            {
				this.selectedBorder.SelectedBorderAction(EnumState.Up);
			}
        }

		private void ScaleSelectedLineTool(SelectContentControl tool, ShapeBase shape)
		{
            // Replaces the border's content with a line control running from the shape's start
            // point to its end point, styled with the shape's Default_line template, so the border
            // follows the line rather than a box. ScaleSelectedArrowTool below does the same for
            // arrows with the same template.
            TranslateLineControl translateLineControl = new TranslateLineControl();
            translateLineControl.data = new LineGeometry(shape.startPoint, shape.endPoint);
            translateLineControl.X2 = shape.endPoint.X;
            translateLineControl.Y2 = shape.endPoint.Y;
            translateLineControl.X1 = shape.startPoint.X;
            translateLineControl.Y1 = shape.startPoint.Y;
            translateLineControl.Template = (ControlTemplate)shape.FindResource("Default_line");
            tool.Content = translateLineControl;
		}

        private void ScaleSelectedArrowTool(SelectContentControl tool, ShapeBase shape)
        {
            TranslateLineControl translateLineControl = new TranslateLineControl();
            translateLineControl.data = new LineGeometry(shape.startPoint, shape.endPoint);
            translateLineControl.X2 = shape.endPoint.X;
            translateLineControl.Y2 = shape.endPoint.Y;
            translateLineControl.X1 = shape.startPoint.X;
            translateLineControl.Y1 = shape.startPoint.Y;
            translateLineControl.Template = (ControlTemplate)shape.FindResource("Default_line");
            tool.Content = translateLineControl;
        }
        #endregion
        /// <summary>
        ///   清除擦除框
        /// </summary>
        public void ClearEraserShape()
        {
            // The cache outline is removed only while a page is current, and the gesture outline
            // is looked for only on the pressure layer. If the pressure layer still has any
            // children afterwards, pressureDrawing.EraseClear is called.
            if (this.m_cacheEraserShape != null && this.curPageNode != null)
            {
                if (this.curPageNode.cacheLayer.Children.Contains(this.m_cacheEraserShape))
                    this.curPageNode.cacheLayer.Children.Remove(this.m_cacheEraserShape);
            }
            if (this.m_eraserShape != null)
            {
                if (FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer.Children.Contains(this.m_eraserShape))
                    FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer.Children.Remove(this.m_eraserShape);
            }
            if (FullScreenManager.GetInstance().m_fullSreenWin.PressureLayer.Children.Count>0)
            {
                FullScreenManager.GetInstance().pressureDrawing.EraseClear();
            }
        }

        /// <summary>
        /// 漫游
        /// </summary>
        public void Roaming(EnumState state, Point point)
        {
            switch (state)
            {
                case EnumState.Down:
                    startPoint = point;
                    break;
                case EnumState.Move:
                    movePoint = point;
                    // Each move shifts every cache child and stroke by the step since the previous
                    // point and adds that step to m_RoamPoint, which UnRoam later reverses.
                    // Example: moving from (100,100) to (110,95) shifts everything by (10,-5).
                    var offsetX = movePoint.X - startPoint.X;
                    var offsetY = movePoint.Y - startPoint.Y;
                    Matrix transformMatrix = default(Matrix);
                    foreach (var rect in curPageNode.cacheLayer.Children)
                    {
                        this.TranslateElements(rect as FrameworkElement, offsetX, offsetY);
                    }
                    transformMatrix.Translate(offsetX, offsetY);
                    curPageNode.cacheLayer.Strokes.Transform(transformMatrix, false);
                    startPoint = movePoint;
                    curPageNode.m_RoamPoint.X += offsetX;
                    curPageNode.m_RoamPoint.Y += offsetY;
                    break;
                case EnumState.Up:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 还原漫游
        /// </summary>
        public void UnRoam()
        {
            UnRoam(curPageNode);
        }

        /// <summary>
        /// 还原漫游
        /// </summary>
        public void UnRoam(PageNode page)
        {
            // Reverses all panning in one step by translating by the negated total in m_RoamPoint,
            // then resets it to zero; with no pan, nothing is touched. Example: m_RoamPoint
            // (30,-20) shifts content by (-30,20).
            var offsetX = -page.m_RoamPoint.X;
            var offsetY = -page.m_RoamPoint.Y;
            if (offsetX != 0 || offsetY != 0)
            {
                Matrix transformMatrix = default(Matrix);
                transformMatrix.Translate(offsetX, offsetY);
                page.cacheLayer.Strokes.Transform(transformMatrix, false);
                foreach (var rect in page.cacheLayer.Children)
                {
                    this.TranslateElements(rect as FrameworkElement, offsetX, offsetY);
                }
                page.m_RoamPoint = new Point(0, 0);
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        public void ZommOut()
        {
            // Content shrinks by 0.9091, about 1/1.1, while m_ShortCutScale, the factor that undoes
            // the zoom when the page leaves full screen, is multiplied by 1.1. One in and one out
            // leave the scale close to 1.0 but not exactly.
            var sclae = 0.9091;
            this.ScaleTransform(sclae);
            curPageNode.m_ShortCutScale *= 1.1;
        }

        /// <summary>
        /// 放大
        /// </summary>
        public void ZommIn()
        {
            // Two ZommIn calls grow content by 1.21 and divide m_ShortCutScale by 1.21.
            var sclae = 1.1;
            this.ScaleTransform(sclae);
            curPageNode.m_ShortCutScale /= 1.1;
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public void ScaleTransform(double scale)
        {
            // A scale of exactly 1 is skipped.
            if (scale != 1)
                this.ScaleTransform(scale, this.curPageNode);
        }

        /// <summary>
        /// 缩放
        /// </summary>
        public void ScaleTransform(double scale, PageNode page)
        {
            Matrix m = new Matrix();
            // Scaling is about the page center. With a 1920 by 1080 page and a scale of 1.1, the
            // corner (0,0) maps to (-96,-54).
            m.ScaleAt(scale, scale, page.pageWidth / 2.0, page.pageHeight / 2.0);

            MatrixTransform tr = new MatrixTransform
            {
                Matrix = m
            };
            try
            {
                // Only ShapeBase children are zoomed, through ShapeBaseZoom about the same center;
                // strokes take the matrix directly. Any exception is caught and dropped without
                // logging.
                foreach (FrameworkElement element in page.cacheLayer.Children)
                {
                    if (element is ShapeBase)
                    {
                        (element as ShapeBase).ShapeBaseZoom(scale, scale, page.pageWidth / 2.0, page.pageHeight / 2.0);
                    }
                }
                page.cacheLayer.Strokes.Transform(m, false);
            }
            catch
            {

            }
        }
        /// <summary>
        ///   移除选择区域
        /// </summary>
        public void RemoveSelect()
        {
            // Removes the Select trace from the cache layer if a gesture left it there.
            if (this.curPageNode.cacheLayer.Children.Contains(this._Polyline))
            {
                this.curPageNode.cacheLayer.Children.Remove(this._Polyline);
            }
        }

        /// <summary>
        ///  识别数学图形
        /// </summary>
        /// <returns></returns>
        private bool BeRecognitionShape()
        {
            try
            {
                bool exist = false;
                // Global geometric features are taken from the recorded stroke, turned into stroke
                // features and scored by the fuzzy rule machine; each rule result becomes a named
                // score. A null result list returns false.
                GlobalGeometricFeatureGenerator featuresGenerator = new GlobalGeometricFeatureGenerator();
                GlobalGeometricFeature globalFeature = featuresGenerator.LoadFrom(m_RecongPenStroke);
    
                // get stroke features base on the detected primitives
                StrokeFeaturesBase strokeFeaturesBase = new StrokeFeaturesBase();
                strokeFeaturesBase.ComputeFeatures(globalFeature);
                List<AI.Fuzzy.Library.RuleResult> listresult = LRSS.RecogniseMachine.Recognise(strokeFeaturesBase);
                if (listresult != null)
                {
                    AI.Fuzzy.Library.LRSS_SharpResult myResults = new AI.Fuzzy.Library.LRSS_SharpResult();
                    foreach (AI.Fuzzy.Library.RuleResult ruleResult in listresult)
                    {
                        myResults.Add(new AI.Fuzzy.Library.Sharp(ruleResult.FuzzyTermName, ruleResult.Value));
                    }
                    myResults.Sort();
                    //没有匹配规则则不进行比对
                    if (0 != myResults[0].value)
                    {
                        exist = ManageResult(myResults, m_RecongPenStroke, featuresGenerator);
                    }
                }
                // The stroke is cleared after a completed run, whether or not a shape was found.
                // If anything throws, false is returned and the stroke is left as it is.
                m_RecongPenStroke.Clear();
                return exist;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 处理模糊识别结果并返回处理结果
        /// </summary>
        /// <param name="recongizeResults">识别结果</param>
        /// <param name="penStroke"></param>
        /// <returns></returns>
        private bool ManageResult(AI.Fuzzy.Library.LRSS_SharpResult myResults, RecongPenStroke tRecongPenStroke, GlobalGeometricFeatureGenerator featuresGenerator)
        {
            //返回值
            bool bExist = true;
            //获取匹配度最高的模糊线性集名称
            string strResult = myResults[0].sharpName;
            // Only Line is acted on: it runs the projector lamp command, switches to the select
            // command and Select state, checks the select button, and returns true so the caller
            // makes no selection. Any other top result returns false.
            switch (strResult)
            {
                case "Line":
                    MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.ProjectorLampCommand);
                    TeachingToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.SelectCommand);
                    FullScreenManager.GetInstance().state = EnumTeachingType.Select;
                    TeachingToolCommand.GetInstance().m_teachingTool.btnSelect.IsChecked = true;
                    break;
                default:
                    bExist = false;
                    break;
            }
            return bExist;
        }
    }
}
