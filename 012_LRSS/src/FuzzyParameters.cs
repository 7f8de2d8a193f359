namespace LRSS
{
    // The corners X1..X4 of the trapezoid membership functions of FuzzyLogicSystemFactory, one
    // class a term of an input. Each input is a ratio of StrokeFeaturesBase; the values of ideal
    // shapes it is placed from are given above each group.

    // Hollowness: percent of the stroke's points inside its largest quadrilateral shrunk to 80%.
    // Outlines (polygons, circles, arcs) leave it empty; strokes that turn inward fill it.
    public static class TrapeziaFuzzy_Hollowness { public const double X1 = 0, X2 = 0, X3 = 5, X4 = 10; }
    public static class ConcentricHelixFuzzy_Hollowness { public const double X1 = 15, X2 = 25, X3 = 100, X4 = 100; }
    public static class DeleteFuzzy_Hollowness { public const double X1 = 30, X2 = 40, X3 = 100, X4 = 100; }
    public static class ArcFuzzy_Hollowness { public const double X1 = 0, X2 = 0, X3 = 5, X4 = 10; }
    public static class CurveFuzzy_Hollowness { public const double X1 = 5, X2 = 10, X3 = 25, X4 = 35; }
    public static class FoldLineFuzzy_Hollowness { public const double X1 = 20, X2 = 30, X3 = 60, X4 = 70; }
    public static class SpiralFuzzy_Hollowness { public const double X1 = 45, X2 = 55, X3 = 100, X4 = 100; }
    public static class OtherFuzzy_Hollowness { public const double X1 = 0, X2 = 0, X3 = 5, X4 = 10; }

    // Tl_Pch: stroke length over hull perimeter. A closed outline is 1, a straight line 0.5, a
    // semicircle 0.61, a one-stroke five-pointed star 1.62, scribbling far above 2.
    public static class DeleteFuzzy_Tl_Pch { public const double X1 = 2.2, X2 = 2.6, X3 = 5000, X4 = 5000; }
    public static class PentacleFuzzy_Tl_Pch { public const double X1 = 1.4, X2 = 1.5, X3 = 1.75, X4 = 1.85; }
    public static class ArcFuzzy_Tl_Pch { public const double X1 = 0.5, X2 = 0.55, X3 = 0.8, X4 = 0.9; }
    public static class CurveFuzzy_Tl_Pch { public const double X1 = 0.5, X2 = 0.55, X3 = 1.0, X4 = 1.1; }
    public static class TrapeziaFuzzy_Tl_Pch { public const double X1 = 0.9, X2 = 0.95, X3 = 1.1, X4 = 1.2; }
    public static class FoldLineFuzzy_Tl_Pch { public const double X1 = 0.55, X2 = 0.6, X3 = 1.3, X4 = 1.5; }
    public static class UncloseFuzzy_Tl_Pch { public const double X1 = 0, X2 = 0, X3 = 0.8, X4 = 0.9; }
    public static class OtherFuzzy_Tl_Pch { public const double X1 = 1.2, X2 = 1.4, X3 = 2.2, X4 = 2.6; }

    // Her_Wer: shorter over longer side of the enclosing rectangle. A line with an arrowhead stays
    // below 0.25, circles and squares are near 1.
    public static class LineFuzzy_Her_Wer { public const double X1 = 0, X2 = 0, X3 = 0.25, X4 = 0.35; }
    public static class Rect_Her_Wer { public const double X1 = 0.7, X2 = 0.85, X3 = 1, X4 = 1; }
    public static class OtherFuzzy_Her_Wer { public const double X1 = 0.25, X2 = 0.35, X3 = 0.75, X4 = 0.9; }

    // Pch2_Ach4PI: hull perimeter squared over 4π times hull area. A circle is 1 (the least any shape
    // has), a square 1.27, a 2:1 rectangle 1.43, an equilateral triangle 1.65.
    public static class CirclesFuzzy_Pch2_Ach4PI { public const double X1 = 0, X2 = 0, X3 = 1.1, X4 = 1.2; }
    public static class TrapeziaFuzzy_Pch2_Ach4PI { public const double X1 = 1.3, X2 = 1.4, X3 = 1.9, X4 = 2.1; }
    public static class OtherFuzzy_Pch2_Ach4PI { public const double X1 = 1.2, X2 = 1.4, X3 = 300, X4 = 300; }
    public static class ConcentricHelixFuzzy_Pch2_Ach4PI { public const double X1 = 0, X2 = 0, X3 = 1.15, X4 = 1.3; }

    // Alt_Ach: largest triangle over hull area. A triangle is 1, a semicircle 0.64, a rectangle 0.5, a
    // circle 0.41.
    public static class TriangleFuzzy_Alt_Ach { public const double X1 = 0.8, X2 = 0.88, X3 = 1, X4 = 1; }
    public static class ArcFuzzy_Alt_Ach { public const double X1 = 0.55, X2 = 0.6, X3 = 0.8, X4 = 0.85; }
    public static class CurveFuzzy_Alt_Ach { public const double X1 = 0.3, X2 = 0.4, X3 = 0.55, X4 = 0.62; }

    // Alt_Alq: largest triangle over largest quadrilateral. A triangle is 1, a circle 0.65, rectangles
    // and rhombi 0.5.
    public static class TriangleFuzzy_Alt_Alq { public const double X1 = 0.8, X2 = 0.88, X3 = 1, X4 = 1; }
    public static class DiamondFuzzy_Alt_Alq { public const double X1 = 0.4, X2 = 0.45, X3 = 0.55, X4 = 0.6; }
    public static class OtherFuzzy_Alt_Alq { public const double X1 = 0.55, X2 = 0.6, X3 = 0.8, X4 = 0.88; }

    // Alt_Aer: largest triangle over enclosing rectangle. A semicircle and a rectangle are 0.5, a
    // circle 0.33.
    public static class CurveFuzzy_Alt_Aer { public const double X1 = 0.2, X2 = 0.3, X3 = 0.45, X4 = 0.55; }
    public static class ArcFuzzy_Alt_Aer { public const double X1 = 0.35, X2 = 0.4, X3 = 0.55, X4 = 0.6; }

    // Ach_Aer: hull over enclosing rectangle. A rectangle is 1, a circle 0.79, a 60° rhombus 0.67, a
    // triangle 0.5.
    public static class RectangleFuzzy_Ach_Aer { public const double X1 = 0.85, X2 = 0.92, X3 = 1, X4 = 1; }
    public static class DiamondFuzzy_Ach_Aer { public const double X1 = 0.55, X2 = 0.6, X3 = 0.72, X4 = 0.78; }
    public static class TriangleFuzzy_Ach_Aer { public const double X1 = 0.4, X2 = 0.45, X3 = 0.55, X4 = 0.6; }
    public static class OtherFuzzy_Ach_Aer { public const double X1 = 0.72, X2 = 0.76, X3 = 0.85, X4 = 0.92; }

    // Alq_Aer: largest quadrilateral over enclosing rectangle. A rectangle is 1, a circle 0.5.
    public static class RectangleFuzzy_Alq_Aer { public const double X1 = 0.85, X2 = 0.92, X3 = 1, X4 = 1; }
    public static class OtherFuzzy_Alq_Aer { public const double X1 = 0, X2 = 0, X3 = 0.85, X4 = 0.92; }

    // Alq_Ach: largest quadrilateral over hull area. Any ellipse is 2/π = 0.64, polygons of four
    // corners 1.
    public static class EllipseFuzzy_Alq_Ach { public const double X1 = 0.58, X2 = 0.61, X3 = 0.67, X4 = 0.7; }
    public static class OtherFuzzy_Alq_Ach { public const double X1 = 0.67, X2 = 0.72, X3 = 1, X4 = 1; }

    // Plq_Pch: perimeter of the largest quadrilateral over hull perimeter. Four-cornered hulls are 1,
    // a circle 0.9.
    public static class FoldLineFuzzy_Plq_Pch { public const double X1 = 0.9, X2 = 0.95, X3 = 1, X4 = 1; }
    public static class SpiralFuzzy_Plq_Pch { public const double X1 = 0.8, X2 = 0.85, X3 = 0.93, X4 = 0.97; }
}
