/*
 * Builds a Mamdani fuzzy classifier that turns a set of stroke measurements into a shape label.
 * CreateSystem registers thirteen input variables. Eleven of them are split into trapezoidal terms
 * whose four breakpoints come from static X1..X4 holders, and two use custom membership functions.
 * It then adds one output, Sharp, whose triangular terms each give one shape its own band inside
 * 0..170. Seventeen text rules are parsed against those variable and term names and added to the
 * system. If parsing or adding any rule throws, the method prints the message and returns null, so
 * a caller gets either a complete system or none.
 */
namespace LRSS
{
    using AI.Fuzzy.Library;

    /// <summary>
    /// Holds only constants, so each CreateSystem call builds a new system that shares no state
    /// with earlier ones.
    /// </summary>
    public class FuzzyLogicSystemFactory
    {
        /// <summary>
        /// Upper end of the Hollowness domain; Tl_Pch also uses it as its upper end, so both share
        /// the range 0..5000.
        /// </summary>
        const int MAX_Hollowness = 5000;
        /// <summary>
        /// StartIsNextEnd is given no practical upper limit, so the shape of its single term is
        /// left entirely to its custom membership function.
        /// </summary>
        const double Max_Distance = double.MaxValue;
        const int MAX_Tl_Pch = 100;

        /// <summary>
        /// Order matters here: every variable and term must be added before the rules are parsed.
        /// ParseRule resolves names such as "Her_Wer" and "PerRectShape" against what is already
        /// registered, so renaming a term here without editing the rule strings makes parsing fail
        /// and the method return null.
        /// </summary>
        public MamdaniFuzzySystem CreateSystem()
        {
            var system = new MamdaniFuzzySystem();

            // Single-term variable on 0..1. Rules test it both as "is EndArrow" and "is not
            // EndArrow", so its membership μ and its complement 1 − μ split strength between the
            // arrow and non-arrow forms of the same shape.
            var IsEndArrow = new FuzzyVariable("IsEndArrow", 0, 1);
            IsEndArrow.Terms.Add(new FuzzyTerm("EndArrow", new BooLIsEndArrowMembershipFunctiom()));
            system.Input.Add(IsEndArrow);

            // Every closed-shape rule requires "is Closing", while the FoldLine rule requires "is
            // not Closing", so this term separates closed outlines from open polylines.
            var StartIsNextEnd = new FuzzyVariable("StartIsNextEnd", 0, Max_Distance);
            StartIsNextEnd.Terms.Add(new FuzzyTerm("Closing", new BooLNextMembershipFunctiom()));
            system.Input.Add(StartIsNextEnd);

            // Eight terms on 0..5000. Most closed-shape rules add "is not FoldLine" and "is not
            // Spiral", so a high score on either of those terms weakens every such rule.
            var Hollowness = new FuzzyVariable("Hollowness", 0, MAX_Hollowness);
            // A trapezoid (x1, x2, x3, x4) rises from 0 at x1 to 1 at x2, stays at 1 up to x3 and
            // falls to 0 at x4. With (1, 2, 3, 4), for example, the value 1.5 scores 0.5 and any
            // value from 2 to 3 scores 1.
            Hollowness.Terms.Add(new FuzzyTerm("Trapezia", new TrapezoidMembershipFunction(TrapeziaFuzzy_Hollowness.X1, TrapeziaFuzzy_Hollowness.X2, TrapeziaFuzzy_Hollowness.X3, TrapeziaFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("ConcentricHelix", new TrapezoidMembershipFunction(ConcentricHelixFuzzy_Hollowness.X1, ConcentricHelixFuzzy_Hollowness.X2, ConcentricHelixFuzzy_Hollowness.X3, ConcentricHelixFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("Delete", new TrapezoidMembershipFunction(DeleteFuzzy_Hollowness.X1, DeleteFuzzy_Hollowness.X2, DeleteFuzzy_Hollowness.X3, DeleteFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("Arc", new TrapezoidMembershipFunction(ArcFuzzy_Hollowness.X1, ArcFuzzy_Hollowness.X2, ArcFuzzy_Hollowness.X3, ArcFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("Curve", new TrapezoidMembershipFunction(CurveFuzzy_Hollowness.X1, CurveFuzzy_Hollowness.X2, CurveFuzzy_Hollowness.X3, CurveFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("FoldLine", new TrapezoidMembershipFunction(FoldLineFuzzy_Hollowness.X1, FoldLineFuzzy_Hollowness.X2, FoldLineFuzzy_Hollowness.X3, FoldLineFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("Spiral", new TrapezoidMembershipFunction(SpiralFuzzy_Hollowness.X1, SpiralFuzzy_Hollowness.X2, SpiralFuzzy_Hollowness.X3, SpiralFuzzy_Hollowness.X4)));
            Hollowness.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Hollowness.X1, OtherFuzzy_Hollowness.X2, OtherFuzzy_Hollowness.X3, OtherFuzzy_Hollowness.X4)));
            system.Input.Add(Hollowness);

            // Unclose is what tells Angle apart from Triangle, and Delete keeps ConcentricHelix
            // and Delete apart through the negation in ruleCHelic.
            var Tl_Pch = new FuzzyVariable("Tl_Pch", 0, MAX_Hollowness);
            Tl_Pch.Terms.Add(new FuzzyTerm("Delete", new TrapezoidMembershipFunction(DeleteFuzzy_Tl_Pch.X1, DeleteFuzzy_Tl_Pch.X2, DeleteFuzzy_Tl_Pch.X3, DeleteFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Pentacle", new TrapezoidMembershipFunction(PentacleFuzzy_Tl_Pch.X1, PentacleFuzzy_Tl_Pch.X2, PentacleFuzzy_Tl_Pch.X3, PentacleFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Arc", new TrapezoidMembershipFunction(ArcFuzzy_Tl_Pch.X1, ArcFuzzy_Tl_Pch.X2, ArcFuzzy_Tl_Pch.X3, ArcFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Curve", new TrapezoidMembershipFunction(CurveFuzzy_Tl_Pch.X1, CurveFuzzy_Tl_Pch.X2, CurveFuzzy_Tl_Pch.X3, CurveFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Trapezia", new TrapezoidMembershipFunction(TrapeziaFuzzy_Tl_Pch.X1, TrapeziaFuzzy_Tl_Pch.X2, TrapeziaFuzzy_Tl_Pch.X3, TrapeziaFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("FoldLine", new TrapezoidMembershipFunction(FoldLineFuzzy_Tl_Pch.X1, FoldLineFuzzy_Tl_Pch.X2, FoldLineFuzzy_Tl_Pch.X3, FoldLineFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Unclose", new TrapezoidMembershipFunction(UncloseFuzzy_Tl_Pch.X1, UncloseFuzzy_Tl_Pch.X2, UncloseFuzzy_Tl_Pch.X3, UncloseFuzzy_Tl_Pch.X4)));
            Tl_Pch.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Tl_Pch.X1, OtherFuzzy_Tl_Pch.X2, OtherFuzzy_Tl_Pch.X3, OtherFuzzy_Tl_Pch.X4)));
            system.Input.Add(Tl_Pch);

            // Nearly every rule begins with this variable. "is Line" leads to Line or LineArrow,
            // and "is not Line" gates every other shape, except Circles and Ellipse, which require
            // PerRectShape and Other instead.
            var Her_Wer = new FuzzyVariable("Her_Wer", 0, 1);
            Her_Wer.Terms.Add(new FuzzyTerm("Line", new TrapezoidMembershipFunction(LineFuzzy_Her_Wer.X1, LineFuzzy_Her_Wer.X2, LineFuzzy_Her_Wer.X3, LineFuzzy_Her_Wer.X4)));
            Her_Wer.Terms.Add(new FuzzyTerm("PerRectShape", new TrapezoidMembershipFunction(Rect_Her_Wer.X1, Rect_Her_Wer.X2, Rect_Her_Wer.X3, Rect_Her_Wer.X4)));
            Her_Wer.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Her_Wer.X1, OtherFuzzy_Her_Wer.X2, OtherFuzzy_Her_Wer.X3, OtherFuzzy_Her_Wer.X4)));
            system.Input.Add(Her_Wer);

            // Domain 0..300. Circles and ConcentricHelix also appear in negated form, in the
            // Spiral and Delete rules, to keep those shapes from firing on round strokes.
            var Pch2_Ach4PI = new FuzzyVariable("Pch2_Ach4PI", 0, 300);
            Pch2_Ach4PI.Terms.Add(new FuzzyTerm("Circles", new TrapezoidMembershipFunction(CirclesFuzzy_Pch2_Ach4PI.X1, CirclesFuzzy_Pch2_Ach4PI.X2, CirclesFuzzy_Pch2_Ach4PI.X3, CirclesFuzzy_Pch2_Ach4PI.X4)));
            Pch2_Ach4PI.Terms.Add(new FuzzyTerm("Trapezia", new TrapezoidMembershipFunction(TrapeziaFuzzy_Pch2_Ach4PI.X1, TrapeziaFuzzy_Pch2_Ach4PI.X2, TrapeziaFuzzy_Pch2_Ach4PI.X3, TrapeziaFuzzy_Pch2_Ach4PI.X4)));
            Pch2_Ach4PI.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Pch2_Ach4PI.X1, OtherFuzzy_Pch2_Ach4PI.X2, OtherFuzzy_Pch2_Ach4PI.X3, OtherFuzzy_Pch2_Ach4PI.X4)));
            Pch2_Ach4PI.Terms.Add(new FuzzyTerm("ConcentricHelix", new TrapezoidMembershipFunction(ConcentricHelixFuzzy_Pch2_Ach4PI.X1, ConcentricHelixFuzzy_Pch2_Ach4PI.X2, ConcentricHelixFuzzy_Pch2_Ach4PI.X3, ConcentricHelixFuzzy_Pch2_Ach4PI.X4)));
            system.Input.Add(Pch2_Ach4PI);

            // Its Triangle term is OR-ed with the Triangle term of Alt_Alq, so a high score on
            // either one is enough for the Triangle and Angle rules.
            var Alt_Ach = new FuzzyVariable("Alt_Ach", 0, 1);
            Alt_Ach.Terms.Add(new FuzzyTerm("Triangle", new TrapezoidMembershipFunction(TriangleFuzzy_Alt_Ach.X1, TriangleFuzzy_Alt_Ach.X2, TriangleFuzzy_Alt_Ach.X3, TriangleFuzzy_Alt_Ach.X4)));
            Alt_Ach.Terms.Add(new FuzzyTerm("Arc", new TrapezoidMembershipFunction(ArcFuzzy_Alt_Ach.X1, ArcFuzzy_Alt_Ach.X2, ArcFuzzy_Alt_Ach.X3, ArcFuzzy_Alt_Ach.X4)));
            Alt_Ach.Terms.Add(new FuzzyTerm("Curve", new TrapezoidMembershipFunction(CurveFuzzy_Alt_Ach.X1, CurveFuzzy_Alt_Ach.X2, CurveFuzzy_Alt_Ach.X3, CurveFuzzy_Alt_Ach.X4)));
            system.Input.Add(Alt_Ach);

            // Diamond is read only by ruleDia1; Triangle is shared with Alt_Ach through the OR
            // described above.
            var Alt_Alq = new FuzzyVariable("Alt_Alq", 0, 1);
            Alt_Alq.Terms.Add(new FuzzyTerm("Triangle", new TrapezoidMembershipFunction(TriangleFuzzy_Alt_Alq.X1, TriangleFuzzy_Alt_Alq.X2, TriangleFuzzy_Alt_Alq.X3, TriangleFuzzy_Alt_Alq.X4)));
            Alt_Alq.Terms.Add(new FuzzyTerm("Diamond", new TrapezoidMembershipFunction(DiamondFuzzy_Alt_Alq.X1, DiamondFuzzy_Alt_Alq.X2, DiamondFuzzy_Alt_Alq.X3, DiamondFuzzy_Alt_Alq.X4)));
            Alt_Alq.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Alt_Alq.X1, OtherFuzzy_Alt_Alq.X2, OtherFuzzy_Alt_Alq.X3, OtherFuzzy_Alt_Alq.X4)));
            system.Input.Add(Alt_Alq);

            // Domain 0..5.1, wider than the 0..1 of its neighbours. Arc is required by both the
            // plain and arrow arc rules, and Curve is not read by any rule below.
            var Alt_Aer = new FuzzyVariable("Alt_Aer", 0, 5.1);
            Alt_Aer.Terms.Add(new FuzzyTerm("Curve", new TrapezoidMembershipFunction(CurveFuzzy_Alt_Aer.X1, CurveFuzzy_Alt_Aer.X2, CurveFuzzy_Alt_Aer.X3, CurveFuzzy_Alt_Aer.X4)));
            Alt_Aer.Terms.Add(new FuzzyTerm("Arc", new TrapezoidMembershipFunction(ArcFuzzy_Alt_Aer.X1, ArcFuzzy_Alt_Aer.X2, ArcFuzzy_Alt_Aer.X3, ArcFuzzy_Alt_Aer.X4)));
            system.Input.Add(Alt_Aer);

            // ruleRect1 needs Rectangle here and on Alq_Aer together, while ruleDia1 needs "is not
            // Rectangle", so a strong rectangle reading suppresses Diamond.
            var Ach_Aer = new FuzzyVariable("Ach_Aer", 0, 1);
            Ach_Aer.Terms.Add(new FuzzyTerm("Rectangle", new TrapezoidMembershipFunction(RectangleFuzzy_Ach_Aer.X1, RectangleFuzzy_Ach_Aer.X2, RectangleFuzzy_Ach_Aer.X3, RectangleFuzzy_Ach_Aer.X4)));
            Ach_Aer.Terms.Add(new FuzzyTerm("Diamond", new TrapezoidMembershipFunction(DiamondFuzzy_Ach_Aer.X1, DiamondFuzzy_Ach_Aer.X2, DiamondFuzzy_Ach_Aer.X3, DiamondFuzzy_Ach_Aer.X4)));
            Ach_Aer.Terms.Add(new FuzzyTerm("Triangle", new TrapezoidMembershipFunction(TriangleFuzzy_Ach_Aer.X1, TriangleFuzzy_Ach_Aer.X2, TriangleFuzzy_Ach_Aer.X3, TriangleFuzzy_Ach_Aer.X4)));
            Ach_Aer.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Ach_Aer.X1, OtherFuzzy_Ach_Aer.X2, OtherFuzzy_Ach_Aer.X3, OtherFuzzy_Ach_Aer.X4)));
            system.Input.Add(Ach_Aer);

            var Alq_Aer = new FuzzyVariable("Alq_Aer", 0, 1);
            Alq_Aer.Terms.Add(new FuzzyTerm("Rectangle", new TrapezoidMembershipFunction(RectangleFuzzy_Alq_Aer.X1, RectangleFuzzy_Alq_Aer.X2, RectangleFuzzy_Alq_Aer.X3, RectangleFuzzy_Alq_Aer.X4)));
            Alq_Aer.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Alq_Aer.X1, OtherFuzzy_Alq_Aer.X2, OtherFuzzy_Alq_Aer.X3, OtherFuzzy_Alq_Aer.X4)));
            system.Input.Add(Alq_Aer);

            // Only Ellipse is read by the rules, in ruleEllipse1.
            var Alq_Ach = new FuzzyVariable("Alq_Ach", 0, 1);
            Alq_Ach.Terms.Add(new FuzzyTerm("Ellipse", new TrapezoidMembershipFunction(EllipseFuzzy_Alq_Ach.X1, EllipseFuzzy_Alq_Ach.X2, EllipseFuzzy_Alq_Ach.X3, EllipseFuzzy_Alq_Ach.X4)));
            Alq_Ach.Terms.Add(new FuzzyTerm("Other", new TrapezoidMembershipFunction(OtherFuzzy_Alq_Ach.X1, OtherFuzzy_Alq_Ach.X2, OtherFuzzy_Alq_Ach.X3, OtherFuzzy_Alq_Ach.X4)));
            system.Input.Add(Alq_Ach);


            // Read only by the FoldLine rule, OR-ed with Tl_Pch, and by the Spiral rule, where it
            // is required.
            var Plq_Pch = new FuzzyVariable("Plq_Pch", 0, 1);
            Plq_Pch.Terms.Add(new FuzzyTerm("FoldLine", new TrapezoidMembershipFunction(FoldLineFuzzy_Plq_Pch.X1, FoldLineFuzzy_Plq_Pch.X2, FoldLineFuzzy_Plq_Pch.X3, FoldLineFuzzy_Plq_Pch.X4)));
            Plq_Pch.Terms.Add(new FuzzyTerm("Spiral", new TrapezoidMembershipFunction(SpiralFuzzy_Plq_Pch.X1, SpiralFuzzy_Plq_Pch.X2, SpiralFuzzy_Plq_Pch.X3, SpiralFuzzy_Plq_Pch.X4)));
            system.Input.Add(Plq_Pch);


            // The single output variable. Each term is a 10-wide triangle over its own band of
            // 0..170, so each shape label matches one region of the output axis.
            var Sharp = new FuzzyVariable("Sharp", 0, 170);
            // Line peaks at 5 and scores 0.5 at 2.5 and 7.5. Neighbouring bands meet at 10, 20 and
            // so on, where both triangles are 0, so no value belongs to two named shapes at once.
            Sharp.Terms.Add(new FuzzyTerm("Line", new TriangularMembershipFunction(0, 5, 10)));
            Sharp.Terms.Add(new FuzzyTerm("Triangle", new TriangularMembershipFunction(10, 15, 20)));
            Sharp.Terms.Add(new FuzzyTerm("Rectangle", new TriangularMembershipFunction(20, 25, 30)));
            Sharp.Terms.Add(new FuzzyTerm("Circles", new TriangularMembershipFunction(30, 35, 40)));
            Sharp.Terms.Add(new FuzzyTerm("Ellipse", new TriangularMembershipFunction(40, 45, 50)));
            Sharp.Terms.Add(new FuzzyTerm("Diamond", new TriangularMembershipFunction(50, 55, 60)));
            Sharp.Terms.Add(new FuzzyTerm("Trapezia", new TriangularMembershipFunction(60, 65, 70)));
            Sharp.Terms.Add(new FuzzyTerm("FoldLine", new TriangularMembershipFunction(70, 75, 80)));
            Sharp.Terms.Add(new FuzzyTerm("Spiral", new TriangularMembershipFunction(80, 85, 90)));
            Sharp.Terms.Add(new FuzzyTerm("ConcentricHelix", new TriangularMembershipFunction(90, 95, 100)));
            Sharp.Terms.Add(new FuzzyTerm("Curve", new TriangularMembershipFunction(100, 105, 110)));
            Sharp.Terms.Add(new FuzzyTerm("Arc", new TriangularMembershipFunction(110, 115, 120)));
            Sharp.Terms.Add(new FuzzyTerm("Delete", new TriangularMembershipFunction(120, 125, 130)));
            Sharp.Terms.Add(new FuzzyTerm("Pentacle", new TriangularMembershipFunction(130, 135, 140)));
            Sharp.Terms.Add(new FuzzyTerm("Angle", new TriangularMembershipFunction(140, 145, 150)));
            Sharp.Terms.Add(new FuzzyTerm("LineArrow", new TriangularMembershipFunction(150, 155, 160)));
            Sharp.Terms.Add(new FuzzyTerm("ArcArrow", new TriangularMembershipFunction(160, 165, 170)));

            // Unlike the others, this triangle runs from 10 to 170 with its peak at 95, so it
            // overlaps every band except Line's.
            Sharp.Terms.Add(new FuzzyTerm("Unknown", new TriangularMembershipFunction(10, 95, 170)));
            system.Output.Add(Sharp);

            // Covers both parsing and registration, so any failure abandons the whole system
            // instead of leaving it with only part of its rules.
            try
            {
                // Rule strength is the weaker of its conditions, with "not" taken as 1 − μ. For
                // example, Her_Wer Line at 0.8 and IsEndArrow EndArrow at 0.3 give min(0.8, 0.7) =
                // 0.7 for Sharp is Line.
                var ruleLine1 = system.ParseRule("if (Her_Wer is Line ) and (IsEndArrow is not EndArrow) then Sharp is Line");
                // "Hollowness is Other" is combined with the two negations, so a stroke that also
                // reads strongly as FoldLine or Spiral loses Circles strength even when Other
                // scores 1.
                var ruleCircles1 = system.ParseRule("if (Her_Wer is PerRectShape) and (Pch2_Ach4PI is Circles) and (Hollowness is Other) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Circles");
                var ruleEllipse1 = system.ParseRule("if (Her_Wer is Other) and (Alq_Ach is Ellipse)  and (Tl_Pch is not Unclose) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Ellipse");

                // Needs a closed, non-Unclose stroke; the same triangle test on an unclosed stroke
                // feeds ruleAngle1 instead.
                var ruleTriangle1 = system.ParseRule("if (Her_Wer is not Line)and (StartIsNextEnd is Closing) and (Tl_Pch is not Unclose) and ((Alt_Ach is Triangle) or (Alt_Alq is Triangle)) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Triangle");
                var ruleRect1 = system.ParseRule("if (Her_Wer is not Line) and (StartIsNextEnd is Closing) and ((Ach_Aer is Rectangle) and (Alq_Aer is Rectangle)) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Rectangle");
                var rulePen1 = system.ParseRule("if (Her_Wer is not Line) and (Tl_Pch is Pentacle) then Sharp is Pentacle");
                // Differs from ruleArrowARC1 by requiring "IsEndArrow is not EndArrow" and ruling
                // out triangles, so an arrow tip moves arc strength to ArcArrow.
                var rulearci1 = system.ParseRule("if (Her_Wer is not Line) and (Alt_Ach is not Triangle) and (Alt_Alq is not Triangle) and (IsEndArrow is not EndArrow) and (Tl_Pch is Arc) and (Hollowness is Arc) and (Hollowness is not Curve) and  (Alt_Aer is Arc) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Arc");
                var ruleTra1 = system.ParseRule("if (Her_Wer is not Line) and (StartIsNextEnd is Closing) and (Tl_Pch is Trapezia) and (Pch2_Ach4PI is Trapezia) and (Alt_Ach is not Triangle) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Trapezia");
                var ruleDia1 = system.ParseRule("if (Her_Wer is not Line) and (StartIsNextEnd is Closing) and (Alt_Alq is Diamond) and (Ach_Aer is not Rectangle) and (Hollowness is not Curve) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Diamond");
                var ruleCurve = system.ParseRule("if (Her_Wer is not Line) and (Tl_Pch is Curve) and (Hollowness is Curve) and (Alt_Ach is Curve) then Sharp is Curve");
                // Needs an open stroke ("is not Closing") with no arrow tip. Either Plq_Pch or
                // Tl_Pch reading FoldLine is enough, as long as Hollowness also does.
                var ruleFolLi1 = system.ParseRule("if (Her_Wer is not Line) and (IsEndArrow is not EndArrow) and (StartIsNextEnd is not Closing) and (Hollowness is FoldLine) and ((Plq_Pch is FoldLine) or (Tl_Pch is FoldLine)) then Sharp is FoldLine");
                // Excludes Circles and ConcentricHelix on Pch2_Ach4PI so that round closed strokes
                // are not also read as spirals.
                var ruleSpiral = system.ParseRule("if (Her_Wer is not Line) and (Hollowness is Spiral) and (Plq_Pch is Spiral) and (Pch2_Ach4PI is not Circles) and (Pch2_Ach4PI is not ConcentricHelix) then Sharp is Spiral");
                // "Tl_Pch is not Delete" lowers this rule for exactly the strokes that feed
                // ruleDel1.
                var ruleCHelic =  system.ParseRule("if (Her_Wer is not Line) and (Pch2_Ach4PI is ConcentricHelix) and (Hollowness is ConcentricHelix) and (Tl_Pch is not Delete) then Sharp is ConcentricHelix");
                var ruleDel1 = system.ParseRule("if (Her_Wer is not Line) and (Tl_Pch is Delete) and (Pch2_Ach4PI is not Circles) then Sharp is Delete");
                // Angle uses the same triangle test as ruleTriangle1 but requires an unclosed stroke
                // (Tl_Pch is Unclose). An open triangular stroke therefore goes here instead.
                var ruleAngle1 = system.ParseRule("if (Her_Wer is not Line) and (Tl_Pch is Unclose) and (IsEndArrow is not EndArrow) and ((Alt_Ach is Triangle) or (Alt_Alq is Triangle)) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is Angle");
                // Mirrors ruleLine1 through IsEndArrow. With Her_Wer Line at 1 and EndArrow at
                // 0.3, Line gets 0.7 and LineArrow 0.3.
                var ruleArranLi1 = system.ParseRule("if (Her_Wer is Line) and (IsEndArrow is EndArrow) then Sharp is LineArrow");
                var ruleArrowARC1 = system.ParseRule("if (Her_Wer is not Line) and (IsEndArrow is EndArrow) and (Tl_Pch is Arc) and (Hollowness is Arc) and (Hollowness is not Curve) and  (Alt_Aer is Arc) and (Hollowness is not FoldLine) and (Hollowness is not Spiral) then Sharp is ArcArrow");
                
                // All seventeen parsed rules are registered. A rule parsed but not added here
                // would never affect the output.
                system.Rules.Add(ruleLine1);
                system.Rules.Add(ruleArranLi1);
                system.Rules.Add(ruleAngle1);

                system.Rules.Add(ruleCircles1);
                system.Rules.Add(ruleCHelic);
                system.Rules.Add(ruleTriangle1);
                system.Rules.Add(ruleRect1);
                system.Rules.Add(ruleDel1);
                system.Rules.Add(rulePen1);
                system.Rules.Add(ruleEllipse1);
                system.Rules.Add(rulearci1);
                system.Rules.Add(ruleArrowARC1);
                system.Rules.Add(ruleTra1);
              
                system.Rules.Add(ruleDia1);
                system.Rules.Add(ruleCurve);
                system.Rules.Add(ruleFolLi1);
                system.Rules.Add(ruleSpiral);
            }



            catch (System.Exception exception)
            {
                // Reports the failure only on the console; the caller sees nothing but the null
                // that follows.
                System.Console.WriteLine("Parsing exception: " + exception.Message);
                // Callers must check for null before evaluating the system, since a failure to
                // parse any rule ends up here.
                return null;
            }

            // Returned fully configured. To evaluate it, a caller supplies crisp values for the
            // input variables and reads back the crisp value of Sharp.
            return system;
        }
    }
}
