// Stand-in for Office's shared interop assembly (office.dll, namespace Microsoft.Office.Core), which
// no registry here serves. Only the enumerations and values that the projects name, with Office's
// numbers for them.
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Office defines enum values left out here, such as MsoShapeType 12 (msoOLEControlObject);
    /// such a value from PowerPoint still casts to these enums but prints as a bare number.
    /// </summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
    }

    public enum MsoShapeType
    {
        msoAutoShape = 1,
        msoCallout = 2,
        msoChart = 3,
        msoComment = 4,
        msoFreeform = 5,
        msoGroup = 6,
        msoEmbeddedOLEObject = 7,
        msoFormControl = 8,
        msoLine = 9,
        msoLinkedOLEObject = 10,
        msoLinkedPicture = 11,
        msoPicture = 13,
        msoPlaceholder = 14,
        msoTextEffect = 15,
        msoMedia = 16,
        msoTextBox = 17,
        msoTable = 19,
        msoCanvas = 20,
        msoDiagram = 21,
        msoInk = 22,
        msoInkComment = 23,
        msoSmartArt = 24,
    }

    public enum MsoAutoShapeType
    {
        msoShapeMixed = -2,
        msoShapeRectangle = 1,
        msoShapeParallelogram = 2,
        msoShapeDiamond = 4,
        msoShapeIsoscelesTriangle = 7,
        msoShapeOval = 9,
        msoShapeCan = 13,
        msoShapeCube = 14,
    }

    public enum MsoFillType
    {
        msoFillMixed = -2,
    }

    public enum MsoVerticalAnchor
    {
        msoAnchorTop = 1,
        msoAnchorMiddle = 3,
        msoAnchorBottom = 4,
    }

    public enum MsoHorizontalAnchor
    {
        msoAnchorNone = 1,
        msoAnchorCenter = 2,
    }
}
