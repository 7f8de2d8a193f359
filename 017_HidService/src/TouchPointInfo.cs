namespace HidService
{
    /// <summary>
    /// One touch point on the board.
    /// </summary>
    public class TouchPointInfo
    {
        public double TouchPointX { get; set; }

        public double TouchPointY { get; set; }
    }
}
