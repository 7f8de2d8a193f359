using System.Windows.Media;

namespace DrawView_UIResource
{
    /// <summary>A preset look for a shape, text or image: stroke, fill, shadow/glow and reflection values.</summary>
    public class QuickStyle
    {
        public Brush strokeBrush { get; set; }
        public double width { get; set; }
        public EnumBorderType solidType { get; set; }
        public Brush fillBrush1 { get; set; }
        public Brush fillBrush2 { get; set; }
        public Color shaowColor { get; set; }
        public double shaowBlurRadius { get; set; }
        public double shaowShadowDepth { get; set; }
        public double shaowOpacity { get; set; }
        public double shaowDirection { get; set; }
        public double invertedDistance { get; set; }
        public double invertedHeight { get; set; }
    }
}
