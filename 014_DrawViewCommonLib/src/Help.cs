namespace DrawView_CommonLib
{
    /// <summary>
    /// Names of the properties that image elements bind to: the image node's picture and its
    /// border style (BorderBrushStyle's brush, width and corner radius).
    /// </summary>
    public static class Help
    {
        public const string ImageSource = "bitmapImage";
        public const string ImageBorderBrushColor = "strokeBrush";
        public const string ImageBorderThickness = "strokeWidth";
        public const string ImageCornerRadius = "strokeCornerRadius";
    }
}
