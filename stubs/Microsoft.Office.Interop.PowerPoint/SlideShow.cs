// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint): the
// running slide shows and the pointer of a show's view, as HidService sets them.
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface SlideShowWindows
    {
        // 1-based, as PowerPoint counts its collections.
        SlideShowWindow this[int index] { get; }
    }

    public interface SlideShowWindow
    {
        SlideShowView View { get; }
    }

    public interface SlideShowView
    {
        PpSlideShowPointerType PointerType { get; set; }

        ColorFormat PointerColor { get; }
    }

    public enum PpSlideShowPointerType
    {
        ppSlideShowPointerArrow,
        ppSlideShowPointerPen,
        ppSlideShowPointerEraser,
    }
}
