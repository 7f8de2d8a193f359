namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// One resize step handed to ShapeBase/FormulasNode.ScaleTransform: the drag offset of the
    /// handle, the scale factors the shape works out from it (or that a file gives), and the
    /// corner dragged.
    /// </summary>
    public class ScaleParameter
    {
        public double offsetX { get; set; }
        public double offsetY { get; set; }
        public double scaleX { get; set; } = 1;
        public double scaleY { get; set; } = 1;
        public DragDirection direction { get; set; }
    }
}
