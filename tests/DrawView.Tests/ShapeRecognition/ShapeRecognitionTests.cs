using System;
using System.Collections.Generic;
using System.Linq;
using AI.Fuzzy.Library;
using LRSS;
using ShapMethod;
using Xunit;

namespace DrawView.Tests.ShapeRecognition
{
    public class ShapeRecognitionTests
    {
        // A pen stroke along the given corners, a point every 4 units, with a wobble of up to
        // one unit as a hand gives.
        private static RecongPenStroke Stroke(params double[] xy)
        {
            RecongPenStroke stroke = new RecongPenStroke();
            int n = 0;
            for (int i = 0; i + 3 < xy.Length; i += 2)
            {
                double dx = xy[i + 2] - xy[i], dy = xy[i + 3] - xy[i + 1];
                int steps = Math.Max(1, (int)(Math.Sqrt(dx * dx + dy * dy) / 4));
                for (int s = 0; s < steps; s++, n++)
                {
                    double t = (double)s / steps, w = Math.Sin(n * 1.7);
                    stroke.AddActivePoint(new Vector2F(xy[i] + t * dx + w, xy[i + 1] + t * dy - w));
                }
            }
            stroke.AddActivePoint(new Vector2F(xy[xy.Length - 2], xy[xy.Length - 1]));
            return stroke;
        }

        private static double[] Circle(double cx, double cy, double r, int n)
        {
            double[] xy = new double[2 * (n + 1)];
            for (int i = 0; i <= n; i++)
            {
                xy[2 * i] = cx + r * Math.Cos(2 * Math.PI * i / n);
                xy[2 * i + 1] = cy + r * Math.Sin(2 * Math.PI * i / n);
            }
            return xy;
        }

        // As SymeRo's smart pen does it: features, fuzzy rules, results sorted strongest first.
        private static Sharp Recognise(RecongPenStroke stroke, out GlobalGeometricFeatureGenerator generator)
        {
            generator = new GlobalGeometricFeatureGenerator();
            GlobalGeometricFeature features = generator.LoadFrom(stroke);
            StrokeFeaturesBase source = new StrokeFeaturesBase();
            source.ComputeFeatures(features);
            LRSS_SharpResult results = new LRSS_SharpResult();
            foreach (RuleResult r in RecogniseMachine.Recognise(source))
                results.Add(new Sharp(r.FuzzyTermName, r.Value));
            results.Sort();
            Assert.True(results.Count < 2 || results[0].value > results[1].value, "no single strongest rule");
            return results[0];
        }

        public static IEnumerable<object[]> Strokes()
        {
            // A 200 × 120 rectangle drawn from its top left corner, ending a little short.
            yield return new object[] { "Rectangle", new double[] { 100, 100, 300, 100, 300, 220, 100, 220, 100, 106 } };
            yield return new object[] { "Circles", Circle(200, 200, 90, 48) };
            // A shaft to (300, 150), then an arrowhead drawn back from the tip.
            yield return new object[] { "LineArrow", new double[] { 100, 150, 300, 150, 266, 170, 300, 150, 266, 130 } };
        }

        [Theory]
        [MemberData(nameof(Strokes))]
        public void StrongestRuleNamesTheDrawnShape(string shape, double[] corners)
        {
            GlobalGeometricFeatureGenerator generator;
            Sharp best = Recognise(Stroke(corners), out generator);

            Assert.Equal(shape, best.sharpName);
            Assert.True(best.value > 0.5);
            if (shape == "LineArrow")
            {
                // SymeRo draws the arrow from the first point to ArrowStartPoint, the tip.
                Assert.InRange(generator.ArrowStartPoint.X, 298, 302);
                Assert.InRange(generator.ArrowStartPoint.Y, 148, 152);
            }
        }

        [Fact]
        public void EllipseFittingGivesBackCentreAndSemiAxes()
        {
            // 40 points on an ellipse centred at (300, 200), semi-axes 120 and 60, turned 30°.
            double c = Math.Cos(Math.PI / 6), s = Math.Sin(Math.PI / 6);
            Vector2F[] points = Enumerable.Range(0, 40).Select(i =>
            {
                double t = 2 * Math.PI * i / 40, x = 120 * Math.Cos(t), y = 60 * Math.Sin(t);
                return new Vector2F(300 + x * c - y * s, 200 + x * s + y * c);
            }).ToArray();

            // As SymeRo does: 50 samples of the fitted ellipse, the first one dropped.
            Vector2F[] samples = new Vector2F[50];
            EllipseFitting.GetEnclosedArcEllipseFeature(points, 50, ref samples);
            System.Windows.Media.Matrix frame;
            double a, b;
            EllipseFitting.GetEllipseFeature(samples.Skip(1).ToArray(), out frame, out a, out b);

            Assert.InRange(Math.Max(a, b), 117, 121);
            Assert.InRange(Math.Min(a, b), 58, 61);
            // SymeRo draws the ellipse centred at (a, -b) in this frame.
            System.Windows.Point centre = frame.Transform(new System.Windows.Point(a, -b));
            Assert.InRange(centre.X, 298, 302);
            Assert.InRange(centre.Y, 198, 202);
        }

        [Fact]
        public void DegenerateStrokesTakeTheirErrorPaths()
        {
            // All points on one line: the hull keeps the two ends, the enclosing rectangle is not
            // computed (all corners zero) and the stroke reads as a line.
            RecongPenStroke line = new RecongPenStroke();
            for (int i = 0; i <= 50; i++)
                line.AddActivePoint(new Vector2F(100 + 4 * i, 50 + 2 * i));
            GlobalGeometricFeatureGenerator generator;
            Sharp best = Recognise(line, out generator);
            Assert.Equal(2, generator.ChPoints.Length);
            Assert.All(generator.ErPoints, p => Assert.Equal(Vector2F.Zero, p));
            Assert.Equal("Line", best.sharpName);

            // One point is too few for an ellipse fit.
            Vector2F[] samples = new Vector2F[50];
            Assert.Throws<ArgumentException>(() =>
                EllipseFitting.GetEnclosedArcEllipseFeature(new[] { new Vector2F(10, 10) }, 50, ref samples));
        }
    }
}
