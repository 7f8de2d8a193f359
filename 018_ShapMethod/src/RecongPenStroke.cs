using System;
using System.Collections.Generic;

namespace ShapMethod
{
    /// <summary>
    /// The points of one pen stroke, gathered while the pen moves, with the curvature at each point
    /// once Do() has run.
    /// </summary>
    public class RecongPenStroke
    {
        public List<Vector2F> Points { get; } = new List<Vector2F>();

        public List<double> Curvatures { get; } = new List<double>();

        public void AddActivePoint(Vector2F point)
        {
            Points.Add(point);
        }

        public void Clear()
        {
            Points.Clear();
            Curvatures.Clear();
        }

        /// <summary>
        /// Fills Curvatures, one value a point: the signed turn between the segments into and out
        /// of the point, in radians, divided by the mean length of the two. The two ends and points
        /// beside a zero-length segment get 0.
        /// </summary>
        public void Do()
        {
            Curvatures.Clear();
            for (int i = 0; i < Points.Count; i++)
            {
                double k = 0;
                if (i > 0 && i < Points.Count - 1)
                {
                    Vector2F a = Points[i] - Points[i - 1];
                    Vector2F b = Points[i + 1] - Points[i];
                    double la = a.GetLength(), lb = b.GetLength();
                    if (la > 0 && lb > 0)
                    {
                        double turn = Math.Atan2(Vector2F.KrossProduct(a, b), a.X * b.X + a.Y * b.Y);
                        k = turn / ((la + lb) / 2);
                    }
                }
                Curvatures.Add(k);
            }
        }

        /// <summary>The points from index start up to, not including, index end.</summary>
        public Vector2F[] GetStrokePoints(int start, int end)
        {
            return Points.GetRange(start, end - start).ToArray();
        }

        /// <summary>The length of the path through all points.</summary>
        public double GetLength()
        {
            double length = 0;
            for (int i = 1; i < Points.Count; i++)
                length += DistanceMethods.Distance(Points[i - 1], Points[i]);
            return length;
        }
    }

    public static class DrawFeatures
    {
        /// <summary>
        /// The frame of an enclosing rectangle given by its four corners in turn: origin at
        /// rect[1], x axis the unit vector towards rect[0], y axis that turned a quarter
        /// (−y, x). The rectangle then lies at local x from 0 to |rect[0]−rect[1]| and negative y.
        /// </summary>
        public static System.Windows.Media.Matrix GetErMatrix(Vector2F[] rect)
        {
            Vector2F u = rect[0] - rect[1];
            float length = u.GetLength();
            double ux = u.X / length, uy = u.Y / length;
            return new System.Windows.Media.Matrix(ux, uy, -uy, ux, rect[1].X, rect[1].Y);
        }
    }
}
