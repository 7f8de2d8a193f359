// Stand-in for Office's Excel interop assembly (Microsoft.Office.Interop.Excel), which no registry
// here serves. Excel is a host program that is not rebuilt: only the members the projects call,
// as interfaces that Excel itself would hand in through COM. Nothing here implements them.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool Visible { get; set; }

        void Quit();
    }

    public interface Workbooks
    {
    }

    public interface _Workbook
    {
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local);
    }

    public interface Sheets
    {
    }

    public interface _Worksheet
    {
    }

    public interface Range
    {
        Font Font { get; }
    }

    public interface Font
    {
        object Bold { get; set; }
    }

    public enum XlFileFormat
    {
        xlExcel8 = 56,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
    }
}
