namespace ShapMethod
{
    /// <summary>
    /// A point in double precision for the convex hull and the point sorts. Two CPoints are equal
    /// when their coordinates are.
    /// </summary>
    public class CPoint
    {
        public double x;
        public double y;

        public CPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public CPoint(Vector2F v) : this(v.X, v.Y)
        {
        }

        public Vector2F ToVector2F()
        {
            return new Vector2F(x, y);
        }

        /// <summary>
        /// Twice the signed area of the triangle a, b, c: positive when c lies to the left of the
        /// line a→b (counter-clockwise with y up), negative to the right, zero on the line.
        /// </summary>
        public static double Area2(CPoint a, CPoint b, CPoint c)
        {
            return (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);
        }

        public override bool Equals(object obj)
        {
            CPoint p = obj as CPoint;
            return p != null && p.x == x && p.y == y;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() * 31);
        }
    }

    /// <summary>
    /// A node of a circular doubly linked list of CPoints. A new node is a ring of one.
    /// </summary>
    public class CDLL
    {
        public CPoint val;
        public CDLL Next;
        public CDLL Prev;

        public CDLL(CPoint val)
        {
            this.val = val;
            Next = this;
            Prev = this;
        }

        /// <summary>Inserts node after this one and returns node.</summary>
        public CDLL Append(CDLL node)
        {
            node.Prev = this;
            node.Next = Next;
            Next.Prev = node;
            Next = node;
            return node;
        }

        /// <summary>Inserts node before this one and returns node.</summary>
        public CDLL Prepend(CDLL node)
        {
            node.Next = this;
            node.Prev = Prev;
            Prev.Next = node;
            Prev = node;
            return node;
        }

        /// <summary>Takes this node out of its ring; its neighbours are joined.</summary>
        public void Delete()
        {
            Prev.Next = Next;
            Next.Prev = Prev;
            Next = this;
            Prev = this;
        }

        public int Size()
        {
            int n = 1;
            for (CDLL p = Next; p != this; p = p.Next)
                n++;
            return n;
        }

        /// <summary>Copies the ring's values, from this node forward, into arr at start.</summary>
        public void CopyInto(CPoint[] arr, int start)
        {
            CDLL p = this;
            do
            {
                arr[start++] = p.val;
                p = p.Next;
            } while (p != this);
        }
    }

    /// <summary>
    /// In-place quicksorts of CPoints: Quicksort_L by rising x, Quicksort_B by falling x; equal x
    /// is ordered by y the same way.
    /// </summary>
    public static class Polysort
    {
        public static void Quicksort_L(CPoint[] pts)
        {
            Sort(pts, 0, pts.Length - 1, 1);
        }

        public static void Quicksort_B(CPoint[] pts)
        {
            Sort(pts, 0, pts.Length - 1, -1);
        }

        private static int Compare(CPoint a, CPoint b, int sign)
        {
            int c = a.x.CompareTo(b.x);
            if (c == 0)
                c = a.y.CompareTo(b.y);
            return sign * c;
        }

        private static void Sort(CPoint[] pts, int lo, int hi, int sign)
        {
            while (lo < hi)
            {
                CPoint pivot = pts[(lo + hi) / 2];
                int i = lo, j = hi;
                while (i <= j)
                {
                    while (Compare(pts[i], pivot, sign) < 0) i++;
                    while (Compare(pts[j], pivot, sign) > 0) j--;
                    if (i <= j)
                    {
                        CPoint t = pts[i]; pts[i] = pts[j]; pts[j] = t;
                        i++; j--;
                    }
                }
                // Recurse into the smaller part and loop on the larger one.
                if (j - lo < hi - i)
                {
                    Sort(pts, lo, j, sign);
                    lo = i;
                }
                else
                {
                    Sort(pts, i, hi, sign);
                    hi = j;
                }
            }
        }
    }
}
