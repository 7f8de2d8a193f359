using System;
using System.Collections.Generic;

namespace ShapMethod
{
    /// <summary>
    /// Splits a stroke into straight pieces for polylines, waves and spirals.
    /// </summary>
    public static class StrokeAnalyzer
    {
        /// <summary>
        /// Douglas–Peucker: keeps the first and last points, and every point that lies farther
        /// than tolerance from the chord of the piece it splits. dividePoints gets the kept
        /// points' indices in the stroke; the kept points are returned in stroke order.
        /// </summary>
        public static Vector2F[] SegmentizeStroke(RecongPenStroke stroke, int tolerance, out int[] dividePoints)
        {
            List<Vector2F> pts = stroke.Points;
            if (pts.Count < 3)
            {
                dividePoints = new int[pts.Count];
                for (int i = 0; i < pts.Count; i++)
                    dividePoints[i] = i;
                return pts.ToArray();
            }
            bool[] keep = new bool[pts.Count];
            keep[0] = keep[pts.Count - 1] = true;
            Stack<int[]> pieces = new Stack<int[]>();
            pieces.Push(new[] { 0, pts.Count - 1 });
            while (pieces.Count > 0)
            {
                int[] piece = pieces.Pop();
                int first = piece[0], last = piece[1];
                double maxDistance = 0;
                int index = -1;
                for (int i = first + 1; i < last; i++)
                {
                    double d = DistanceToSegment(pts[i], pts[first], pts[last]);
                    if (d > maxDistance)
                    {
                        maxDistance = d;
                        index = i;
                    }
                }
                if (index >= 0 && maxDistance > tolerance)
                {
                    keep[index] = true;
                    pieces.Push(new[] { first, index });
                    pieces.Push(new[] { index, last });
                }
            }
            List<int> indices = new List<int>();
            List<Vector2F> result = new List<Vector2F>();
            for (int i = 0; i < pts.Count; i++)
            {
                if (keep[i])
                {
                    indices.Add(i);
                    result.Add(pts[i]);
                }
            }
            dividePoints = indices.ToArray();
            return result.ToArray();
        }

        /// <summary>
        /// Keeps the first point and each next point that lies at least minDistance from the last
        /// point kept.
        /// </summary>
        public static Vector2F[] RemoveNearPoints(Vector2F[] points, double minDistance)
        {
            List<Vector2F> result = new List<Vector2F>();
            foreach (Vector2F p in points)
            {
                if (result.Count == 0 || DistanceMethods.Distance(result[result.Count - 1], p) >= minDistance)
                    result.Add(p);
            }
            return result.ToArray();
        }

        private static double DistanceToSegment(Vector2F p, Vector2F a, Vector2F b)
        {
            Vector2F ab = b - a;
            double l2 = ab.X * ab.X + ab.Y * ab.Y;
            if (l2 == 0)
                return DistanceMethods.Distance(p, a);
            double t = ((p.X - a.X) * ab.X + (p.Y - a.Y) * ab.Y) / l2;
            t = Math.Max(0, Math.Min(1, t));
            return DistanceMethods.Distance(p, new Vector2F(a.X + t * ab.X, a.Y + t * ab.Y));
        }
    }
}
