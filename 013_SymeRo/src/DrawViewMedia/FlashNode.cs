/*
 * Hosts a web browser showing the page at CloudAddress, placed on one of two parent kinds chosen
 * by comparing the parent's type name with fetched strings: InkCanvas attached Left/Top properties
 * are used for the first, Canvas ones for the second. The ScaleTransform overloads,
 * GestureTransform and UndoTransform resize the control with a floor of 100 on each side, move it,
 * and scale the private _bound rectangle alongside. Several of them reload the page afterwards.
 * While the current page is in edit mode, presses select the node through the attribute command.
 * Clone copies address, size, bound and position into a fresh node.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Input;
using DrawView_CommonLib;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using System.Runtime.CompilerServices;

namespace SymeRo.DrawViewMedia
{
	public partial class FlashNode : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ScaleTransform _scaleTransform;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TranslateTransform _translateTransform;

		/// <summary>
		/// Set from the constructor argument and reloaded as an absolute Uri after the flag-based
		/// rescales, which throw if it is not absolute.
		/// </summary>
		private string _Cloudaddress;

		private double _windWidth;

		private double _windHeight;

		/// <summary>
		/// windLeft and windTop are written by Clone and by the flag-based ScaleTransform overloads
		/// with the new position.
		/// </summary>
		private double _windLeft;

		private double _windTop;

		/// <summary>
		/// Scaled by the transform methods, but the public bound property does not read it; that
		/// property rebuilds a rectangle from the current position and size.
		/// </summary>
		private Rect _bound;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _filePath;

		public ScaleTransform scaleTransform
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._scaleTransform;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._scaleTransform = value;
			}
		}

		public TranslateTransform translateTransform
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._translateTransform;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._translateTransform = value;
			}
		}

		public string CloudAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._Cloudaddress;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._Cloudaddress = value;
            }
		}

		public double windWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._windWidth;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._windWidth = value;
            }
		}

		public double windHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._windHeight;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._windHeight = value;
            }
		}

		public double windLeft
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._windLeft;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._windLeft = value;
            }
		}

		public double windTop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._windTop;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._windTop = value;
            }
		}

		public Rect bound
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Parent must be set, since GetType on a null Parent throws; any parent whose name
				// differs from the first fetched name is read through Canvas.
				if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3382))
				{
					return new Rect
					{
						X = InkCanvas.GetLeft(this),
						Y = InkCanvas.GetTop(this),
						Width = this.Width,
						Height = this.Height
					};
				}
				return new Rect
				{
					X = Canvas.GetLeft(this),
					Y = Canvas.GetTop(this),
					Width = this.Width,
					Height = this.Height
				};
			}
		}

		public string filePath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._filePath;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._filePath = value;
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlashNode(string address)
		{
			// InitializeComponent has to run before Navigate so that m_WebBrowser exists.
			this.InitializeComponent();
			this.CloudAddress = address;
			this.m_WebBrowser.Navigate(address);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Touch_DownEvent(object sender, RoutedEventArgs e)
		{
			// Outside edit mode the press is left unhandled and passes on; in edit mode, marking
			// it handled stops other handlers from also acting on it.
			if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
			{
				ExcuteAttribuateCommand.GetInstance(null).SelectedElement(this);
				e.Handled = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
			{
				ExcuteAttribuateCommand.GetInstance(null).SelectedElement(this);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Reads the current position, adds the offsets and writes it back. For example, left 10
		/// with offsetX 5 becomes 15.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TranslateTransform(double offsetX, double offsetY)
		{
			double left = 0.0;
			double top = 0.0;
			CommonMethod.GetPosition(this, out left, out top);
			CommonMethod.SetPosition(this, left + offsetX, top + offsetY);
		}

		/// <summary>
		/// Size applies to this control, while position is read from and written to the flash
		/// argument. A flag of 0 multiplies the position by the scale and any other value divides
		/// it, so top 40 with scaleY 2 becomes 80 or 20.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScaleTransform(FlashNode flash, double scaleX, double scaleY, double flag)
		{
			this.Width = this.Width * scaleX;
			this.Height = this.Height * scaleY;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			double top = (flag == 0.0) ? (InkCanvas.GetTop(flash) * scaleY) : (InkCanvas.GetTop(flash) / scaleY);
			double left = (flag == 0.0) ? (InkCanvas.GetLeft(flash) * scaleX) : (InkCanvas.GetLeft(flash) / scaleX);
			this._bound = new Rect(left, top, this._bound.Width * scaleX, this._bound.Height * scaleY);
			InkCanvas.SetTop(flash, top);
			InkCanvas.SetLeft(flash, left);
			this.windTop = top;
			this.windLeft = left;
			this.m_WebBrowser.Navigate(new Uri(this.CloudAddress, UriKind.Absolute));
		}

		/// <summary>
		/// Takes the rectangle's size directly, applies the 100 floor, moves to rect.X/rect.Y, then
		/// rounds the size with Convert.ToInt32. Halves round to even (150.5 gives 150, 151.5 gives
		/// 152), and the result never drops below 100.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScaleTransform(Rect rect)
		{
			this.Width = rect.Width;
			this.Height = rect.Height;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			CommonMethod.SetPosition(this, rect.X, rect.Y);
			this.Width = Convert.ToInt32(this.Width);
			this.Height = Convert.ToInt32(this.Height);
		}

		/// <summary>
		/// Scales size and InkCanvas position by the ratio currentScale / originalScale, whatever
		/// the parent type. originalScale must be nonzero. For example, 1.5 over 1.0 turns width
		/// 200 into 300 and left 40 into 60.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScaleTransform(double currentScale, double originalScale)
		{
			this.Width = this.Width * currentScale / originalScale;
			this.Height = this.Height * currentScale / originalScale;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			double top = InkCanvas.GetTop(this) * currentScale / originalScale;
			double left = InkCanvas.GetLeft(this) * currentScale / originalScale;
			this._bound = new Rect(left, top, this._bound.Width * currentScale / originalScale, this._bound.Height * currentScale / originalScale);
			InkCanvas.SetTop(this, top);
			InkCanvas.SetLeft(this, left);
		}

		/// <summary>
		/// The position is first computed from Canvas values and then recomputed from InkCanvas
		/// values when the parent matches the first name. If the parent matches neither name, only
		/// the size changes, but the page still reloads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScaleTransform(double scaleX, double scaleY, double flag)
		{
			this.Width = this.Width * scaleX;
			this.Height = this.Height * scaleY;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			double top = (flag == 0.0) ? (Canvas.GetTop(this) * scaleY) : (Canvas.GetTop(this) / scaleY);
			double left = (flag == 0.0) ? (Canvas.GetLeft(this) * scaleX) : (Canvas.GetLeft(this) / scaleX);
			if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3382))
			{
				top = ((flag == 0.0) ? (InkCanvas.GetTop(this) * scaleY) : (InkCanvas.GetTop(this) / scaleY));
				left = ((flag == 0.0) ? (InkCanvas.GetLeft(this) * scaleX) : (InkCanvas.GetLeft(this) / scaleX));
				this._bound = new Rect(left, top, this._bound.Width * scaleX, this._bound.Height * scaleY);
				InkCanvas.SetTop(this, top);
				InkCanvas.SetLeft(this, left);
			}
			else if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7372))
			{
				this._bound = new Rect(left, top, this._bound.Width * scaleX, this._bound.Height * scaleY);
				Canvas.SetTop(this, top);
				Canvas.SetLeft(this, left);
			}
			this.m_WebBrowser.Navigate(new Uri(this.CloudAddress, UriKind.Absolute));
		}

		/// <summary>
		/// With IsUndo the same factors go to UndoTransform, which divides instead of multiplying.
		/// When the parent matches neither name, only the size changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
		{
			if (IsUndo)
			{
				this.UndoTransform(scaleX, scaleY);
				return;
			}
			this.Width = this.Width * scaleX;
			this.Height = this.Height * scaleY;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			// Shifting by half the lost size keeps the centre in place. Width 200 scaled by 0.5
			// gives 100, so offsetX is 200 × 0.5 / 2 = 50.
			double offsetX = this.Width / scaleX * (1.0 - scaleX) / 2.0;
			double offsetY = this.Height / scaleY * (1.0 - scaleY) / 2.0;
			if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3382))
			{
				double inkLeft = InkCanvas.GetLeft(this) + offsetX;
				double inkTop = InkCanvas.GetTop(this) + offsetY;
				this._bound = new Rect(inkLeft, inkTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
				InkCanvas.SetTop(this, inkTop);
				InkCanvas.SetLeft(this, inkLeft);
			}
			else if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7372))
			{
				double canvasLeft = Canvas.GetLeft(this) + offsetX;
				double canvasTop = Canvas.GetTop(this) + offsetY;
				this._bound = new Rect(canvasLeft, canvasTop, this._bound.Width * scaleX, this._bound.Height * scaleY);
				Canvas.SetTop(this, canvasTop);
				Canvas.SetLeft(this, canvasLeft);
			}
		}

		/// <summary>
		/// Reverses GestureTransform by dividing size and _bound by the factors and subtracting the
		/// centring offset from the position. Zero factors give infinite sizes, and a parent
		/// matching neither name leaves the position unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UndoTransform(double scaleX, double scaleY)
		{
			this.Width = this.Width / scaleX;
			this.Height = this.Height / scaleY;
			if (this.Width < 100.0)
			{
				this.Width = 100.0;
			}
			if (this.Height < 100.0)
			{
				this.Height = 100.0;
			}
			// The restored width is the width before the gesture. Restoring 100 to 200 gives
			// 200 × 0.5 / 2 = 50, the amount added by the gesture.
			double offsetX = this.Width * (1.0 - scaleX) / 2.0;
			double offsetY = this.Height * (1.0 - scaleY) / 2.0;
			if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3382))
			{
				double inkLeft = InkCanvas.GetLeft(this) - offsetX;
				double inkTop = InkCanvas.GetTop(this) - offsetY;
				this._bound = new Rect(inkLeft, inkTop, this._bound.Width / scaleX, this._bound.Height / scaleY);
				InkCanvas.SetTop(this, inkTop);
				InkCanvas.SetLeft(this, inkLeft);
			}
			else if (base.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7372))
			{
				double canvasLeft = Canvas.GetLeft(this) - offsetX;
				double canvasTop = Canvas.GetTop(this) - offsetY;
				this._bound = new Rect(canvasLeft, canvasTop, this._bound.Width / scaleX, this._bound.Height / scaleY);
				Canvas.SetTop(this, canvasTop);
				Canvas.SetLeft(this, canvasLeft);
			}
		}

		/// <summary>
		/// Copies from the flash argument rather than from this instance. The new node starts
		/// loading CloudAddress in its constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlashNode Clone(FlashNode flash)
		{
			FlashNode flashNode = new FlashNode(flash.CloudAddress);
			flashNode._bound = flash._bound;
			flashNode.Height = flash.Height;
			flashNode.Width = flash.Width;
			double left = 0.0;
			double top = 0.0;
			// The null check comes first so that GetType is never called on a missing parent. An
			// unparented node is read through InkCanvas attached properties, which return their
			// default when never set.
			if (flash.Parent == null || flash.Parent.GetType().Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(3382))
			{
				left = InkCanvas.GetLeft(flash);
				top = InkCanvas.GetTop(flash);
				InkCanvas.SetLeft(flashNode, left);
				InkCanvas.SetTop(flashNode, top);
			}
			else
			{
				left = Canvas.GetLeft(flash);
				top = Canvas.GetTop(flash);
				Canvas.SetLeft(flashNode, left);
				Canvas.SetTop(flashNode, top);
			}
			// windTop and windLeft are set to the copied position, so the clone records the same
			// place as its source.
			flashNode.windTop = top;
			flashNode.windLeft = left;
			return flashNode;
		}
	}
}
