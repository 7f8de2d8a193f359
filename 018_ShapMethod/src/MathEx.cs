/*
 * Static 2D geometry helpers for Vector2F point sets. They cover trig wrappers, extreme-coordinate
 * scans, rounding, a least-squares line fit, convex hulls, the minimum-area enclosing rectangle,
 * the largest inscribed triangle, quadrilateral and pentagon, segment intersection, and point
 * ordering. The hull is built on CPoint, CDLL and Polysort: points are converted to CPoint, split
 * into two chains around the line joining the first and last sorted points, pruned, and converted
 * back. The rectangle and inscribed-polygon searches treat their input array as an ordered closed
 * polygon, such as the output of ConvexHull. Rotation and the Top, Bottom, Left and Right scans
 * serve the rectangle search. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ShapMethod
{
    public static class MathEx
    {
        public const double PI = 3.1415926535897931;
        public const double TwoPI = 6.2831853071795862;

        public const double SquaredPI = 9.8696044010893579;
        public const double HalfPI = 1.5707963267948966;

        /// <summary>
        /// Absolute tolerance used only by ApproxEquals; it is not scaled by the size of the
        /// operands.
        /// </summary>
        public const float EpsilonF = 4.7683716E-07f;
        public const double EpsilonD = 8.8817841970012523E-16;
        public static double Abs(double x)
        {
            return Math.Abs(x);
        }

        public static double Sin(double value)
        { return Math.Sin(value); }

        public static double Cos(double value)
        {
            return Math.Cos(value);
        }

        /// <summary>
        /// These reciprocal functions use floating-point division, so a zero denominator such as
        /// Sin(0) in Csc gives infinity rather than throwing.
        /// </summary>
        public static double Cot(double value)
        {
            return 1.0/ Math.Tan(value);
        }

        public static double Sec(double value)
        {
            return 1.0 / Math.Cos(value);
        }

        public static double Csc(double value)
        {
            return 1.0 / Math.Sin(value);
        }

        public static double Atan(double value)
        {
            return Math.Atan(value);
        }

        public static double Sinh(double value)
        {
            return Math.Sinh(value);
        }

        public static double Cosh(double value)
        {
            return Math.Cosh(value);
        }

        public static double Coth(double value)
        {
            return 1.0/ Math.Tanh(value);
        }

        public static double Sech(double value)
        {
            return 1.0 / MathEx.Cosh(value);
        }

        public static double Csch(double value)
        {
            return 1.0 / MathEx.Sinh(value);
        }

        public static bool ApproxEquals(float a,float b)
        {
            return Math.Abs(a - b) <= MathEx.EpsilonF;
        }
        
        /// <summary>
        /// Returns the largest Y and sets index to its position. The strict comparison keeps the
        /// first index on ties. An empty array returns Single.MinValue with index 0.
        /// </summary>
        public static float Top(Vector2F[] points, ref int index)
        {
            float topvalue = Single.MinValue;
            index = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].Y >topvalue )
                {
                    topvalue = points[i].Y;
                    index = i;
                }
            }
            return topvalue;
        }
        /// <summary>
        /// Returns the smallest X and sets index to the first position holding it. An empty array
        /// returns Single.MaxValue with index 0.
        /// </summary>
        public static float Left(Vector2F[] points, ref int index)
        {
            float leftValue = Single.MaxValue;
            index = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].X < leftValue)
                {
                    leftValue = points[i].X;
                    index = i;
                }
            }

            return leftValue;
        }
        /// <summary>
        /// Returns the largest X and sets index to the first position holding it. An empty array
        /// returns Single.MinValue with index 0.
        /// </summary>
        public static float Right(Vector2F[] points,ref int index)
        {
            float rightValue = Single.MinValue;
            index = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].X > rightValue)
                {
                    rightValue = points[i].X;
                    index = i;
                }
            }

            return rightValue;
        }
        /// <summary>
        /// Returns the smallest Y and sets index to the first position holding it. An empty array
        /// returns Single.MaxValue with index 0.
        /// </summary>
        public static float Bottom(Vector2F[] points, ref int index)
        {
            float bottomValue = Single.MaxValue;
            index = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].Y < bottomValue)
                {
                    bottomValue = points[i].Y;
                    index = i;
                }
            }
            return bottomValue;
        }
        /// <summary>
        /// The seeds act as bounds on the result. If every value is below 1, maxValue stays 1, and
        /// if every value is above 100000, minValue stays 100000. For example, {0.2, 0.5} yields
        /// max 1 and min 0.2, and an empty list yields 1 and 100000.
        /// </summary>
        public static void MaxMin(List<double> p,ref double maxValue,ref double minValue)
        {
            double maxval = 1;
            double minval = 100000;
            foreach (double t in p)
            {
                double d = t;
                if (d > maxval)
                {
                    maxval = d;
                }
                if (d < minval)
                {
                    minval = d;
                }
            }
            maxValue = maxval;
            minValue = minval;
        }
        /// <summary>
        /// Replaces each value x with (max - x) / max in place, so the largest value becomes 0. For
        /// example, with max 4 the value 1 becomes 0.75. MaxMin never reports a max below 1, so the
        /// divisor cannot be zero.
        /// </summary>
        public static void UnNormalizingArray(List<double> buffer)
        {
            double maxx = 0.0;
            double minx = 0.0;
            MaxMin(buffer, ref maxx, ref minx);
            for (int h = buffer.Count, i = 0; i < h; i++)
            {
                buffer[i] = (maxx - buffer[i]) / maxx;

            }

        }
        /// <summary>
        /// Rounds halves toward zero. 2.5 gives 2 and 2.6 gives 3. For -2.5 the cast truncates to
        /// -2 and the remainder -0.5 is not below -0.5, so -2 is returned, while -2.6 gives -3.
        /// </summary>
        public static int Round(double d)
        {
            int integralPart = (int)d;
            double criteria = d >= 0 ? 0.5 : -0.5;

            if (d >= 0 && d - integralPart > criteria)
            {
                return integralPart + 1;
            }
            else if (d < 0 && d - integralPart < criteria)
            {
                return integralPart - 1;
            }
            else
            {
                return integralPart;
            }

        }
        /// <summary>
        /// Least-squares fit of y = k*x + b. Returns false, leaving k and b untouched, for fewer
        /// than two points. For example, (0,1) and (1,3) give Σx=1, Σy=4, Σxx=1, Σxy=3, n=2, so k =
        /// (4 - 6) / (1 - 2) = 2 and b = (4 - 2) / 2 = 1.
        /// </summary>
        public static bool FitToLine(Vector2F[] pt,ref double k ,ref double b )
        {
            double sum_X = 0.0;
            double sum_Y = 0.0;
            double sum_XX = 0.0;
            double sum_XY = 0.0;
            if (pt.Length < 2)
            {
                return false;
            }
            int count = pt.Length;
            foreach(Vector2F p in pt)
            {
                sum_X += p.X;
                
                sum_Y += p.Y;
                sum_XX += p.X * p.X;
                
                sum_XY += p.X * p.Y;

            }
            // The denominator is zero when all X values are equal, i.e. a vertical set. The slope
            // is then reported as Int32.MaxValue with b 0 and a false result.
            if((sum_X*sum_X - sum_XX*count) == 0.0)
            {
                k = Int32.MaxValue;
                b = 0;
                return false;
            }          
            k = (sum_Y * sum_X - 1.0 * sum_XY * count) / (sum_X * sum_X - sum_XX * count);
            b = (sum_Y - sum_X * k) /count;
            return true;
        }
        public static double RadiansToDegrees(double radians)
        {
            return radians * (180.0 / System.Math.PI);
        }
        public static double DegressToRadians(double degrees)
        {
            return degrees *( System.Math.PI / 180.0);
        }
        /// <summary>
        /// Copies the points into CPoint objects, runs convexhull, and converts the hull back to a
        /// new Vector2F array; the input array is not reordered.
        /// </summary>
        public static Vector2F[] ConvexHull(Vector2F[] pts)
        {
            CPoint[] cppts = new CPoint[pts.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                cppts[i] = new CPoint(pts[i]);
            }
            cppts = convexhull(cppts);
            Vector2F[] chpoints = new Vector2F[cppts.Length];
            for (int i = 0; i < chpoints.Length; i++)
            {
                chpoints[i] = cppts[i].ToVector2F();
            }
            return chpoints;
        } 
        /// <summary>
        /// Takes the hull of the stroke's Points collection through the matching overload.
        /// </summary>
        public static Vector2F[] ConvexHull(RecongPenStroke stroke)
        {
            return ConvexHull(stroke.Points);
           
        }
        /// <summary>
        /// Same conversion as the array overload, but reads from a List.
        /// </summary>
        public static Vector2F[] ConvexHull(List<Vector2F> points)
        {
            CPoint[] cppts = new CPoint[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                cppts[i] = new CPoint(points[i]);
            }
            cppts = convexhull(cppts);
            Vector2F[] chpoints = new Vector2F[cppts.Length];
            for (int i = 0; i < chpoints.Length; i++)
            {
                chpoints[i] = cppts[i].ToVector2F();
            }
            return chpoints;
        }
        /// <summary>
        /// Inputs of zero or one point are returned as they are. Otherwise the hull is built as two
        /// chains between the first and last points after sorting.
        /// </summary>
        private static CPoint[] convexhull(CPoint[] pts)
        {
            int n = pts.Length;
            if (n <= 1)
                return pts;

            //Sort by increasing x coordinate
            Polysort.Quicksort_L(pts);

            // baseLine0 seeds both chains and baseLine1 is added to both after the loop. Both
            // endpoints score zero area against their own line, so the loop never adds them.
            CPoint baseLine0 = pts[0];
            CPoint baseLine1 = pts[n - 1];

            CDLL top = new CDLL(baseLine0);
            CDLL bottom = new CDLL(baseLine0);

            // Points strictly on one side of the base line are appended to bottom and points on
            // the other side are prepended to top. Points exactly on the line are dropped here,
            // because they cannot be hull vertices between the two extremes.
            for (int i = 0; i < n; i++)
            {
                double signedArea = CPoint.Area2(baseLine0, baseLine1, pts[i]);
                if (signedArea > 0)
                    bottom = bottom.Append(new CDLL(pts[i]));
                else if (signedArea < 0)
                    top = top.Prepend(new CDLL(pts[i]));
            }
            top = top.Prepend(new CDLL(baseLine1));
            bottom = bottom.Append(new CDLL(baseLine1)).Next;
            
            // Pruning runs on each chain separately, so each keeps only strictly turning vertices.
            eliminate(top);
            eliminate(bottom);

            // After pruning, a chain can end with the point the other chain starts with. Deleting
            // that copy keeps each extreme point to one occurrence in the output.
            if (top.Prev.val.Equals(bottom.val))
                top.Prev.Delete();
            if (bottom.Prev.val.Equals(top.val))
                bottom.Prev.Delete();
            
            // The result is the top chain followed by the bottom chain, and its length is the sum
            // of both chain sizes.
            CPoint[] ch = new CPoint[top.Size() + bottom.Size()];
            top.CopyInto(ch, 0);
            bottom.CopyInto(ch, top.Size());

            return ch;
        }

        /// <summary>
        /// Walks the linked ring from start. A triple (current, next, next-next) with Area2 &lt; 0
        /// is kept and the walk advances. Otherwise the middle node is deleted and the walk steps
        /// back one node, so the previous triple is rechecked against the new neighbour. Zero-area
        /// (collinear) middles are deleted as well.
        /// </summary>
        private static void eliminate(CDLL start)
        { //start on top half
            CDLL current = start;
            CDLL end = start.Prev;
            bool flag = false;
            // The flag is set once current reaches the node two before start. This keeps the loop
            // from stopping on an early pass where current.Next happens to equal start.
            while ((current.Next != start) || flag == false)
            {
                if (current.Next == end)
                {  //moving onto bottom half
                    flag = true;
                }
                if (CPoint.Area2(current.val, current.Next.val, current.Next.Next.val) < 0)
                {
                    current = current.Next;
                }
                else
                {
                    current.Next.Delete(); //delete the middle one
                    current = current.Prev;
                }
            }

        }

        /// <summary>
        /// 计算矩阵的矩阵变换，将点集按照一定的方向进行旋转，
        /// </summary>
        /// <param name="oldPoints"></param>
        /// <param name="original"></param>
        /// <param name="matrix"></param>
        /// <param name="newPoints"></param>
        public static void Rotation(Vector2F[] oldPoints , Vector2F original, Matrix2F matrix,ref Vector2F[] newPoints)
        {
            newPoints = new Vector2F[oldPoints.Length];
            for (int i = 0; i < oldPoints.Length; i++)
            {
                newPoints[i] = Matrix2F.Transform(matrix, oldPoints[i] - original);
                newPoints[i] = newPoints[i] + original;
            }

        }

        /// <summary>
        /// For each closed-polygon edge i -&gt; i+1 (the last edge wraps to points[0]), all points
        /// are rotated about points[i] by a matrix built from the edge's unit direction. The
        /// axis-aligned bounds in that frame give a candidate rectangle, and the smallest one wins.
        /// Its corners are then rotated back to produce vertex. Height and Width describe the
        /// winning rectangle, and the return value is its area.
        /// </summary>
        public static double MinAreaEnclosingRectangle(Vector2F[] points,ref Vector2F[] vertex,ref double Height,ref double Width)
        {  
            //如果凸包点个数不大于2，我们不予计算
            if (points.Length <= 2)
            {
                vertex = new Vector2F[4];
                vertex[0] = Vector2F.Zero;
                vertex[1] = Vector2F.Zero;
                vertex[2] = Vector2F.Zero;
                vertex[3] = Vector2F.Zero;
                Height = Width = 0;
                return 0.0;
            }
            Vector2F start, end, second0 = Vector2F.Zero;
            Vector2F first = Vector2F.Zero, third = Vector2F.Zero, fourth = Vector2F.Zero;
            
            Vector2F[] newPoints = null;
            // 获得点集的最大值最小值
            float maxvalue,minvalue, leftvalue, rightvalue, S;
            // 将当前的矩阵面积设为Float 类型的最大值
            float area = float.MaxValue;
            int index = 0, tIndex, bIndex, lIndex, rIndex;
            // 循环开始进行遍历计算，Cl是两个凸包顶点之间的距离
            for (int i = 0; i < points.Length; i++)
            {
                start = points[i];
                end = i+1 == points.Length ? points[0] : points[i + 1];
                Vector2F C = end - start;
                // If two consecutive points coincide, Cl is 0 and the divisions give NaN. S is
                // then NaN, and NaN < area is false, so such an edge is never chosen.
                double Cl = C.GetLength();
                double d0 = C.X / Cl;
                double d1 = C.Y / Cl;
                double d2 = -C.Y / Cl;
                double d3 = C.X / Cl;
                //以凸包的其中一边作为起点
                Matrix2F matrix = new Matrix2F((float)d0, (float)d1, (float)d2, (float)d3);
                //计算所有凸包顶点经过矩阵变化之后的坐标
                Rotation(points, points[i], matrix, ref newPoints);
                tIndex = 0;
                bIndex = 0;
                lIndex = 0;
                rIndex = 0;
                

               //计算当前点集重心点线在各个方向的边界值
                maxvalue = Top(newPoints, ref tIndex);
                minvalue = Bottom(newPoints, ref bIndex);
                leftvalue = Left(newPoints, ref lIndex);
                rightvalue = Right(newPoints, ref rIndex);//得到上下左右四个边界值
                //由上面求得的边界值求得计算矩阵的面积，
                S = Math.Abs(maxvalue - minvalue) * Math.Abs(leftvalue - rightvalue);
                //如果当前矩阵的面积小于最小矩阵面积，进行数据备份
                if (S < area)
                {
                    //更新当前矩阵面积
                    area = S;
                    // The winning corners are stored in the rotated frame of edge index, which is
                    // why the final step rebuilds that edge's matrix.
                    index = i;//更新当前边所在的数组小标
                    first = new Vector2F(leftvalue, maxvalue);
                    second0 = new Vector2F(leftvalue, minvalue);
                    third = new Vector2F(rightvalue, maxvalue);
                    fourth = new Vector2F(rightvalue, minvalue);
                    Height = Math.Abs(maxvalue - minvalue);
                    Width = Math.Abs(leftvalue - rightvalue);
                }
            }
            //计算最终的夹角矩阵，主要是面积的值可以进行近似
            start = points[index];
            end = index + 1 == points.Length ? points[0] : points[index + 1];
            Vector2F edge = end - start;
            double edgeLength = edge.GetLength();
            // The same direction cosines as in the loop, with the signs of the two sine entries
            // swapped. This turns the corners back by the opposite angle about the same pivot
            // points[index].
            double c0 = edge.X / edgeLength;
            double c1 = -edge.Y / edgeLength;
            double c2 = edge.Y / edgeLength;
            double c3 = edge.X / edgeLength;
            Matrix2F mat = new Matrix2F((float)c0, (float)c1, (float)c2, (float)c3);
            Vector2F[] boxCorners = new Vector2F[4];
            vertex = new Vector2F[4];
            // The corner order right-bottom, right-top, left-top, left-bottom walks around the
            // rectangle, so vertex comes out as a consecutive polygon.
            boxCorners[0] = fourth; boxCorners[1] = third;
            boxCorners[2] = first; boxCorners[3] = second0;
            Rotation(boxCorners, points[index], mat, ref vertex);
            return area;
        }
        /// <summary>
        /// Shoelace formula over the polygon in array order, closing from the last point back to
        /// the first. Taking the absolute value makes the winding direction irrelevant. For the
        /// unit square (0,0),(1,0),(1,1),(0,1) the terms are 0, 1, 1 and the closing 0, so the sum
        /// 2 halves to 1. An empty array throws on chpts[-1].
        /// </summary>
        public static double AreaConvexHull(Vector2F[] chpts)
        {
            double conhessArea = 0;
            for (int i = 0; i < chpts.Length - 1; i++)
            {
                //x0*y1 - y0 * x1;
                conhessArea += chpts[i].X * chpts[i + 1].Y - chpts[i].Y * chpts[i + 1].X;
            }
            conhessArea += chpts[chpts.Length - 1].X * chpts[0].Y - chpts[chpts.Length - 1].Y * chpts[0].X;
            
            
            return Math.Abs(conhessArea/2);
            
            
        }
        /// <summary>
        /// List version of the shoelace area with the same closing term and absolute value.
        /// </summary>
        public static double AreaConvexHull(List<Vector2F> chpts)
        {
            double conhessArea = 0;
            for (int i = 0; i < chpts.Count - 1; i++)
            {
                //x0*y1 - y0 * x1;
                conhessArea += chpts[i].X * chpts[i + 1].Y - chpts[i].Y * chpts[i + 1].X;
            }
            conhessArea += chpts[chpts.Count - 1].X * chpts[0].Y - chpts[chpts.Count - 1].Y * chpts[0].X;
            return Math.Abs(conhessArea / 2);

        }
        /// <summary>
        /// Area of the polygon A-B-C-D in that order. A self-crossing order gives a different value
        /// from the convex quadrilateral on the same points.
        /// </summary>
        public static double AreaQuadrilateral(Vector2F A,Vector2F B,Vector2F C,Vector2F D)
        {
                      
           Vector2F[] points = { A, B, C, D };
           
            return AreaConvexHull(points);
        }
        /// <summary>
        /// Area of the polygon A-B-C-D-E taken in argument order by the shoelace sum.
        /// </summary>
        public static double AreaFiveAgeFig(Vector2F A, Vector2F B, Vector2F C, Vector2F D,Vector2F E )
        {
            Vector2F[] points = { A, B, C, D,E};
            return AreaConvexHull(points);
        }
        /// <summary>
        /// Allocates a new three-element array and passes its elements by reference, so the chosen
        /// vertices land directly in triangle.
        /// </summary>
        public static double AltConvexHull(Vector2F[] chpts, ref Vector2F[] triangle)
        {
            triangle = new Vector2F[3];
            //通过调用Initial 方法进行三个点的坐标初始化
            triangle.Initialize();
            return AltConvexHull(chpts, ref triangle[0], ref triangle[1], ref triangle[2]);
        }
        /// <summary>
        /// 求取凸包图形中三个点的坐标
        /// </summary>
        /// <param name="chpts"></param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <returns></returns>
        public static double AltConvexHull(Vector2F[] chpts, ref Vector2F A, ref Vector2F B, ref Vector2F C)
        {
           
            // Tries every index triple i < j < k, which is cubic in the number of points. It
            // tracks the largest absolute Vector2F.KrossProduct of the two edge vectors from
            // chpts[i] and halves that value on return. The strict comparison keeps the first
            // triple found on ties, and fewer than three points gives 0 with all outputs zero.
            Vector2F v1 = Vector2F.Zero;
            Vector2F v2 = Vector2F.Zero;
            A = Vector2F.Zero;
            B = Vector2F.Zero;
            C = Vector2F.Zero;
            double tArea = (double.MinValue);
            double tri = (double)(0.0f);
            //当只有两个凸包顶点的时候，我们不予计算
            if (chpts.Length < 3)
            {
                A = Vector2F.Zero;
                B = Vector2F.Zero;
                C = Vector2F.Zero;
                return 0;
            }

            for (int i = 0; i < chpts.Length - 2; i++)
            {
                for (int j = i + 1; j < chpts.Length - 1; j++)
                {
                    //计算出两条边的向量差
                    v1.X = chpts[j].X - chpts[i].X;
                    v1.Y = chpts[j].Y - chpts[i].Y;
                    for (int k = j + 1; k < chpts.Length; k++)
                    {
                        //向量1和向量2的叉积
                        v2.X = chpts[k].X - chpts[i].X;
                        v2.Y = chpts[k].Y - chpts[i].Y;
                        tri = (double)Math.Abs(Vector2F.KrossProduct(v2, v1));
                        //如果当前的赋值大于前一个赋值
                        if (tri > tArea)
                        {
                            //重新赋值
                            tArea = tri;
                            A = chpts[i];
                            B = chpts[j];
                            C = chpts[k];
                        }
                    }
                }
            }
            return tArea / 2;


        }
        /// <summary>
        /// 计算四边形的接近最大值或准最大值
        /// </summary>
        /// <param name="chpts"></param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        public static double AlqConvexHull(Vector2F[] chpts, ref Vector2F A, ref Vector2F B, ref Vector2F C, ref Vector2F D)
        {
            // Tries every increasing index quadruple, which is quartic in the number of points.
            // Increasing indices keep each quadrilateral in the array's own order, so ordered hull
            // vertices give non-crossing shapes. AreaQuadrilateral already halves, so tArea is
            // returned as it is. With four or more points at least one candidate beats
            // Double.MinValue.
            A = Vector2F.Zero;
            B = Vector2F.Zero;
            C = Vector2F.Zero;
            D = Vector2F.Zero;
            Double tArea = Double.MinValue;
            Double t = 0.0f;
            //如果凸包的数组长度小于4，则返回
            if (chpts.Length < 4)
            {
                return 0;
            }
            //对一个凸包图形求取其最大内接四边形。通过考虑其所有可能的四边形选择。
            for (int n = 0; n < chpts.Length - 3; n++)
            {
                for (int i = n + 1; i < chpts.Length - 2; i++)
                {
                    for (int j = i + 1; j < chpts.Length - 1; j++)
                    {
                        for (int k = j + 1; k < chpts.Length; k++)
                        {


                            t = Math.Abs(AreaQuadrilateral(chpts[n], chpts[i], chpts[j], chpts[k]));

                            if (t > tArea)
                            {
                                tArea = t;
                                A = chpts[n];
                                B = chpts[i];
                                C = chpts[j];
                                D = chpts[k];
                            }
                        }
                    }
                }
            }
            return tArea;
        }
        /// <summary>
        /// 计算接近图形的最大面积。主要是面积是可以近似区分的
        /// </summary>
        /// <param name="chpts"></param>
        /// <param name="lqPoints"></param>
        /// <returns></returns>
        public static double AlqConvexHull(Vector2F[] chpts,ref Vector2F[] lqPoints)
        {
            // Allocates a new four-element array and fills it by reference through the
            // five-argument overload.
            lqPoints = new Vector2F[4];
            lqPoints.Initialize();
            return AlqConvexHull(chpts,ref lqPoints[0],ref lqPoints[1],ref lqPoints[2],ref lqPoints[3]);
        }

        /// <summary>
        /// //计算FAge图形的最大值相似的边界
        /// </summary>
        /// <param name="chpts"></param>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <param name="C"></param>
        /// <param name="D"></param>
        /// <param name="E"></param>
        /// <returns></returns>
        public static double AlFAgeConvexHull(Vector2F[] chpts, ref Vector2F A, ref Vector2F B, ref Vector2F C, ref Vector2F D,ref Vector2F E)
        {
            // Tries every increasing index quintuple, which is fifth-order in the number of
            // points. The vertices are kept in array order for the same reason as the
            // quadrilateral search. Fewer than five points returns 0 with all outputs zero, and
            // ties keep the first pentagon found.
            A = Vector2F.Zero;
            B = Vector2F.Zero;
            C = Vector2F.Zero;
            D = Vector2F.Zero;
            E = Vector2F.Zero;
            Double tArea = Double.MinValue;
            Double t = 0.0f;
            //如果凸包的数组长度小于5
            if (chpts.Length < 5)
            {
                return 0;
            }
            //对一个凸包形状求其最大内接五边形，以集合数组中包含的所有可能的五边形选择的形式。
            for (int s = 0; s < chpts.Length - 4; s++)
            {
                for (int n = s + 1; n < chpts.Length - 3; n++)
                {
                    for (int i = n + 1; i < chpts.Length - 2; i++)
                    {
                        for (int j = i + 1; j < chpts.Length - 1; j++)
                        {
                            for (int k = j + 1; k < chpts.Length; k++)
                            {
                                t = Math.Abs(AreaFiveAgeFig(chpts[s], chpts[n], chpts[i], chpts[j], chpts[k]));
                                if (t > tArea)
                                {
                                    tArea = t;
                                    A = chpts[s];
                                    B = chpts[n];
                                    C = chpts[i];
                                    D = chpts[j];
                                    E = chpts[k];
                                }
                            }
                        }
                    }
                }
            }
            return tArea;
        }


        /// <summary>
        /// 计算凸包中最大内接五边形的顶点
        /// </summary>
        /// <param name="chpts"></param>
        /// <param name="pentagonPoints"></param>
        /// <returns></returns>
        public static double AlFAgeConvexHull(Vector2F[] chpts, ref Vector2F[] pentagonPoints)
        {
            // Allocates a new five-element array and fills it by reference through the
            // six-argument overload.
            pentagonPoints = new Vector2F[5];
            pentagonPoints.Initialize();
            return AlFAgeConvexHull(chpts, ref pentagonPoints[0], ref pentagonPoints[1], ref pentagonPoints[2], ref pentagonPoints[3], ref pentagonPoints[4]);
        }

        /// <summary>
        /// 线线相交的坐标 主要用于计算参数值，并强制执行检查是否在线段范围之内
        /// </summary>
        /// <param name="lp1"></param>
        /// <param name="lp2"></param>
        /// <param name="lp3"></param>
        /// <param name="lp4"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="extendA"></param>
        /// <param name="extendB"></param>
        /// <returns></returns>
        private static bool LinesIntersect(Vector2F lp1,Vector2F lp2,Vector2F lp3,Vector2F lp4,ref double x,ref double y,bool returnpoint ,bool extendA,bool extendB)
        {
            // ua is the position of the intersection along lp1->lp2 and ub its position along
            // lp3->lp4, where 0 and 1 are the endpoints. For example, (0,0)-(2,2) against
            // (0,2)-(2,0) gives div = -8 and ua = ub = 0.5, so the point is (1,1).
            double xD1, yD1, xD2, yD2, xD3, yD3;
            double ua, ub, div;

            double x1 = lp1.X, x2 = lp2.X, x3 = lp3.X, x4 = lp4.X;
            double y1 = lp1.Y, y2 = lp2.Y, y3 = lp3.Y, y4 = lp4.Y;
            //确保两条边线不会没有相交的斜率，两个线
            xD1 = x2 - x1;
            xD2 = x4 - x3;
            yD1 = y2 - y1;
            yD2 = y4 - y3;
            // A zero div means the lines are parallel or collinear, and both cases report no
            // intersection.
            div = yD2 * xD1 - xD2 * yD1;
            //判断两条线的斜率相交
            if (div == 0) return false; // parallel lines

            //在线1和线2之间搜索一个参数值使其线段相交
            xD3 = x1 - x3;
            yD3 = y1 - y3;

            ua = (xD2 * yD3 - yD2 * xD3) / div;
            ub = (xD1 * yD3 - yD1 * xD3) / div;

            //如果不允许进行边界外部的插值，我们可以进行线段缩短实现线段数值参数的控制
            if (!extendA)
                if (ua < 0 || ua > 1) return false; // intersection not within line segment
            if (!extendB)
                if (ub < 0 || ub > 1) return false; // intersection not within line segment
            // When either line may be extended, the point is written whether or not returnpoint is
            // set.
            if (extendA || extendB)
            { // lines do intersect somewhere, return point     
                x = x1 + ua * (x2 - x1);
                y = y1 + ua * (y2 - y1);
                return true;
            }

            // The bounds are inclusive, so segments that only touch at an endpoint count as
            // intersecting.
            if (ua >= 0.0 && ua <= 1.0 && ub >= 0.0 && ub <= 1.0)//如果两者参数都落在相交控制值之内
            {   // lines do intersect somewhere, return point (fast)     
                if (returnpoint)
                {
                    x = x1 + ua * (x2 - x1);
                    y = y1 + ua * (y2 - y1);
                }
                return true;
            }
            return false; // lines intersect outside
        }
        /// <summary>
        /// 判断两个直线是否相交
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static bool LinesIntersect(Segment line1, Segment line2)
        {
            double x = 0, y = 0;
            // Only a yes or no is needed, so returnpoint is false and x and y are discarded. Both
            // segments are treated as closed, and swapping P0 and P1 does not change the answer.
            return LinesIntersect(line1.P1, line1.P0, line2.P1, line2.P0, ref x, ref y, false, false, false);

        }
        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            var tmp = lhs;
            lhs = rhs;
            rhs = tmp;
        }
        /// <summary>
        /// 二维重心点排序法(顺时针)
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Vector2F[] Point2DSort_Clockwise(Vector2F[] points)
        {
            //----------------------------------------------------
            CPoint[] cppts = new CPoint[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                cppts[i] = new CPoint(points[i]);
            }
            //首先将收集到的凸包点进行排序
            Polysort.Quicksort_L(pts: cppts);
            int n = cppts.Length;

            //各选择两个极值点，准备进行快速排序
            CPoint point_min = cppts[0];
            CPoint point_max = cppts[n - 1];
            List<CPoint> bottomlist = new List<CPoint>();
            List<CPoint> toplist = new List<CPoint>();
            // Each extreme is seeded into one list, and the loop skips it because it scores zero
            // area. Any other point lying exactly on the dividing line is dropped from the output.
            bottomlist.Add(point_min);
            toplist.Add(point_max);

            for (int i = 0; i < n; i++)
            {
                double signedArea = CPoint.Area2(point_min, point_max, cppts[i]);
                // Here a positive Area2 sends a point to toplist, the opposite assignment from
                // convexhull.
                if (signedArea > 0)
                    toplist.Add(cppts[i]);
                else if (signedArea < 0)
                    bottomlist.Add(cppts[i]);
            }
            CPoint[] bottomPoints = bottomlist.ToArray();
            CPoint[] topPoints = toplist.ToArray();
            // Each half is sorted separately, bottom with Quicksort_L and top with Quicksort_B,
            // and the halves are concatenated bottom first.
            Polysort.Quicksort_L(bottomPoints);
            Polysort.Quicksort_B(topPoints);
            CPoint[] resultPoints = new CPoint[bottomPoints.Length + topPoints.Length];
            bottomPoints.CopyTo(resultPoints, 0);
            topPoints.CopyTo(resultPoints, bottomPoints.Length);
            Vector2F[] pointsF = new Vector2F[resultPoints.Length];
            for (int i = 0; i < resultPoints.Length; i++)
            {
                pointsF[i] = new Vector2F(resultPoints[i].x, resultPoints[i].y);
            }
            return pointsF;
            //------------------------------------------------------
        }
      
        /// <summary>
        /// 二维重心点排序法(逆时针)
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Vector2F[] Point2DSort_AntiClockwise(Vector2F[] points)
        {
            //----------------------------------------------------
            CPoint[] cppts = new CPoint[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                cppts[i] = new CPoint(points[i]);
            }
            //首先将收集到的凸包点进行排序
            Polysort.Quicksort_B(pts: cppts);
            int n = cppts.Length;

            //各选择两个极值点，准备进行快速排序
            CPoint point_min = cppts[0];
            CPoint point_max = cppts[n - 1];
            List<CPoint> bottomlist = new List<CPoint>();
            List<CPoint> toplist = new List<CPoint>();
            bottomlist.Add(point_min);
            toplist.Add(point_max);

            for (int i = 0; i < n; i++)
            {
                double signedArea = CPoint.Area2(point_min, point_max, cppts[i]);
                if (signedArea > 0)
                    toplist.Add(cppts[i]);
                else if (signedArea < 0)
                    bottomlist.Add(cppts[i]);
            }
            
            CPoint[] bottomPoints = bottomlist.ToArray();
            CPoint[] topPoints = toplist.ToArray();
            Polysort.Quicksort_B(bottomPoints);
            Polysort.Quicksort_L(topPoints);
            CPoint[] resultPoints = new CPoint[bottomPoints.Length + topPoints.Length];
            bottomPoints.CopyTo(resultPoints, 0);
            topPoints.CopyTo(resultPoints, bottomPoints.Length);
            Vector2F[] pointsF = new Vector2F[resultPoints.Length];
            for (int i= 0; i < resultPoints.Length; i++)
            {
                pointsF[i] = new Vector2F(resultPoints[i].x, resultPoints[i].y);
            }
            return pointsF;
            
            //------------------------------------------------------
        }
        /// <summary>
        /// Plain average of the vertex coordinates, not the area centroid of the polygon. An empty
        /// array gives 0f / 0, which is NaN in both components.
        /// </summary>
        public static Vector2F Center(Vector2F[] points)
        {
            Vector2F pc = Vector2F.Zero;
            float cx = 0;
            float cy = 0;
            foreach(Vector2F p in points)
            {
                cx += p.X;
                cy += p.Y;
            }
            pc.X = cx / points.Length;
            pc.Y = cy / points.Length;
            return pc;
        }

        public delegate T UnaryFunction<T>(T param);
    }
}
