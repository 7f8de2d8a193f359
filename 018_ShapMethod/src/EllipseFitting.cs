using System;
using System.Windows;
using System.Windows.Media;

namespace ShapMethod
{
    /// <summary>
    /// 椭圆拟合类，拟合算法主要使用最小二乘法，
    /// 椭圆扫描方向采用凸边形算法最大边法。
    /// </summary>
    public static class EllipseFitting
    {
        //此处开始是标准最小二乘法的椭圆拟合
        public static void GetEnclosedArcEllipseFeature(Vector2F[] Points, int fitTolerant, ref Vector2F[] temp_points)
        {
            // Row i of the design matrix takes its values from Points[i - 1], so the matrix rows
            // run 1..numpoints.
            int numpoints = Points.Length;   //此处不可以假设输入数组时，从1开始的，因为vs工程中的数组是从0开始的
            // The conic has six unknown coefficients, so fewer than six points are rejected;
            // exactly six points are accepted.
            if (numpoints < 6)
            {
                throw new ArgumentException("must more than 6 points");
            }

            // Only columns 1..6 and rows 1..numpoints are used; row 0 and column 0 stay zero.
            double[,] A = new double[numpoints + 1, 7];   //后面一个要留出来，为了从1开始。
            double[,] ATA = new double[7, 7];
            // C is filled below with three entries, C[1,3] = C[3,1] = -2 and C[2,2] = 1, so for a
            // coefficient vector p it gives p^T C p = b² - 4ac in terms of the x², xy and y²
            // coefficients.
            double[,] C = new double[7, 7];
            double[,] MC = new double[7, 7];
            double[,] MAMC = new double[7, 7];
            double[,] L = new double[7, 7];
            double[,] sca_Temp_D = new double[7, 7];
            double[] temp_D = new double[7];

            double[,] V = new double[7, 7];
            double[,] sca_Temp_C = new double[7, 7];

            double x, y;
            int nrot = 0;

            int fitTolerant0 = fitTolerant;
            // Row 1 holds x and row 2 holds y of the sampled ellipse points, in columns
            // 1..fitTolerant0.
            double[,] points = new double[3, fitTolerant0 + 1]; //必须要空出来，为了从1开始

            // Slots 1..6 hold the conic coefficients in the same order as the design matrix
            // columns: x², xy, y², x, y, constant.
            double[] pvec = new double[7]; //表示前7项的数组 3x3 矩阵

            C[1, 3] = -2;
            C[2, 2] = 1;
            C[3, 1] = -2;
            int i;
            // Each row is [x², xy, y², x, y, 1], so row·p is the conic value at that point; for
            // example, the point (2,3) gives the row [4, 6, 9, 2, 3, 1].
            for (i = 1; i <= numpoints; i++)
            {
                x = Points[i - 1].X; y = Points[i - 1].Y;
                A[i, 1] = x * x;
                A[i, 2] = x * y;
                A[i, 3] = y * y;
                A[i, 4] = x;
                A[i, 5] = y;
                A[i, 6] = 1;
            }


            // ATA = Aᵀ·A, the 6×6 scatter matrix that sums these rows over all points.
            A_TperB(A, A, ATA, numpoints, 6, numpoints, 6);  //ATA = A^TxA  A^T * A
            // choldc reads the upper triangle of ATA, overwrites its strict lower triangle, and
            // writes a lower-triangular L with L·Lᵀ equal to ATA, so ATA is not read again after
            // this call.
            choldc(ATA, 6, L);  //Cholesky矩阵分解（可以通过cholesky分解或QR分解进行求解）,如后面抄袭的方法（是不是和QR分解一样啊？）
            // sca_Temp_D becomes L⁻¹, computed by Gauss-Jordan elimination in inverse.
            inverse(L, sca_Temp_D, 6);  //矩阵求逆 sca_Temp_D = U
            // AperB_T multiplies by the transpose of its second argument, so MC = C·(L⁻¹)ᵀ.
            AperB_T(C, sca_Temp_D, MC, 6, 6, 6, 6);   //MC = C B_temp
            // MAMC = L⁻¹·C·L⁻ᵀ. It is symmetric because C is symmetric, and jacobi needs a
            // symmetric matrix: it fills temp_D with eigenvalues and the columns of V with the
            // matching eigenvectors.
            AperB(sca_Temp_D, MC, MAMC, 6, 6, 6, 6);  // MAMC = A_temp B_temp 
            //计算特征值和特征向量
            jacobi(MAMC, 6, temp_D, V, nrot);   //Jacobi方法计算对称阵的特征向量与特征值，6阶凸集，对称阵,也是我们计算的U^T * AB * U对称阵
            //计算 A_temp 的特征向量，也就是椭圆参数axbhcfgdk似乎是吧
            A_TperB(sca_Temp_D, V, sca_Temp_C, 6, 6, 6, 6);  //这应该就是根号下的矩阵，吗》》？》？（和QR分解算法抄袭的一样，不解求出来的是啥啊？）
            // sca_Temp_C = (L⁻¹)ᵀ·V, so each column maps one eigenvector back to coefficient
            // space; the loop below scales each column to unit Euclidean length, e.g. a column
            // (3,4,0,0,0,0) becomes (0.6,0.8,0,0,0,0).
            int Tn, Tn1; double sum;

            for (Tn = 1; Tn <= 6; Tn++)
            {
                sum = 0;
                for (Tn1 = 1; Tn1 <= 6; Tn1++)
                {
                    sum = sum + sca_Temp_C[Tn1, Tn] * sca_Temp_C[Tn1, Tn];
                }
                for (Tn1 = 1; Tn1 <= 6; Tn1++)
                {
                    sca_Temp_C[Tn1, Tn] = sca_Temp_C[Tn1, Tn] / (Math.Sqrt(sum));
                }
            }
            // double.Epsilon is the smallest positive double, so in practice any strictly negative
            // eigenvalue passes the test below.
            double thresh = double.Epsilon;   //用到了这个极小数
            int pos = 0;


            // pos ends as the highest index whose eigenvalue is negative. If none is negative, pos
            // stays 0, and column 0 of sca_Temp_C, which is never written, is copied as all zeros.
            for (int jcount = 1; jcount <= 6; jcount++)
            {
                if (temp_D[jcount] < 0 && Math.Abs(temp_D[jcount]) > thresh)
                    pos = jcount;  //选择所有特征值里的最小值
            }

            //至此，算出哪个是最小的特征值

            for (int k = 1; k <= 6; k++)
                pvec[k] = sca_Temp_C[k, pos];  //这个就是算出来的参数椭圆方程参数 axbhcfgdk似乎是吧。

            //算出来返回值是pvec数组包含参数椭圆方程参数 axbhcfgdk似乎是吧。

            draw_conic(pvec, fitTolerant0, points);

            // Only indices 1..fitTolerant0-1 are written, so temp_points must be at least
            // fitTolerant0 long; index 0 and any skipped slot keep whatever the caller stored
            // there.
            for (int k1 = 1; k1 < fitTolerant0; k1++)
            {
                // -1 is the marker draw_conic writes for directions with no real intersection; a
                // point is copied only when it and its next neighbour both carry real coordinates.
                if (points[1, k1] != -1 && points[1, k1 + 1] != -1)  //因为从1开始的，所以 开始的1点不做判断
                {
                    if (k1 < fitTolerant0)
                    {
                        temp_points[k1] = new Vector2F(points[1, k1], points[2, k1]);
                    }
                }
            }

            return;
        }

        //根据拟合的椭圆收到的坐标，返回椭圆长轴，短轴，矩阵，中心点X信息。
        public static void GetEllipseFeature(Vector2F[] temp_points, out System.Windows.Media.Matrix matrix, out double long_axi, out double short_axi)
        {
            // The outputs are assigned first because they are then passed by ref, which requires
            // definite assignment.
            long_axi = short_axi = 0;
            // The hull reduces the sampled points to their convex outline before the rectangle
            // search.
            Vector2F[] model_Contour = MathEx.ConvexHull(temp_points);
            Vector2F[] rect = new Vector2F[4];//返回参考长方形
            // MinAreaEnclosingRectangle fills rect with four corners and writes the two side
            // lengths into long_axi and short_axi.
            MathEx.MinAreaEnclosingRectangle(model_Contour, ref rect, ref long_axi, ref short_axi);

            // Halving turns the side lengths into semi-axes, e.g. a 200×100 rectangle gives 100
            // and 50.
            short_axi = (short_axi / 2);
            long_axi = long_axi / 2;

            // The matrix is built from the rectangle corners; the callers below read its M11 and
            // M12 as the components of the rotation direction.
            matrix = DrawFeatures.GetErMatrix(rect);
        }

        /// <summary>
        /// 圆弧识别，椭圆拟合在输入封闭圆弧点集进行拟合，拟合后拟合得到的参数反算得到特征点，
        /// 椭圆扫面方向使用凸边形最大边法求得
        /// </summary>
        /// <param name="Points">封闭椭圆弧点集Vector2F[] </param>
        /// <param name="temp_points">在检测阶段输出的Vector2F[]点集。</param>
        /// <param name="long_axi">出入的椭圆长轴double</param>
        /// <param name="short_axi">出入的椭圆短轴double</param>
        /// <param name="fistpt">椭圆弧起点 Point</param>
        /// <param name="endPt">椭圆弧终点 Point</param>
        /// <param name="islargArc">判断椭圆弧大弧小弧 bool</param>
        /// <param name="Direct">椭圆扫描方向 SweepDirection</param>
        /// <param name="rotatoAngle">输出的椭圆旋转角度 double</param>
        /// <param name="ptsOnArc">椭圆弧上的点 Vector2F[]</param>
        public static void GetArcOnEllipseFeature(Vector2F[] Points, Vector2F[] temp_points, out double long_axi, out double short_axi,
                                                  out Point fistpt, out Point endPt, out bool islargArc, out SweepDirection Direct, out double rotatoAngle, out Vector2F[] ptsOnArc,
                                                 out Point ptLineStart,out Point ptLineEnd)
        {
            // ptLineStart is passed by ref to GetRotateEllipesLine later, so it must be assigned
            // before then; ptLineEnd is set in both branches at the end.
            long_axi = short_axi = 0; ptLineStart = new Point();
            Vector2F[] model_Contour = MathEx.ConvexHull(temp_points);
            Vector2F[] rect = new Vector2F[4];
            MathEx.MinAreaEnclosingRectangle(model_Contour, ref rect, ref long_axi, ref short_axi);

            short_axi = (short_axi / 2);
            long_axi = long_axi / 2;


            Matrix matrix = DrawFeatures.GetErMatrix(rect);

            // The angle comes from the ratio M12/M11, passed through MathEx.Atan and converted to
            // degrees.
            rotatoAngle = MathEx.RadiansToDegrees(MathEx.Atan(matrix.M12 / matrix.M11));

            // The centre is the midpoint of the diagonal from rect[0] to rect[2], which relies on
            // those two being opposite corners; for example, (0,0) and (200,100) give (100,50).
            Point orginPoint = new Point((rect[0].X + rect[2].X )/2,
                                             (rect[0].Y + rect[2].Y) / 2);

            // PtOnArc returns one projected point per input point in the same order, so its first
            // and last entries are the arc's ends.
            ptsOnArc = PtOnArc(Points, orginPoint.X ,orginPoint.Y, long_axi, short_axi, matrix);
            fistpt = new Point(ptsOnArc[0].X, ptsOnArc[0].Y);
            endPt = new Point(ptsOnArc[ptsOnArc .Length - 1].X, ptsOnArc[ptsOnArc.Length - 1].Y);


            // ten1 counts leading points that lie within 15 units of either end point and stops at
            // the first point farther than 15 from both. If points 0..3 are close and point 4 is
            // not, ten1 becomes 4 and names the first interior point clear of the ends.
            int ten1 = 0;
            for (int k = 0; k < ptsOnArc .Length ; k++)
            {
                if (DistanceMethods.Distance(ptsOnArc[k], ptsOnArc[0]) < 15)
                { ten1 = ten1 + 1; continue; }

                if (DistanceMethods.Distance(ptsOnArc[k], ptsOnArc[ptsOnArc.Length - 1]) < 15)
                { ten1 = ten1 + 1; continue; }

                break;
            }

         
            bool twoLineIntersect = false;
            // If every point lies near an end point, the middle point (Length/2) is used instead.
            if (ten1 < ptsOnArc.Length )
            {
                // The chord from start to end is tested against the segment from the centre to an
                // interior arc point. A crossing means the centre and the arc lie on opposite
                // sides of the chord, and that case sets islargArc to false.
                twoLineIntersect = TwoLineIsIntersect(fistpt, endPt, orginPoint, new Point(ptsOnArc[ten1].X, ptsOnArc[ten1].Y));
            }
            else
            {
                twoLineIntersect = TwoLineIsIntersect(fistpt, endPt, orginPoint, new Point(ptsOnArc[ptsOnArc.Length  / 2].X, ptsOnArc[ptsOnArc.Length / 2].Y)); //判断起点、结束点及圆心组成的线段是否相交
            }

            if (twoLineIntersect == true)                                           //线段相交则为大圆弧
            {
                islargArc = false;
            }
            else                                                                   //线段不相交则位小圆弧
            {
                islargArc = true;
            }


            //////////////////////////////////// 判断椭圆弧扫描方向/////////////////////////////////
            Direct = SweepDirection.Clockwise;
            // Direct is set to Clockwise and not changed afterward in this method; the orientation
            // result comes back instead through isAnti and the reordered fistpt and endPt.
            bool isAnti = false;
            // GetSweepDirect compares its new end points with the values passed in, so fistpt and
            // endPt must already hold the first and last projected points at this point.
            GetSweepDirect(ptsOnArc, ref fistpt, ref endPt, ref isAnti);                    //获取椭圆弧扫描方向

            // When isAnti is true the new start point anchors the line; otherwise the new end
            // point does. Note that long_axi is passed into the widthaxi parameter and short_axi
            // into heigthtaxi.
            if (isAnti)
            {
                GetRotateEllipesLine(fistpt, orginPoint, ptsOnArc, matrix, long_axi, short_axi, ref ptLineStart);
                ptLineEnd = fistpt;

            }
            else
            {
                GetRotateEllipesLine(endPt, orginPoint, ptsOnArc, matrix, long_axi, short_axi, ref ptLineStart);
                ptLineEnd = endPt;
            }
            
        }


        /// <summary>
        /// 圆弧识别，椭圆拟合在输入封闭圆弧点集进行拟合，拟合后拟合得到的参数反算得到特征点，
        /// 椭圆扫面方向使用凸边形最大边法求得
        /// </summary>
        /// <param name="Points">封闭椭圆弧点集Vector2F[] </param>
        /// <param name="temp_points">在检测阶段输出的Vector2F[]点集。</param>
        /// <param name="long_axi">出入的椭圆长轴double</param>
        /// <param name="short_axi">出入的椭圆短轴double</param>
        /// <param name="fistpt">椭圆弧起点 Point</param>
        /// <param name="endPt">椭圆弧终点 Point</param>
        /// <param name="islargArc">判断椭圆弧大弧小弧 bool</param>
        /// <param name="Direct">椭圆扫描方向 SweepDirection</param>
        /// <param name="rotatoAngle">输出的椭圆旋转角度 double</param>
        public static void GetArcOnEllipseFeature(Vector2F[] Points, Vector2F[] temp_points, out double long_axi, out double short_axi,
                                                  out Point fistpt, out Point endPt, out bool islargArc, out SweepDirection Direct, out double rotatoAngle)
        {
            // Same pipeline as the overload above, without the ptsOnArc and line outputs.
            long_axi = short_axi = 0;
            Vector2F[] model_Contour = MathEx.ConvexHull(temp_points);
            Vector2F[] rect = new Vector2F[4];
            MathEx.MinAreaEnclosingRectangle(model_Contour, ref rect, ref long_axi, ref short_axi);

            short_axi = (short_axi / 2);
            long_axi = long_axi / 2;

            Matrix matrix = DrawFeatures.GetErMatrix(rect);

            rotatoAngle = MathEx.RadiansToDegrees(MathEx.Atan(matrix.M12 / matrix.M11));
            // Writes the computed rotation angle to the console.
            Console.WriteLine(" Ro " + rotatoAngle.ToString());

            //获得中心点和长短轴后计算椭圆弧起始点
            //涉及弧度角度转换，余弦角，长短轴，旋转变换矩阵，点在椭圆上求法，涉及自己的解析几何求椭圆方法

            //获得椭圆弧起始点
            Point orginPoint = new Point((rect[0].X + rect[2].X) / 2,
                                             (rect[0].Y + rect[2].Y) / 2);

            Vector2F[] PtsOnArc = PtOnArc(Points, orginPoint.X, orginPoint.Y, long_axi, short_axi, matrix);
            fistpt = new Point(PtsOnArc[0].X, PtsOnArc[0].Y);
            endPt = new Point(PtsOnArc[PtsOnArc.Length - 1].X, PtsOnArc[PtsOnArc.Length - 1].Y);

            ////////////////////////////////////判断椭圆弧大小弧//////////////////////////////
            int ten1 = 0;
            // Counts leading points within 15 units of either end point, exactly as in the other
            // overload, to find an interior test point.
            for (int k = 0; k < PtsOnArc.Length; k++)
            {
                if (DistanceMethods.Distance(PtsOnArc[k], PtsOnArc[0]) < 15)
                { ten1 = ten1 + 1; continue; }

                if (DistanceMethods.Distance(PtsOnArc[k], PtsOnArc[PtsOnArc.Length - 1]) < 15)
                { ten1 = ten1 + 1; continue; }

                break;
            }

            bool twoLineIntersect = false;
            // If all points lie near an end, the middle point is used for the chord test.
            if (ten1 < PtsOnArc.Length)
            {
                twoLineIntersect = TwoLineIsIntersect(fistpt, endPt, orginPoint, new Point(PtsOnArc[ten1].X, PtsOnArc[ten1].Y));
            }
            else
            {
                twoLineIntersect = TwoLineIsIntersect(fistpt, endPt, orginPoint, new Point(PtsOnArc[PtsOnArc.Length / 2].X, PtsOnArc[PtsOnArc.Length / 2].Y)); //判断起点、结束点及圆心组成的线段是否相交
            }



            // A crossing places the centre and the arc on opposite sides of the chord, which sets
            // islargArc to false; no crossing sets it to true.
            if (twoLineIntersect == true)                                           //线段相交则为大圆弧
            {
                islargArc = false;
            }
            else                                                                   //线段不相交则位小圆弧
            {
                islargArc = true;
            }

            //////////////////////////////////// 判断椭圆弧扫描方向/////////////////////////////////
            Direct = SweepDirection.Clockwise;
            // This overload only reorders fistpt and endPt from the widest gap; it does not
            // compute orientation or a line.
            GetSweepDirect(PtsOnArc, ref fistpt, ref endPt);

        }




        /// <summary>
        /// 根据椭圆弧起点或或终点，椭圆弧圆心坐标，旋转角度，长短轴，以及椭圆弧上的点信息，求得另一直角边直线起点，以直角边与其他两边长度求取出来，计算代码基于四个平行线四边形性质推导计算
        /// </summary>
        /// <param name="ptEnd">椭圆起点或终点</param>
        /// <param name="ptCenter">椭圆中心坐标</param>
        /// <param name="ptsOnArc">椭圆弧上的点</param>
        /// <param name="matrix">长轴方向的单位向量</param>
        /// <param name="widthaxi">短轴</param>
        /// <param name="heigthtaxi">长轴</param>
        /// <param name="ptLineStart">返回的另一直角边起点</param>
        private static void GetRotateEllipesLine(Point ptEnd, Point ptCenter, Vector2F[] ptsOnArc, Matrix matrix, double widthaxi, double heigthtaxi, ref Point ptLineStart)
        {
            // pt is the anchor point expressed relative to the ellipse centre.
            Point pt = new Point((ptEnd.X - ptCenter.X), (ptEnd.Y - ptCenter.Y));

            // temp1, 2·temp2 and temp3 are the x², xy and y² coefficients of temp1·x² + 2·temp2·xy
            // + temp3·y² = widthaxi²·heigthtaxi². This is the ellipse centred at the origin with
            // semi-axis widthaxi along (M11, M12) and heigthtaxi across it.
            double temp1 = heigthtaxi * heigthtaxi * matrix.M11 * matrix.M11 + widthaxi * widthaxi * matrix.M12 * matrix.M12;
            double temp2 = matrix.M11 * matrix.M12 * (heigthtaxi * heigthtaxi - widthaxi * widthaxi);
            double temp3 = widthaxi * widthaxi * matrix.M11 * matrix.M11 + heigthtaxi * heigthtaxi * matrix.M12 * matrix.M12;

            // Differentiating that quadratic at pt gives the tangent line y = k1·x + b1 in
            // centre-relative coordinates: slope −(temp1·x0 + temp2·y0)/(temp3·y0 + temp2·x0),
            // intercept W²H² over the same denominator.
            double k1 = -(temp1 * pt.X + temp2 * pt.Y) / (temp3 * pt.Y + temp2 * pt.X);
            double b1 = widthaxi * widthaxi * heigthtaxi * heigthtaxi / (temp3 * pt.Y + temp2 * pt.X);

            double k2 = k1;
            // k2 and b2 are the same tangent line shifted back to absolute coordinates: y − cy =
            // k1·(x − cx) + b1.
            double b2 = -k1 * ptCenter.X + b1 + ptCenter.Y;  //k2 * x + b2为过长轴上过圆心对应点的直线方程，垂直关系


            // dest defaults to 0. Only arc points closer than widthaxi and farther than 10 units
            // from the anchor can replace it, so the anchor itself and its nearest neighbours are
            // excluded.
            int dest = 0;   //距离初始点最近的索引位置，
            double nearestDistance = widthaxi;   //作为长短轴的比较，循环一次即取代。

            for (int k = 0; k < ptsOnArc.Length; k++)  //求得椭圆上距离悬垂点最近的点
            {
                double distance = DistanceMethods.Distance(new Vector2F(ptEnd.X, ptEnd.Y), ptsOnArc[k]);
                if (distance < nearestDistance && distance > 10 )
                {
                    nearestDistance = distance;
                    dest = k;
                }
            }

            // k3 and b3 describe the line through the centre and the chosen nearby arc point.
            double k3 = (ptCenter.Y - ptsOnArc[dest].Y) / (ptCenter.X - ptsOnArc[dest].X);
            double b3 = ptCenter.Y - k3 * ptCenter.X;

            // This is the intersection of y = k2·x + b2 and y = k3·x + b3; for example, k2 = 0, b2
            // = 1, k3 = 1, b3 = 0 gives (1,1).
            double XX = (b3 - b2) / (k2 - k3);
            double YY = (b3 * k2 - b2 * k3) / (k2 - k3);

            ptLineStart = new Point(XX, YY);  //k2*x + b2为过点过圆心直线方程，也是抄袭凸模拟合的方法论，用规则的长方形，夹角为90度进行计算的（对不准确的图形无能为力。。）

        }


        /// <summary>
        /// 根据椭圆点集和椭圆起始点及结束点，判断椭圆弧是顺时针还是逆时针扫描(目前一下算法只适用于闭合弧)
        /// </summary>
        /// <param name="ptsOnArc">椭圆弧点集</param>
        /// <param name="fistPt">起始点</param>
        /// <param name="endpt">结束点</param>
        private static void GetSweepDirect(Vector2F[] ptsOnArc, ref Point fistPt, ref Point endpt)
        {


            // The first and last points are dropped before sorting, so ptsOnArc needs at least
            // four points for pts_Sorted[1] to exist.
            int ptsOnArcLength = ptsOnArc.Length;
            Point ptStart = new Point(ptsOnArc[0].X, ptsOnArc[0].Y);
            Point ptEnd = new Point(ptsOnArc[ptsOnArcLength - 1].X, ptsOnArc[ptsOnArcLength - 1].Y);

            Vector2F[] temp_pts = new Vector2F[ptsOnArcLength - 2];

            for (int k = 0; k < ptsOnArcLength - 2; k++)
            {
                temp_pts[k] = ptsOnArc[k + 1];
            }
            // MathEx sorts the interior points anticlockwise, so consecutive entries are angular
            // neighbours.
            Vector2F[] pts_Sorted = MathEx.Point2DSort_AntiClockwise(temp_pts);  //按顺时针排序;进行逆时针

            // Finds the largest gap between consecutive sorted points; gap k is the distance from
            // entry k to entry k+1. For a partial arc, this gap is where the ellipse has no
            // points.
            double distance = DistanceMethods.Distance(pts_Sorted[0], pts_Sorted[1]);
            int indexMaxDistance = 0;
            for (int k = 1; k < pts_Sorted.Length - 1; k++)
            {
                double dis = DistanceMethods.Distance(pts_Sorted[k], pts_Sorted[k + 1]);
                if (distance < dis)
                {
                    distance = dis;
                    indexMaxDistance = k;
                }
            }

            // The wrap-around gap between the last and first entries is checked separately. If it
            // is the widest, the missing stretch straddles index 0 and sorted[0] becomes the
            // start.
            if (DistanceMethods.Distance(pts_Sorted[0], pts_Sorted[pts_Sorted.Length - 1]) > distance)
            {
                indexMaxDistance = 0;
                fistPt = new Point(pts_Sorted[0].X, pts_Sorted[0].Y);

                // The end is whichever original end point is farther from the new start; e.g.
                // distances of 3 to ptStart and 180 to ptEnd give endpt = ptEnd.
                double dis11 = DistanceMethods.Distance(new Vector2F(fistPt.X, fistPt.Y), new Vector2F(ptStart.X, ptStart.Y));
                double dis12 = DistanceMethods.Distance(new Vector2F(fistPt.X, fistPt.Y), new Vector2F(ptEnd.X, ptEnd.Y));
                if (dis11 < dis12)
                {
                    endpt = ptEnd;
                }
                else
                {
                    endpt = ptStart;
                }
            }
            else
            {
                // Otherwise the arc starts just after the gap and ends just before it. For
                // example, gaps [5, 5, 60, 5] give indexMaxDistance 2, start sorted[3] and end
                // sorted[2].
                fistPt = new Point(pts_Sorted[indexMaxDistance + 1].X, pts_Sorted[indexMaxDistance + 1].Y);
                endpt = new Point(pts_Sorted[indexMaxDistance].X, pts_Sorted[indexMaxDistance].Y);
            }
        }

        /// <summary>
        /// 根据椭圆点集和椭圆起始点及结束点，判断椭圆弧是顺时针还是逆时针扫描(目前一下算法只适用于闭合弧)
        /// </summary>
        /// <param name="ptsOnArc">椭圆弧点集</param>
        /// <param name="fistPt">起始点</param>
        /// <param name="endpt">结束点</param>
        private static void GetSweepDirect(Vector2F[] ptsOnArc, ref Point fistPt, ref Point endpt, ref bool isAnti)
        {
            // isAnti reports whether the start found here sits at the opposite end from the start
            // passed in.
            isAnti = false;

            int ptsOnArcLength = ptsOnArc.Length;
            Point ptStart = new Point(ptsOnArc[0].X, ptsOnArc[0].Y);
            Point ptEnd = new Point(ptsOnArc[ptsOnArcLength - 1].X, ptsOnArc[ptsOnArcLength - 1].Y);

            Vector2F[] temp_pts = new Vector2F[ptsOnArcLength - 2];

            for (int k = 0; k < ptsOnArcLength - 2; k++)
            {
                temp_pts[k] = ptsOnArc[k + 1];
            }
            Vector2F[] pts_Sorted = MathEx.Point2DSort_AntiClockwise(temp_pts);  //按顺时针排序;进行逆时针

            double distance = DistanceMethods.Distance(pts_Sorted[0], pts_Sorted[1]);
            int indexMaxDistance = 0;
            for (int k = 1; k < pts_Sorted.Length - 1; k++)
            {
                double dis = DistanceMethods.Distance(pts_Sorted[k], pts_Sorted[k + 1]);
                if (distance < dis)
                {
                    distance = dis;
                    indexMaxDistance = k;
                }
            }

            // Wrap-around case: a new start within 5 units of the incoming fistPt keeps isAnti
            // false; any other start sets it true.
            if (DistanceMethods.Distance(pts_Sorted[0], pts_Sorted[pts_Sorted.Length - 1]) > distance)
            {
                indexMaxDistance = 0;
                //看附属的起始点与算得的起点是否相近;
                if (DistanceMethods.Distance(pts_Sorted[0], new Vector2F(fistPt.X, fistPt.Y)) < 5)
                {
                    isAnti = false;
                }
                else
                {
                    isAnti = true;
                }

                fistPt = new Point(pts_Sorted[0].X, pts_Sorted[0].Y);

                double dis11 = DistanceMethods.Distance(new Vector2F(fistPt.X, fistPt.Y), new Vector2F(ptStart.X, ptStart.Y));
                double dis12 = DistanceMethods.Distance(new Vector2F(fistPt.X, fistPt.Y), new Vector2F(ptEnd.X, ptEnd.Y));
                if (dis11 < dis12)
                {
                    endpt = ptEnd;
                }
                else
                {
                    endpt = ptStart;
                }
            }
            else
            {
                // isAnti stays false when the point after the gap lies closer to the incoming
                // start than to the incoming end.
                if (DistanceMethods.Distance(pts_Sorted[indexMaxDistance + 1], new Vector2F(fistPt.X, fistPt.Y)) < DistanceMethods.Distance(pts_Sorted[indexMaxDistance + 1], new Vector2F(endpt.X, endpt.Y)))
                {
                    isAnti = false;
                }
                else
                {
                    isAnti = true;
                }

                fistPt = new Point(pts_Sorted[indexMaxDistance + 1].X, pts_Sorted[indexMaxDistance + 1].Y);
                endpt = new Point(pts_Sorted[indexMaxDistance].X, pts_Sorted[indexMaxDistance].Y);
            }
        }


        /// <summary>
        /// Jacobi方法求实对称矩阵（n为矩阵的阶数）的特征值及特征方向
        /// </summary>
        /// <param name="a">当a为对称矩阵时，在其主对角线上的元素分别是它的特征值 ,6为A矩阵的维数</param>
        /// <param name="n">矩阵的阶数</param>
        /// <param name="d">3D<- d[1]，v[1..n][1] 分别为3个特征值及特征向量的数组， d[n]</param>
        /// <param name="v">3D<- d[1]，v[1..n][1] 分别为3个特征值及特征向量的数组 v[n][n]</param>
        /// <param name="nrot">迭代次数</param>
        private static void jacobi(double[,] a, int n, double[] d, double[,] v, int nrot)
        {
            // Cyclic Jacobi iteration. It zeroes off-diagonal elements of the upper triangle of a
            // by plane rotations, so a is overwritten, and it makes at most 50 sweeps over all
            // pairs ip < iq.
            int j, iq, ip, i;
            double tresh, theta, tau, t, sm, s, h, g, c;
            double[] b = new double[n + 1];
            double[] z = new double[n + 1];

            // v starts as the identity; each rotation is accumulated into it, so column j ends up
            // as the eigenvector for d[j].
            for (ip = 1; ip <= n; ip++)
            {
                for (iq = 1; iq <= n; iq++)
                    v[ip, iq] = 0.0;
                v[ip, ip] = 1.0;
            }
            for (ip = 1; ip <= n; ip++)
            {
                // b and d start from the diagonal. z collects each sweep's diagonal changes, which
                // are folded into b at the end of the sweep to limit round-off.
                b[ip] = d[ip] = a[ip, ip];
                z[ip] = 0.0;
            }
            nrot = 0;
            for (i = 1; i <= 50; i++)
            {
                sm = 0.0;
                for (ip = 1; ip <= n - 1; ip++)
                {
                    for (iq = ip + 1; iq <= n; iq++)
                        sm += Math.Abs(a[ip, iq]);
                }
                // Returns as soon as the off-diagonal sum is exactly zero; if that never happens,
                // the 50 sweeps run out and d and v keep their last values.
                if (sm == 0.0)
                    return;
                // During the first three sweeps, elements smaller than 0.2·sm/n² are skipped;
                // later sweeps rotate every non-zero element.
                if (i < 4)
                    tresh = 0.2 * sm / (n * n);
                else
                    tresh = 0.0;
                for (ip = 1; ip <= n - 1; ip++)
                {
                    for (iq = ip + 1; iq <= n; iq++)
                    {
                        g = 100.0 * Math.Abs(a[ip, iq]);
                        // After four sweeps, an element that leaves both diagonal values unchanged
                        // when 100× its size is added to them is simply set to zero.
                        if (i > 4 && Math.Abs(d[ip]) + g == Math.Abs(d[ip])
                            && Math.Abs(d[iq]) + g == Math.Abs(d[iq]))
                            a[ip, iq] = 0.0;
                        else if (Math.Abs(a[ip, iq]) > tresh)
                        {
                            h = d[iq] - d[ip];
                            // When h is so large that adding g does not change it, t ≈ a_pq/h is
                            // used directly, which avoids overflow in theta².
                            if (Math.Abs(h) + g == Math.Abs(h))
                                t = (a[ip, iq]) / h;
                            else
                            {
                                theta = 0.5 * h / (a[ip, iq]);
                                // t is the smaller-magnitude root of t² + 2θt − 1 = 0, the tangent
                                // of a rotation angle of at most 45 degrees.
                                t = 1.0 / (Math.Abs(theta) + Math.Sqrt(1.0 + theta * theta));
                                if (theta < 0.0) t = -t;
                            }
                            // c and s are the rotation's cosine and sine; tau = s/(1 + c) is the
                            // form ROTATE uses.
                            c = 1.0 / Math.Sqrt(1 + t * t);
                            s = t * c;
                            tau = s / (1.0 + c);
                            h = t * a[ip, iq];
                            z[ip] -= h;
                            z[iq] += h;
                            d[ip] -= h;
                            d[iq] += h;
                            a[ip, iq] = 0.0;
                            // The three loops split j by its position relative to ip and iq, so
                            // every element touched is addressed in the upper triangle with row <
                            // column.
                            for (j = 1; j <= ip - 1; j++)
                            {
                                ROTATE(a, j, ip, j, iq, tau, s);
                            }
                            for (j = ip + 1; j <= iq - 1; j++)
                            {
                                ROTATE(a, ip, j, j, iq, tau, s);
                            }
                            for (j = iq + 1; j <= n; j++)
                            {
                                ROTATE(a, ip, j, iq, j, tau, s);
                            }
                            for (j = 1; j <= n; j++)
                            {
                                ROTATE(v, j, ip, j, iq, tau, s);
                            }
                            ++nrot;
                        }
                    }
                }
                for (ip = 1; ip <= n; ip++)
                {
                    b[ip] += z[ip];
                    d[ip] = b[ip];
                    z[ip] = 0.0;
                }
            }
        }

        //这里不能做简单想象，_A和 _B 数组/矩阵 可能大小上是相同的，但求得的结果矩阵是矩阵 _A的前_colA维（行）和 矩阵 _B前_colB维（列）的求积运算结果。 
        private static void AperB_T(double[,] _A, double[,] _B, double[,] _res, int _righA, int _colA, int _righB, int _colB)
        {
            // _res = _A·_Bᵀ: _res[i,j] = Σ_k _A[i,k]·_B[j,k], with i in 1.._colA, j in 1.._colB
            // and k in 1.._righA.
            int i, j, k;
            for (i = 1; i <= _colA; ++i)
            {
                for (j = 1; j <= _colB; ++j)
                {
                    _res[i, j] = 0;
                    for (k = 1; k <= _righA; ++k)
                        _res[i, j] += _A[i, k] * _B[j, k];
                }
            }
            return;
        }

        //计算Cholesky分解
        //Cholesky矩阵分解--计算方法实现Cholesky 矩阵 的分解可以使用简单的形式进行计算，具体 的计算公式是：
        //input: A，原始矩阵,T 
        //output : H，最后的矩阵L的转置矩阵LT ;  L*LT的结果就是原始矩阵E。问题应该是会在这里报异常。
        //input: n，矩阵的行数/列数也就是方阵
        //l， 矩阵n*n
        private static void choldc(double[,] a, int n, double[,] l)
        {
            // Cholesky factorisation that reads the upper triangle of a and writes its strict
            // lower triangle. For example, [[4,2],[2,5]] gives p = (2, 2) and a[2,1] = 1, so L =
            // [[2,0],[1,2]] and L·Lᵀ reproduces the input.
            int i, j, k;
            double sum;
            double[] p = new double[n + 1];

            for (i = 1; i <= n; i++)
            {
                for (j = i; j <= n; j++)
                {
                    sum = a[i, j];
                    // Subtracts the products of the already factored entries in rows i and j.
                    for (k = i - 1; k >= 1; k--)
                    {
                        sum -= a[i, k] * a[j, k];
                    }
                    if (i == j)
                    {
                        // For a non-positive pivot, p[i] keeps its initial 0 and the loop moves on
                        // to the next j.
                        if (sum <= 0.0)
                        {
                            continue;
                        }
                        p[i] = Math.Sqrt(sum);
                    }
                    else
                    {
                        a[j, i] = sum / p[i];  //0).这里会出现除是零的问题
                    }
                }
            }
            // L receives p on its diagonal and the factors from a's lower triangle below it, with
            // zeros above.
            for (i = 1; i <= n; i++)
            {
                for (j = i; j <= n; j++)
                {
                    if (i == j) { l[i, i] = p[i]; }
                    else { l[j, i] = a[j, i]; l[i, j] = 0; }
                }
            }
        }
        /**
        * 功能：绘制椭圆方法，根据推导公式计算得到椭圆点
        * 
        * @param pvec 椭圆参数axbhcfgdk,其中(x0,y0)为椭圆方程的中心坐标
        * @param nptsk 绘制椭圆的分割块数，也就是为椭圆弧计算nptsk个离散点
        * @param points 目标椭圆柱面相应的离散点坐标
        **/
        private static void draw_conic(double[] pvec, int nptsk, double[,] points)
        {

            // npt directions are sampled and each gives two opposite points, so output columns
            // 1..npt and npt+1..2·npt are filled. With an odd nptsk such as 101, npt is 50 and
            // column 101 is left untouched.
            int npts = nptsk;

            int npt = npts / 2;

            double[,] pts = new double[3, npt + 1];                 //注意这里需要多一个0 位置流出来，不会使用这个位置因为下面采取的数组都是下班从1开始的
            double[,] delta_pts1 = new double[3, npt + 1];
            double[,] delta_pts2 = new double[3, npt + 1];
            double[,] B_pts = new double[3, npt + 1];
            double[,] conic_pts1 = new double[3, npt + 1];
            double[,] conic_pts2 = new double[3, npt + 1];
            double[,] conic_pts1_1 = new double[3, npt + 1];
            double[,] conic_pts2_1 = new double[3, npt + 1];

            double[] sqrt_term = new double[npt + 1];
            double[,] temp_pn_2x2 = new double[3, npt + 1];
            double[,] x0y0 = new double[3, 3];
            double[,] U = new double[3, 3];
            double[,] B = new double[3, 2];
            double[,] part1 = new double[3, 2];
            double[,] part2 = new double[2, 2];

            double a, b, c, d, f, g;
            double pi;

            // The coefficients are unpacked in design-matrix order: a for x², b for xy, c for y²,
            // d for x, f for y, g for the constant.
            g = pvec[6];
            d = pvec[4];
            f = pvec[5];
            a = pvec[1];
            c = pvec[3];
            b = pvec[2];

            // U = [[a, b/2], [b/2, c]] and B = [d; f], so the conic reads xᵀUx + Bᵀx + g = 0.
            U[1, 1] = a;
            U[1, 2] = b / 2;
            U[2, 1] = b / 2;
            U[2, 2] = c;

            B[1, 1] = d;
            B[2, 1] = f;

            double theta = 0;
            pi = 3.14781;

            // Unit directions (cos θ, sin θ) start at θ = 0 and advance by pi/npt per step, using
            // the pi constant above.
            int i = 1;
            while (i <= npt)
            {
                pts[1, i] = Math.Cos(theta);
                pts[2, i] = Math.Sin(theta);
                i++;
                theta = theta + pi / (npt);
            }

            // With x0y0 = U⁻¹, part1 = U⁻¹B and part2 = BᵀU⁻¹B − 4g. Substituting x = ½·U⁻¹(r·u −
            // B) into the conic gives r²·uᵀU⁻¹u = part2.
            inverse(U, x0y0, 2);  //x0y0矩阵 X0 = -inv(U) * B;矩阵求逆  在求中心点坐标
            AperB(x0y0, B, part1, 2, 2, 2, 1);
            A_TperB(B, part1, part2, 2, 1, 2, 1);
            part2[1, 1] -= 4 * g;

            // delta_pts1 = U⁻¹·u for every direction u; summing the elementwise products below
            // gives uᵀU⁻¹u.
            AperB(x0y0, pts, delta_pts1, 2, 2, 2, npt);


            //计算二次部分
            int j;
            for (i = 1; i <= 2; i++)
            {
                for (j = 1; j <= npt; j++)
                {
                    temp_pn_2x2[i, j] = pts[i, j] * delta_pts1[i, j];
                }
            }

            for (j = 1; j <= npt; j++)
            {
                // Solves r² = part2 / (uᵀU⁻¹u) for each direction.
                double result = part2[1, 1] / (temp_pn_2x2[1, j] + temp_pn_2x2[2, j]);
                if (result >= 0)
                {
                    sqrt_term[j] = Math.Sqrt(result);
                }
                else
                {
                    // A negative ratio means no real point lies along this direction; -1 marks it
                    // for the output step.
                    sqrt_term[j] = -1;
                }
            }

            for (j = 1; j <= npt; j++)
            {
                delta_pts2[1, j] = sqrt_term[j];
                delta_pts2[2, j] = sqrt_term[j];
            }

            for (j = 1; j <= npt; j++)
            {
                B_pts[1, j] = B[1, 1];
                B_pts[2, j] = B[2, 1];
            }

            // Forms ½(±r·u − B) for both signs; multiplying by U⁻¹ below turns each into a point
            // on the conic.
            for (j = 1; j <= npt; j++)
            {
                conic_pts1[1, j] = 0.5 * (delta_pts2[1, j] * pts[1, j] - B_pts[1, j]);
                conic_pts1[2, j] = 0.5 * (delta_pts2[2, j] * pts[2, j] - B_pts[2, j]);

                conic_pts2[1, j] = 0.5 * ((-1) * delta_pts2[1, j] * pts[1, j] - B_pts[1, j]);
                conic_pts2[2, j] = 0.5 * ((-1) * delta_pts2[2, j] * pts[2, j] - B_pts[2, j]);
            }

            AperB(x0y0, conic_pts1, conic_pts1_1, 2, 2, 2, npt);
            AperB(x0y0, conic_pts2, conic_pts2_1, 2, 2, 2, npt);

            // A marked direction writes -1 into both of its output columns; any other direction
            // writes its two points into columns j and j + npt.
            for (j = 1; j <= npt; j++)
            {
                if (sqrt_term[j] == -1)
                {
                    points[1, j] = -1;
                    points[2, j] = -1;
                    points[1, j + npt] = -1;
                    points[2, j + npt] = -1;
                }
                else
                {
                    points[1, j] = conic_pts1_1[1, j];
                    points[2, j] = conic_pts1_1[2, j];
                    points[1, j + npt] = conic_pts2_1[1, j];
                    points[2, j + npt] = conic_pts2_1[2, j];
                }
            }
        }

        /// <summary>
        /// _res = _Aᵀ·_B: _res[i,j] = Σ_k _A[k,i]·_B[k,j], summed over the _righA rows of both
        /// matrices.
        /// </summary>
        private static void A_TperB(double[,] _A, double[,] _B, double[,] _res, int _righA, int _colA, int _righB, int _colB)
        {
            int i, j, k;
            for (i = 1; i <= _colA; ++i)
            {
                for (j = 1; j <= _colB; ++j)
                {
                    _res[i, j] = 0;
                    for (k = 1; k <= _righA; ++k)
                        _res[i, j] += _A[k, i] * _B[k, j];
                }
            }
            return;
        }

        /// <summary>
        /// _res = _A·_B, with rows 1.._righA, columns 1.._colB and the inner sum over 1.._colA.
        /// </summary>
        private static void AperB(double[,] _A, double[,] _B, double[,] _res, int _righA, int _colA, int _righB, int _colB)
        {
            int i, j, k;
            for (i = 1; i <= _righA; ++i)
            {
                for (j = 1; j <= _colB; ++j)
                {
                    _res[i, j] = 0;
                    for (k = 1; k <= _colA; ++k)
                        _res[i, j] += _A[i, k] * _B[k, j];
                }
            }
            return;
        }

        /// <summary>
        /// 求矩阵的逆。
        /// </summary>
        /// <param name="TB">被求逆的矩阵</param>
        /// <param name="InvB">返回的逆矩阵</param>
        /// <param name="N">矩阵的阶数</param>
        /// <returns>成功返回0，矩阵奇异返回-1</returns>
        private static int inverse(double[,] TB, double[,] InvB, int N)
        {
            // Gauss-Jordan inversion with partial pivoting on an augmented array of width 2N+1.
            int i, j, k, kk;
            double Max, T;
            int Row;

            // B's extra column is never filled, so column N+1 of At is a zero spacer between the
            // matrix in columns 1..N and the identity in columns N+2..2N+1. For N = 2: columns 1–2
            // hold the matrix, column 3 is zero, and columns 4–5 hold the identity.
            double[,] B = new double[N + 1, N + 2];
            double[,] At = new double[N + 1, 2 * N + 2];

            // With double.Epsilon as the limit, -1 is returned only when the pivot column from row
            // k down is exactly zero, and InvB is then left unwritten.
            double eps = double.Epsilon;

            for (i = 1; i <= N; ++i)
            {
                for (j = 1; j <= N; ++j)
                {
                    B[i, j] = TB[i, j];
                }
            }

            for (i = 1; i <= N; ++i)
            {
                for (j = 1; j <= N + 1; ++j)
                {
                    At[i, j] = B[i, j];
                }

                for (j = N + 1 + 1; j <= 2 * N + 1; ++j)
                {
                    At[i, j] = 0.0;
                }

                At[i, i - 1 + N + 2] = 1.0;
            }

            for (k = 1; k <= N; ++k)
            {
                // Picks the row at or below k with the largest absolute value in column k as the
                // pivot.
                Max = Math.Abs(At[k, k]);
                Row = k;
                for (i = k; i <= N; ++i)
                {
                    if (Max < Math.Abs(At[i, k]))
                    {
                        Max = Math.Abs(At[i, k]);
                        Row = i;
                    }
                }

                if (Max >= eps)
                {
                    // Columns before k are already zero in both rows, so the swap starts at column
                    // k.
                    if (Row != k)
                    {
                        for (j = k; j <= 2 * N + 1; ++j)
                        {
                            T = At[Row, j];
                            At[Row, j] = At[k, j];
                            At[k, j] = T;
                        }
                    }

                    // T is taken before the loop, so dividing the row by it leaves a 1 on the
                    // diagonal.
                    T = At[k, k];
                    for (j = 2 * N + 1; j >= k; --j)
                    {
                        At[k, j] /= T;
                    }

                    // Eliminates column k from every other row, above and below, which is what
                    // makes this Gauss-Jordan rather than plain forward elimination.
                    for (i = 1; i <= N; ++i)
                    {
                        if (i != k)
                        {
                            T = At[i, k];
                            for (j = 2 * N + 1; j >= k; --j)
                            {
                                At[i, j] -= T * At[k, j];
                            }
                        }
                    }
                }
                else
                {
                    return (-1);
                }
            }
            // The inverse is read from the right-hand block, columns N+2..2N+1.
            i = 1; kk = 1;
            while (i <= N)
            {
                j = N + 1 + 1; k = 1;
                while (j <= 2 * N + 1)
                {
                    InvB[kk, k] = At[i, j];
                    j++;
                    k++;
                }
                ++i;
                ++kk;
            }
            return (0);
        }

        //功能：Jacobi旋转变换
        private static void ROTATE(
                            double[,] a, int i, int j, int k, int l, double tau, double s)
        {
            double g, h;

            // Writes c·g − s·h and s·g + c·h for the pair, in the form g − s(h + g·tau) and h +
            // s(g − h·tau); with tau = s/(1 + c), 1 − s·tau equals c.
            g = a[i, j];
            h = a[k, l];
            a[i, j] = g - s * (h + g * tau);
            a[k, l] = h + s * (g - h * tau);
        }

        /// <summary>
        /// 计算椭圆弧上的点，得到椭圆弧点集,这段代码还可进一步完善，提高计算效率
        /// </summary>
        /// <param name="Points">圆弧点集</param>
        /// <param name="X0"></param>
        /// <param name="Y0">椭圆圆心坐标</param>
        /// <param name="long_axi">长轴</param>
        /// <param name="short_axi">短轴</param>
        /// <param name="matrix">旋转矩阵</param>
        /// <returns>椭圆上的点</returns>
        private static Vector2F[] PtOnArc(Vector2F[] Points, double X0, double Y0, double long_axi, double short_axi, System.Windows.Media.Matrix matrix)
        {
            // Each input point is moved along the line through the centre and that point onto the
            // ellipse, producing one output per input in the same order.
            Vector2F[] resultPts = new Vector2F[Points.Length];
            for (int k = 0; k < Points.Length; k++)
            {
                // The angle of the vector from the point to the centre gives the slope tan(Aixis)
                // of the line through both.
                double kAxi = GetAngleLine_xLine(new System.Windows.Point(Points[k].X, Points[k].Y), new System.Windows.Point(X0, Y0));
                double Aixis = MathEx.DegressToRadians(kAxi);

                Point x0y0 = new Point(Points[k].X - X0, Points[k].Y - Y0);
                // In centre-relative coordinates the line is y = tan·x + b1; b1 stays close to
                // zero because the line passes near the centre.
                double b1 = x0y0.Y - Math.Tan(Aixis) * x0y0.X;
                // A is the x² coefficient after substituting the line into short²·(x·M11 + y·M12)²
                // + long²·(y·M11 − x·M12)² = short²·long², so long_axi lies along (M11, M12).
                double A = (short_axi * short_axi * (matrix.M11 + Math.Tan(Aixis) * matrix.M12) * (matrix.M11 + Math.Tan(Aixis) * matrix.M12) +
                              (long_axi * long_axi) * (matrix.M11 * Math.Tan(Aixis) - matrix.M12) * (matrix.M11 * Math.Tan(Aixis) - matrix.M12));
                double B = 2 * ((matrix.M11 + Math.Tan(Aixis) * matrix.M12) * b1 * short_axi * short_axi * matrix.M12 +
                                 (matrix.M11 * Math.Tan(Aixis) - matrix.M12) * long_axi * long_axi * b1 * matrix.M11);

                double C = b1 * b1 * (short_axi * short_axi * matrix.M12 * matrix.M12 +
                                                                 long_axi * long_axi * b1 * matrix.M11 * matrix.M11) - (short_axi * short_axi * long_axi * long_axi);
                // The roots of A·x² + B·x + C = 0 are −P ± √(P² − C/A). The absolute value keeps a
                // negative discriminant from producing NaN.
                double P = B / A / 2;
                double Q = -C / A;
                Q += P * P;
                double x1 = Math.Sqrt(Math.Abs(Q)) - P;
                double x2 = -Math.Sqrt(Math.Abs(Q)) - P;

                double Y1 = Math.Tan(Aixis) * x1 + b1;
                double Y2 = Math.Tan(Aixis) * x2 + b1;

                Vector2F Result1 = new Vector2F(x1 + X0, Y1 + Y0);   //Result1 和Result2 不一定哪个点是真正需要的。
                Vector2F Result2 = new Vector2F(x2 + X0, Y2 + Y0);

                // Of the two intersections, the one nearer the original point is kept.
                if (DistanceMethods.Distance(Result1, Points[k]) < DistanceMethods.Distance(Result2, Points[k])) //计算得到椭圆弧点
                {
                    resultPts[k] = Result1;
                }
                else
                {
                    resultPts[k] = Result2;
                }
            }
            return resultPts;
        }

        /// <summary>
        /// 返回按正X向为起始，逆时针得到的线段与正X之间的夹角,即计算斜率线和正X轴的夹角
        /// </summary>
        /// <param name="point1">坐标原点</param>
        /// <param name="point2">线段结束点</param>
        /// <returns>斜率线和正X轴的夹角(degree)</returns>
        public static double GetAngleLine_xLine(System.Windows.Point point1, System.Windows.Point point2)
        {
            // Measures the direction from point1 to point2.
            double vecX = point2.X - point1.X;
            double vecY = point2.Y - point1.Y;
            // Converts radians from Atan2 into degrees using the 3.14159f constant.
            double A = 180 * Math.Atan2(vecY, vecX) / 3.14159f;
            // Negative angles are shifted by 360 so the result lies in [0, 360); for example, the
            // vector (1,−1) gives −45 and returns 315.
            if (vecY >= 0)
                return A;
            else
                return (360 + A);
        }

        /// <summary>
        /// 判断点组成的两条线段是否相交
        /// </summary>
        /// <param name="pt0"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt3"></param>
        /// <returns></returns>
        public static bool TwoLineIsIntersect(Point pt0, Point pt1, Point pt2, Point pt3)
        {
            // First a bounding-box rejection, then a straddle test with cross products. For
            // example, (0,0)–(2,2) and (0,2)–(2,0) cross at (1,1) and return true.
            Segment seg1 = new Segment(new Vector2F(pt0.X, pt0.Y), new Vector2F(pt1.X, pt1.Y));
            Segment seg2 = new Segment(new Vector2F(pt2.X, pt2.Y), new Vector2F(pt3.X, pt3.Y));
            // Segments whose x or y ranges do not overlap cannot meet.
            if (Math.Max(seg1.P0.X, seg1.P1.X) < Math.Min(seg2.P0.X, seg2.P1.X))
                return false;

            if (Math.Max(seg2.P0.X, seg2.P1.X) < Math.Min(seg1.P0.X, seg1.P1.X))
                return false;

            if (Math.Max(seg1.P0.Y, seg1.P1.Y) < Math.Min(seg2.P0.Y, seg2.P1.Y))
                return false;

            if (Math.Max(seg2.P0.Y, seg2.P1.Y) < Math.Min(seg1.P0.Y, seg1.P1.Y))
                return false;

            // Returns false when seg2's ends lie strictly on the same side of seg1's line. Because
            // the test uses < 0, touching or collinear ends still count as intersecting.
            if (multiply(seg2.P0, seg1.P1, seg1.P0) * multiply(seg1.P1, seg2.P1, seg1.P0) < 0)
                return false;

            // The same test with the roles swapped: seg1's ends must not lie strictly on one side
            // of seg2's line.
            if (multiply(seg1.P0, seg2.P1, seg2.P0) * multiply(seg2.P1, seg1.P1, seg2.P0) < 0)
                return false;

            return true;
        }

        //平面坐标系中的叉积
        private static double multiply(Vector2F sp, Vector2F ep, Vector2F op)
        {
            // The z-component of (sp − op) × (ep − op). For sp = (1,0), ep = (0,1) and op = (0,0),
            // the value is 1·1 − 0·0 = 1.
            return ((sp.X - op.X) * (ep.Y - op.Y) - (ep.X - op.X) * (sp.Y - op.Y));
        }
    }
}
