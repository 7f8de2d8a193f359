// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint): a
// colour as PowerPoint takes it, one int packed from red, green and blue.
namespace Microsoft.Office.Interop.PowerPoint
{
    public interface ColorFormat
    {
        int RGB { get; set; }
    }
}
