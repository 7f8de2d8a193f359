/*
 * Supplies fixed English captions for the shape-style panel as read-only static properties, each
 * getter returning the same literal every time. Because they are plain properties and not resource
 * lookups, the captions stay the same whatever resource dictionaries the application loads.
 */
namespace DrawView_UIResource
{
    /// <summary>Captions of the shape-style panel, bound with x:Static.</summary>
    public static class LangUIResource
    {
        public static string ShapeStyle { get { return "Shape style"; } }
        public static string Filling { get { return "Fill"; } }
        /// <summary>
        /// TransparencyW and Transparency return identical text, so a binding to either shows the
        /// same caption.
        /// </summary>
        public static string TransparencyW { get { return "Transparency"; } }
        public static string Transparency { get { return "Transparency"; } }
        public static string EdgeLine { get { return "Line"; } }
        public static string Shadow { get { return "Shadow"; } }
        public static string Color { get { return "Color"; } }
        public static string Angle { get { return "Angle"; } }
        public static string Blur { get { return "Blur"; } }
        public static string Distance { get { return "Distance"; } }
        public static string ReflectEffect { get { return "Reflection"; } }
        /// <summary>
        /// Glass yields the caption "Glow", so a binding to this name shows that word.
        /// </summary>
        public static string Glass { get { return "Glow"; } }
        public static string Size { get { return "Size"; } }
        public static string Image { get { return "Image"; } }
    }
}
