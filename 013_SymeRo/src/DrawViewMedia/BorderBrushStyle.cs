/*
 * Keeps a border's color, dash type, width and corner radius, and derives from them the brush that
 * a border should be painted with. Setting the color, dash type or width rebuilds that brush
 * through GetBrushStyle, which either reuses the color brush for a solid line or wraps a dashed
 * rectangle outline in a DrawingBrush. Each setter then raises PropertyChanged, so bound views
 * re-read strokeBrush after any input that changes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using SymeRo.DrawViewPage;
using SymeRo;

namespace SymeRo.DrawViewMedia
{
   public class BorderBrushStyle : INotifyPropertyChanged
   {
      public event PropertyChangedEventHandler PropertyChanged;
      private Brush _strokeBrush = null;  //画笔
      private Brush _colorBrush = null;    //颜色画刷
      private DrawView_UIResource.EnumBorderType _strokeBorderType = DrawView_UIResource.EnumBorderType.EnumBorderType_None;   //笔触类型
      private double _strokeWidth;  //笔触大小
      private double _strokeCornerRadius;  //笔触圆角度率

      public Brush strokeBrush
      {
         get
         {
            return _strokeBrush;
         }
         set
         {
            _strokeBrush = value;
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null)
            {
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeBrush"));
            }
         }
      }

      public Brush colorBrush
      {
         get
         {
            return _colorBrush;
         }
         set
         {
            _colorBrush = value;
            // The change is reported under strokeBrush, because the derived brush is the value
            // that bindings need to refresh.
            GetBrushStyle();   //获取画刷风格
            if (PropertyChanged != null)
            {
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeBrush"));
            }
         }
      }

      public DrawView_UIResource.EnumBorderType strokeBorderType
      {
         get
         {
            return _strokeBorderType;
         }
         set
         {
            _strokeBorderType = value;
            GetBrushStyle();
            if (PropertyChanged != null)
            {
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeBrush"));
            }
         }
      }

      public double strokeWidth
      {
         get
         {
            return _strokeWidth;
         }
         set
         {
            _strokeWidth = value;
            // Width is reported both for itself and for the brush that was rebuilt from it.
            GetBrushStyle();
            if (PropertyChanged != null)
            {
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeWidth"));
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeBrush"));
            }
         }
      }

      public double strokeCornerRadius
      {
         get
         {
            return _strokeCornerRadius;
         }
         set
         {
            // The corner radius plays no part in the derived brush, so no rebuild happens here.
            _strokeCornerRadius = value;
            if (PropertyChanged != null)
            {
               this.PropertyChanged(this, new PropertyChangedEventArgs("strokeCornerRadius"));
            }
         }
      }

      /// <summary>
      /// The fields are assigned directly, bypassing the setters, so the brush is built once at the
      /// end and no events are raised.
      /// </summary>
      public BorderBrushStyle(DrawView_UIResource.EnumBorderType type, Brush brush, double width, double cornerRadius)
      {
         _strokeBorderType = type;
         _colorBrush = brush;
         _strokeWidth = width;
         _strokeCornerRadius = cornerRadius;
         GetBrushStyle();
      }

      /// <summary>
      /// 获取画刷风格
      /// </summary>
      private void GetBrushStyle()
      {
         // With zero width the previous _strokeBrush is kept; when called from the constructor
         // that means it stays null.
         if (_strokeWidth == 0)
            return;
         Pen pen = new Pen(_colorBrush, _strokeWidth);
         DashStyle dash = new DashStyle();
         DoubleCollection dashes=null;
         switch (_strokeBorderType)
         {
            case DrawView_UIResource.EnumBorderType.EnumBorderType_Dotted:
               // WPF scales dash values by the pen thickness, so with width 2 the ShortDash
               // pattern {2, 3} draws 4-unit dashes with 6-unit gaps.
               dashes = new DoubleCollection() { 0, 2 };
               break;
            case DrawView_UIResource.EnumBorderType.EnumBorderType_LongDash:
               dashes = new DoubleCollection() { 0, 2, 0, 2, 0, 3 };
               break;
            case DrawView_UIResource.EnumBorderType.EnumBorderType_DoubleDot_LongDash:
               dashes = new DoubleCollection() { 1, 2, 0, 3 };
               break;
            case DrawView_UIResource.EnumBorderType.EnumBorderType_ShortDash:
               dashes = new DoubleCollection() { 2, 3 };
               break;
            case DrawView_UIResource.EnumBorderType.EnumBorderType_DashDot:
               dashes = new DoubleCollection() { 5, 3, 1, 3, 1, 7 };
               break;
            default:
               // None, and any value without a case, gives a solid line, so the color brush is
               // used as it is.
               _strokeBrush = _colorBrush;
               return;
         }

         dash.Dashes = dashes;
         pen.DashStyle = dash;
         // The fixed 100x100 rectangle only carries the dashed outline; the pattern is painted as
         // the brush's content rather than by the target's own pen.
         RectangleGeometry rect = new RectangleGeometry(new Rect(100, 100, 100, 100));
         GeometryDrawing gd = new GeometryDrawing();
         gd.Pen = pen;
         gd.Geometry = rect;
         DrawingBrush db = new DrawingBrush(gd);
         _strokeBrush = db;
      }

   }
}
