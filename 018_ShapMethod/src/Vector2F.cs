using System;

namespace ShapMethod
{
    /// <summary>
    /// A 2D point or vector in single precision. The double constructor takes WPF Point values
    /// and the doubles of the ellipse fitting.
    /// </summary>
    public struct Vector2F
    {
        public float X;
        public float Y;

        public static readonly Vector2F Zero = new Vector2F(0f, 0f);

        public Vector2F(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2F(double x, double y)
        {
            X = (float)x;
            Y = (float)y;
        }

        public static Vector2F operator +(Vector2F a, Vector2F b)
        {
            return new Vector2F(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2F operator -(Vector2F a, Vector2F b)
        {
            return new Vector2F(a.X - b.X, a.Y - b.Y);
        }

        public float GetLength()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// The z part of the cross product a × b, twice the signed area of the triangle (0, a, b).
        /// </summary>
        public static float KrossProduct(Vector2F a, Vector2F b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }

    /// <summary>
    /// A 2×2 matrix. Transform multiplies a column vector: x' = M11·x + M12·y, y' = M21·x + M22·y.
    /// </summary>
    public struct Matrix2F
    {
        public float M11;
        public float M12;
        public float M21;
        public float M22;

        public Matrix2F(float m11, float m12, float m21, float m22)
        {
            M11 = m11;
            M12 = m12;
            M21 = m21;
            M22 = m22;
        }

        public static Vector2F Transform(Matrix2F m, Vector2F v)
        {
            return new Vector2F(m.M11 * v.X + m.M12 * v.Y, m.M21 * v.X + m.M22 * v.Y);
        }
    }

    /// <summary>A line segment from P0 to P1.</summary>
    public struct Segment
    {
        public Vector2F P0;
        public Vector2F P1;

        public Segment(Vector2F p0, Vector2F p1)
        {
            P0 = p0;
            P1 = p1;
        }
    }

    public static class DistanceMethods
    {
        public static double Distance(Vector2F a, Vector2F b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
