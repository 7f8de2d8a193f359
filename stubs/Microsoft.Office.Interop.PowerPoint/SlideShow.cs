// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint): the
// running slide shows, their pointer and navigation, and how a show is started.
using Microsoft.Office.Core;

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

        int HWND { get; }
    }

    public interface SlideShowView
    {
        PpSlideShowPointerType PointerType { get; set; }

        ColorFormat PointerColor { get; }

        Slide Slide { get; }

        void Next();

        void Previous();

        void GotoSlide(int Index, MsoTriState ResetSlide);
    }

    public interface SlideShowSettings
    {
        PpSlideShowAdvanceMode AdvanceMode { get; set; }

        PpSlideShowType ShowType { get; set; }

        SlideShowWindow Run();
    }

    public enum PpSlideShowPointerType
    {
        ppSlideShowPointerArrow,
        ppSlideShowPointerPen,
        ppSlideShowPointerEraser,
    }
}
