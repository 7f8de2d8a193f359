// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint), which
// no registry here serves. Only the members the projects call. Nothing here implements these
// interfaces: PowerPoint itself hands its objects in through COM, and without it the callers'
// GetActiveObject fails and their own catch takes over.
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application
    {
        SlideShowWindows SlideShowWindows { get; }
    }
}
