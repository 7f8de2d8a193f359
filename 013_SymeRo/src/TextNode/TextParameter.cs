/*
 * Groups WPF text formatting values as plain settable properties with no logic; brushes, font
 * family, decorations and effect start as null until assigned.
 */
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SymeRo.TextNode
{
    public class TextParameter
    {
        public Brush foreground { get; set; }
        public FontFamily fontFamily { get; set; }
        /// <summary>
        /// Starts at zero until set, and nothing here checks the value's range.
        /// </summary>
        public double fontSize { get; set; }
        public System.Windows.FontStretch fontStretch { get; set; }
        public System.Windows.FontStyle fontStyle { get; set; }
        public System.Windows.FontWeight fontWeight { get; set; }
        public System.Windows.BaselineAlignment baselineAlignment { get; set; }
        public System.Windows.TextDecorationCollection textDecorations { get; set; }
        public Brush background { get; set; }
        public Effect effect { get; set; }

    }
}
