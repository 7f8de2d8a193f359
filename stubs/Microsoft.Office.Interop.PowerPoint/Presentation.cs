// Stand-in for Office's PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint): a
// presentation, its slides and the shapes on them, as SymeRo reads and writes them. Nothing here
// implements these interfaces: PowerPoint hands its objects in through COM.
using System.Collections;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// PowerPoint's own interop interfaces have many more members than these; a member the code
    /// starts to use must be declared here before it compiles.
    /// </summary>
    public interface Presentation
    {
        Slides Slides { get; }

        Master SlideMaster { get; }

        SlideShowSettings SlideShowSettings { get; }

        SlideShowWindow SlideShowWindow { get; }

        MsoTriState Saved { get; set; }

        void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts);

        void Close();
    }

    public interface Master
    {
        Shapes Shapes { get; }
    }

    // 1-based, as PowerPoint counts its collections.
    public interface Slides : IEnumerable
    {
        int Count { get; }

        /// <summary>
        /// Takes only an int here; the interop's Slides and Shapes indexers take an object, so a
        /// slide or shape name works there too.
        /// </summary>
        Slide this[int index] { get; }

        SlideRange Range(int index);

        Slide Add(int Index, PpSlideLayout Layout);
    }

    public interface Slide
    {
        Shapes Shapes { get; }

        int SlideIndex { get; }

        CustomLayout CustomLayout { get; }

        ShapeRange Background { get; }

        void Select();

        void Copy();
    }

    public interface CustomLayout
    {
        float Width { get; }

        float Height { get; }
    }

    public interface Shapes : IEnumerable
    {
        int Count { get; }

        Shape this[int index] { get; }

        Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height);
    }

    public interface Shape
    {
        float Left { get; set; }

        float Top { get; set; }

        float Width { get; set; }

        float Height { get; set; }

        float Rotation { get; set; }

        MsoShapeType Type { get; }

        MsoAutoShapeType AutoShapeType { get; }

        PpMediaType MediaType { get; }

        TextFrame TextFrame { get; }

        FillFormat Fill { get; }

        LineFormat Line { get; }

        void Copy();
    }

    /// <summary>A slide's background, which PowerPoint gives as a range of shapes.</summary>
    public interface ShapeRange
    {
        FillFormat Fill { get; }
    }

    public interface FillFormat
    {
        MsoFillType Type { get; }

        ColorFormat ForeColor { get; }
    }

    public interface LineFormat
    {
        ColorFormat ForeColor { get; }
    }

    public interface TextFrame
    {
        TextRange TextRange { get; }

        MsoVerticalAnchor VerticalAnchor { get; set; }

        MsoHorizontalAnchor HorizontalAnchor { get; set; }
    }

    public interface TextRange
    {
        int Length { get; }

        string Text { get; set; }

        Font Font { get; }

        TextRange Characters(int Start, int Length);
    }

    public interface Font
    {
        float Size { get; set; }

        string Name { get; set; }

        MsoTriState Bold { get; set; }

        MsoTriState Italic { get; set; }

        MsoTriState Underline { get; set; }

        ColorFormat Color { get; }
    }

    /// <summary>
    /// Empty here; PowerPoint's transition object has members such as EntryEffect and AdvanceTime.
    /// </summary>
    public interface SlideShowTransition
    {
    }

    // Office's numbers.
    public enum PpMediaType
    {
        ppMediaTypeSound = 2,
        ppMediaTypeMovie = 3,
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11,
    }

    public enum PpSlideLayout
    {
        ppLayoutBlank = 12,
    }

    public enum PpSlideShowAdvanceMode
    {
        ppSlideShowManualAdvance = 1,
    }

    public enum PpSlideShowType
    {
        ppShowTypeSpeaker = 1,
    }
}
