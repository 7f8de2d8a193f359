using System;
using System.Collections.Generic;

namespace ShapMethod
{
    /// <summary>
    /// The measures of one stroke's global shape: its convex hull (ch), the largest triangle (lt)
    /// and quadrilateral (lq) inside the hull, the smallest enclosing rectangle (er) and the
    /// stroke itself. A is an area, P a perimeter, Tl the stroke's length.
    /// </summary>
    public class GlobalGeometricFeature
    {
        public double Tl;
        public double Ach;
        public double Pch;
        public double Alt;
        public double Plt;
        public double Alq;
        public double Plq;
        public double Aer;
        public double Per;
        public double Her;
        public double Wer;
        /// <summary>Distance from the stroke's first point to its last.</summary>
        public double DistanceStartEnd;
        /// <summary>True when the stroke ends in an arrowhead drawn back from its farthest point.</summary>
        public bool EndArrow;
        /// <summary>Percent of the stroke's points inside the largest quadrilateral shrunk to 80%.</summary>
        public double Hollowness;
    }

    /// <summary>
    /// Measures a stroke and keeps the polygons it found, which the drawing of a recognised shape
    /// takes its corners from.
    /// </summary>
    public class GlobalGeometricFeatureGenerator
    {
        public Vector2F[] ChPoints { get; private set; }
        public Vector2F[] LtPoints { get; private set; }
        public Vector2F[] LqPoints { get; private set; }
        public Vector2F[] ErPoints { get; private set; }

        /// <summary>The arrow's tip when the stroke ends in an arrowhead, else the stroke's last point.</summary>
        public Vector2F ArrowStartPoint { get; private set; }

        public GlobalGeometricFeature LoadFrom(RecongPenStroke stroke)
        {
            GlobalGeometricFeature f = new GlobalGeometricFeature();
            Vector2F[] points = stroke.Points.ToArray();

            ChPoints = MathEx.ConvexHull(points);
            f.Ach = MathEx.AreaConvexHull(ChPoints);
            f.Pch = Perimeter(ChPoints);

            Vector2F[] lt = null;
            f.Alt = MathEx.AltConvexHull(ChPoints, ref lt);
            LtPoints = lt;
            f.Plt = Perimeter(LtPoints);

            Vector2F[] lq = null;
            f.Alq = MathEx.AlqConvexHull(ChPoints, ref lq);
            LqPoints = lq;
            f.Plq = Perimeter(LqPoints);

            Vector2F[] er = null;
            double her = 0, wer = 0;
            f.Aer = MathEx.MinAreaEnclosingRectangle(ChPoints, ref er, ref her, ref wer);
            ErPoints = er;
            f.Her = her;
            f.Wer = wer;
            f.Per = 2 * (her + wer);

            f.Tl = stroke.GetLength();
            f.DistanceStartEnd = DistanceMethods.Distance(points[0], points[points.Length - 1]);
            f.Hollowness = f.Alq > 0 ? PercentInside(points, LqPoints, 0.8) : 0;

            int tip;
            f.EndArrow = FindArrowTip(points, out tip);
            ArrowStartPoint = points[tip];
            return f;
        }

        private static double Perimeter(Vector2F[] polygon)
        {
            double p = 0;
            for (int i = 0; i < polygon.Length; i++)
                p += DistanceMethods.Distance(polygon[i], polygon[(i + 1) % polygon.Length]);
            return p;
        }

        /// <summary>
        /// The percentage of points strictly inside the convex polygon scaled by scale about the
        /// mean of its corners.
        /// </summary>
        private static double PercentInside(Vector2F[] points, Vector2F[] polygon, double scale)
        {
            Vector2F c = MathEx.Center(polygon);
            Vector2F[] inner = new Vector2F[polygon.Length];
            for (int i = 0; i < polygon.Length; i++)
                inner[i] = new Vector2F(c.X + (polygon[i].X - c.X) * scale, c.Y + (polygon[i].Y - c.Y) * scale);
            int count = 0;
            foreach (Vector2F p in points)
            {
                int sign = 0;
                bool inside = true;
                for (int i = 0; i < inner.Length && inside; i++)
                {
                    float k = Vector2F.KrossProduct(inner[(i + 1) % inner.Length] - inner[i], p - inner[i]);
                    int s = Math.Sign(k);
                    if (s == 0 || (sign != 0 && s != sign))
                        inside = false;
                    sign = s;
                }
                if (inside)
                    count++;
            }
            return 100.0 * count / points.Length;
        }

        /// <summary>
        /// The tip is the point farthest from the first one. The stroke ends in an arrowhead when
        /// it goes on past the tip for at least a tenth of the shaft's length and all of that part
        /// stays within 0.35 shaft lengths of the tip.
        /// </summary>
        private static bool FindArrowTip(Vector2F[] points, out int tip)
        {
            tip = points.Length - 1;
            double shaft = 0;
            for (int i = 0; i < points.Length; i++)
            {
                double d = DistanceMethods.Distance(points[0], points[i]);
                if (d > shaft)
                {
                    shaft = d;
                    tip = i;
                }
            }
            if (tip == points.Length - 1 || shaft == 0)
            {
                tip = points.Length - 1;
                return false;
            }
            double head = 0;
            for (int i = tip + 1; i < points.Length; i++)
            {
                if (DistanceMethods.Distance(points[tip], points[i]) > 0.35 * shaft)
                {
                    tip = points.Length - 1;
                    return false;
                }
                head += DistanceMethods.Distance(points[i - 1], points[i]);
            }
            if (head < 0.1 * shaft)
            {
                tip = points.Length - 1;
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The 13 ratios the fuzzy recogniser reads, each named after its measures (see
    /// GlobalGeometricFeature): Alt_Ach is Alt / Ach, Pch2_Ach4PI is Pch² / (4π·Ach), 1 for a
    /// circle. Her_Wer is the enclosing rectangle's shorter side over its longer one, DistanceSWE
    /// the start-to-end distance over Tl, EndArrow 1 or 0. A ratio whose divisor is 0 is 0.
    /// </summary>
    public class StrokeFeaturesBase
    {
        public double Her_Wer { get; set; }
        public double DistanceSWE { get; set; }
        public double EndArrow { get; set; }
        public double Pch2_Ach4PI { get; set; }
        public double Alt_Ach { get; set; }
        public double Alt_Alq { get; set; }
        public double Ach_Aer { get; set; }
        public double Alq_Aer { get; set; }
        public double Hollowness { get; set; }
        public double Tl_Pch { get; set; }
        public double Alq_Ach { get; set; }
        public double Alt_Aer { get; set; }
        public double Plq_Pch { get; set; }

        public void ComputeFeatures(GlobalGeometricFeature f)
        {
            Her_Wer = Ratio(Math.Min(f.Her, f.Wer), Math.Max(f.Her, f.Wer));
            DistanceSWE = Ratio(f.DistanceStartEnd, f.Tl);
            EndArrow = f.EndArrow ? 1 : 0;
            Pch2_Ach4PI = Ratio(f.Pch * f.Pch, 4 * Math.PI * f.Ach);
            Alt_Ach = Ratio(f.Alt, f.Ach);
            Alt_Alq = Ratio(f.Alt, f.Alq);
            Ach_Aer = Ratio(f.Ach, f.Aer);
            Alq_Aer = Ratio(f.Alq, f.Aer);
            Hollowness = f.Hollowness;
            Tl_Pch = Ratio(f.Tl, f.Pch);
            Alq_Ach = Ratio(f.Alq, f.Ach);
            Alt_Aer = Ratio(f.Alt, f.Aer);
            Plq_Pch = Ratio(f.Plq, f.Pch);
        }

        private static double Ratio(double a, double b)
        {
            return b == 0 ? 0 : a / b;
        }
    }
}
