// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint), which
// no registry here serves. Only the members the projects call. Nothing here implements these
// interfaces: PowerPoint itself hands its objects in through COM, and without it the callers'
// GetActiveObject fails and their own catch takes over.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application
    {
        SlideShowWindows SlideShowWindows { get; }

        Presentations Presentations { get; }

        Presentation ActivePresentation { get; }

        DocumentWindow ActiveWindow { get; }

        void Quit();
    }

    public interface Presentations
    {
        Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow);

        Presentation Add(MsoTriState WithWindow);
    }

    /// <summary>The editing window: what is selected in it.</summary>
    public interface DocumentWindow
    {
        Selection Selection { get; }
    }

    public interface Selection
    {
        SlideRange SlideRange { get; }
    }

    public interface SlideRange
    {
        int SlideNumber { get; }
    }
}
