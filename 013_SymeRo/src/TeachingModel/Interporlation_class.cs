/*
 * Samples a Bezier curve through the given control points and measures the distance between two
 * WPF points. The sampler steps t upward from 0 and evaluates each sample as a Bernstein-weighted
 * sum, taking binomial weights from a row of Pascal's triangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 中文:线性平滑工具
    /// </summary>
    public class MyBezier
    {
        /// <summary>
        /// 中文:用贝塞尔曲线连接各点(点数为2时只取起点,避免线条不齐)
        /// </summary>
        public static Point[] Draw_bezier_curves(Point[] points, int count, float step)
        {
            var pointlist = new List<Point>();
            float t = 0;
            while (true)
            {
                Point point_buffer = Bezier_func(t, points, count);
                // t advances before the exit test, so step 0.3 samples t = 0, 0.3, 0.6, 0.9; with
                // count below 2 only the t = 0 point is returned.
                t += step;
                pointlist.Add(point_buffer);
                if (t > 1 || count < 2) break;
            }
            return pointlist.ToArray();
        }
        /// <summary>
        /// 中文:t为0到1的变量 返回贝塞尔点
        /// </summary>
        private static Point Bezier_func(float t, Point[] points, int count)
        {
            Point point = new Point();
            var NMs = new float[count];
            float xpoint = 0, ypoint = 0;
            for (int k = 0; k < count; k++)
            {
                var combination = Calc_combination_number(count - 1, k);//组合数
                // Bernstein weight C(count-1,k)(1-t)^(count-1-k)t^k; for count 3 at t = 0.5 the
                // weights are 0.25, 0.5, 0.25.
                xpoint += (float)(combination * points[k].X * Math.Pow((1 - t), (count - 1 - k)) * Math.Pow(t, k));
                ypoint += (float)(combination * points[k].Y * Math.Pow((1 - t), (count - 1 - k)) * Math.Pow(t, k));
            }
            point.X = xpoint;
            point.Y = ypoint;
            return point;
        }
        /// <summary>
        /// 中文:求组合数
        /// </summary>
        private static ulong Calc_combination_number(int n, int k)
        {
            var buffer = new ulong[n + 1];
            buffer[0] = 1;
            for (int i = 1; i <= n; i++)
            {
                buffer[i] = 1;
                // Updating right to left keeps buffer[j-1] at the previous row's value, building
                // row n in place; n = 3 gives 1, 3, 3, 1.
                for (int j = i - 1; j >= 1; j--)
                    buffer[j] += buffer[j - 1];
                buffer[0] = 1;
            }
            return buffer[k];
        }
    }
    /// <summary>
    /// 中文:计算两点距离
    /// </summary>
    public class Classes_2_point_distance
    {
        /// <summary>
        /// 中文:2点间距离
        /// </summary>
        public static double Distance(Point p1, Point p2)
        {
            var x_length = p1.X - p2.X;
            var y_length = p1.Y - p2.Y;
            // Euclidean distance; (0,0) to (3,4) gives 5.
            return Math.Sqrt(x_length * x_length + y_length * y_length);
        }
    }
}
