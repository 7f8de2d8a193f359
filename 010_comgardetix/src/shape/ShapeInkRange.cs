namespace com.gardetix.shape
{
    /// <summary>
    /// Part of one stroke of a shape document: the stroke index, and the first and last point,
    /// which may fall between two points (fractional index).
    /// </summary>
    public sealed class ShapeInkRange
    {
        private readonly int stroke;
        private readonly float firstPoint;
        private readonly float lastPoint;

        public ShapeInkRange(int stroke, float firstPoint, float lastPoint)
        {
            this.stroke = stroke;
            this.firstPoint = firstPoint;
            this.lastPoint = lastPoint;
        }

        public int Stroke
        {
            get { return stroke; }
        }

        public float FirstPoint
        {
            get { return firstPoint; }
        }

        public float LastPoint
        {
            get { return lastPoint; }
        }
    }
}
