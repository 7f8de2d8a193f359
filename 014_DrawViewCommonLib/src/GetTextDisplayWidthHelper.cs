using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace DrawView_CommonLib
{
    public static class GetTextDisplayWidthHelper
    {
        /// <summary>
        /// Gets the width of the display.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="Content">The content.</param>
        public static double GetTextDisplayWidth(Label label,string Content)
        {
            // Uses the label's own font settings so the measured width matches what the label
            // renders, though the label's padding is not included.
            return GetTextDisplayWidth(Content, label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch, label.FontSize);
        }
        /// <summary>
        /// Gets the width of the display.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="fontFamily">The font family.</param>
        /// <param name="fontStyle">The font style.</param>
        /// <param name="fontWeight">The font weight.</param>
        /// <param name="fontStretch">The font stretch.</param>
        /// <param name="FontSize">Size of the font.</param>
        public static double GetTextDisplayWidth(string str, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double FontSize)
        {
            // Measures the string as one line, left to right, in the current UI culture; the brush
            // has no effect on the size. A null string throws here.
            FormattedText formattedText = new FormattedText(str, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), FontSize, Brushes.Black);
            return formattedText.Width;
        }
    }
}
