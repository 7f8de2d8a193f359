// Stand-in for Office's Excel interop assembly (Microsoft.Office.Interop.Excel), which no registry
// here serves. Excel is a host program that is not rebuilt: only the members the projects call,
// as interfaces that Excel itself would hand in through COM. Nothing here implements them.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool Visible { get; set; }

        Workbooks Workbooks { get; }

        void Quit();
    }

    public interface Workbooks
    {
        _Workbook Add(object Template);
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }

        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local);
    }

    public interface Sheets
    {
        object this[object Index] { get; }
    }

    public interface _Worksheet
    {
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        Font Font { get; }

        Range Columns { get; }

        object Value2 { get; set; }

        Range get_Resize(object RowSize, object ColumnSize);

        object AutoFit();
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
