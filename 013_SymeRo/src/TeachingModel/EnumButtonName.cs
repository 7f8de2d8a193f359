namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Names of the hover toolbar's buttons (WhiteBoardExpand), which HoverMenu.btnclick tells
    /// apart by the clicked element's Name; the board keys (FullScreenWin) press them by the
    /// same names.
    /// </summary>
    public static class EnumButtonName
    {
        public const string Pen = "btnHoverPen";
        public const string Mouse = "btnHoverMouse";
        public const string Eraser = "btnHoverEraser";
        public const string Cut = "btnCut";
        public const string Menu = "btnReturnWhiteBoard";
        public const string Close = "btnBcakHoverUp";
        public const string Back = "btnBack";
        public const string Next = "btnNext";
        public const string Up = "btnUp";
    }
}
