/*
 * Carries one touch event's id, phase, timestamp, position and contact size from the canvas
 * handlers to the page node's erasing calls.
 */
using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    public class TouchPressedData
    {
        public int touchID { get; set; }
        public EnumState state { get; set; }
        public TouchPointCollection touchPointCollection { get; set; }
        public int timestamp { get; set; }
        public Point point { get; set; }
        public Size size { get; set; }
    }
}
