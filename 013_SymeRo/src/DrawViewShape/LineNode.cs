/*
 * Draws a straight line from a drag and optionally decorates its two ends with dots, arrow strokes
 * or small bars added as extra children beside the path. DrawShape maps the drag into a line
 * inside a box whose origin is the top-left of start and end. It positions the container there and
 * then re-applies the current end style, because every decoration is placed from the coordinates
 * of the line geometry. Each decoration helper first calls SetEndTopNone to strip the old children
 * and leave only the path, then adds its own elements and records the new style last. The scaling
 * helpers edit startPoint and endPoint directly and reset the second transform in the
 * RenderTransform group before redrawing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System;

namespace SymeRo.DrawViewShape
{
    public class LineNode : ShapeBase
    {
        /// <summary>
        /// Current end decoration. DrawShape re-applies it after each redraw, and every decoration
        /// helper overwrites it.
        /// </summary>
        public EnumEndTopType endTopStyle;
        /// <summary>
        /// Canvas top-left of the last drawn box, set only by DrawShape.
        /// </summary>
        public Point sPoint;

        public LineNode(ShapeParameter par) : base(par)
        {

            endTopStyle = EnumEndTopType.None;
        }

        public LineNode(ShapeBase shape) : base(shape)
        {
            // The source must be a LineNode; for any other ShapeBase the cast yields null and
            // reading the field throws.
            endTopStyle = (shape as LineNode).endTopStyle;
            SetEndTopStyle(endTopStyle);
        }

        public override void DrawShape(Point endPoint)
        {
            // The box origin is the smaller coordinate on each axis, and the line is drawn
            // relative to it.
            sPoint = new Point(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));
            this.endPoint = endPoint;
            path.StrokeThickness = strokeWidth;
            path.Stroke = strokeColor;

            path.StrokeDashArray = dashArray;
            path.StrokeEndLineCap = lineCap;

            // Signed deltas choose which box corners the line joins. If both are zero, no branch
            // runs and the line stays a zero-length line at the local origin.
            double x = (endPoint.X - startPoint.X);
            double y = (endPoint.Y - startPoint.Y);

            LineGeometry line = new LineGeometry();

            // Each diagonal case puts StartPoint at the local image of the canvas start. For
            // example, start (100,200) and end (150,120) give x 50 and y -80, so the line runs
            // from (0,80) to (50,0) and the container is placed at (100,120).
            if (x > 0 && y > 0)
            {
                line.StartPoint = new Point(0, 0);
                line.EndPoint = new Point(x, y);
            }

            if (x > 0 && y < 0)
            {
                line.StartPoint = new Point(0, -y);
                line.EndPoint = new Point(x, 0);
            }


            if (x < 0 && y < 0)
            {
                line.StartPoint = new Point(-x, -y);
                line.EndPoint = new Point(0, 0);
            }

            if (x < 0 && y > 0)
            {
                line.StartPoint = new Point(-x, 0);
                line.EndPoint = new Point(0, y);
            }

            if (x == 0 && y < 0)
            {
                line.StartPoint = new Point(0, 0);
                line.EndPoint = new Point(1, -y);
            }
            if (y == 0 && x < 0)
            {
                line.StartPoint = new Point(-x, 0);
                line.EndPoint = new Point(1, y);
            }

            if (y == 0 && x > 0)
            {
                line.StartPoint = new Point(0, 0);
                line.EndPoint = new Point(x, 0);
            }
            if (x == 0 && y > 0)
            {
                line.StartPoint = new Point(0, 0);
                line.EndPoint = new Point(0, y);
            }

            path.Data = line;

            // Bounds are taken from the local line, so they begin at (0,0) for any drag direction.
            this.bound = line.Bounds;
            this.SetPathContainerLocation(Math.Min(startPoint.X, endPoint.X), Math.Min(startPoint.Y, endPoint.Y));
            // Runs after path.Data is replaced, because the decorations read the new line's start
            // and end points.
            SetEndTopStyle(endTopStyle);
        }
        //设置端点样式
        public void SetEndTopStyle(EnumEndTopType type)
        {
            // TwoLine and TwoRectangle share one helper and differ only in bar width (5 or 10). An
            // undefined enum value changes nothing and leaves the current children in place.
            switch (type)
            {
                case EnumEndTopType.None:
                    SetEndTopNone();
                    break;

                case EnumEndTopType.OneEllipse:
                    SetEndTopEllipse(false);
                    break;

                case EnumEndTopType.TwoArrow:
                    SetEndTopArrow(strokeColor);
                    break;

                case EnumEndTopType.TwoEllipse:
                    SetEndTopEllipse(true);
                    break;

                case EnumEndTopType.TwoLine:

                    SetEndTopRectangle(5);
                    break;

                case EnumEndTopType.TwoRectangle:

                    SetEndTopRectangle(10);
                    break;

                default:
                    break;
            }
        }
        //设置端点为None
        public void SetEndTopNone()
        {
            // Removes every decoration by rebuilding the child list with only the path. The other
            // helpers call this first and set endTopStyle afterwards, because this resets it to
            // None.
            this.Children.Clear();
            this.Children.Add(path);
            endTopStyle = EnumEndTopType.None;
        }


        public void SetEndTopEllipse(bool flag)
        {
            SetEndTopNone();
            // Requires path.Data to be a LineGeometry, so DrawShape must have run at least once.
            // Points are in the container's local space, which is also the space the children are
            // placed in.
            LineGeometry line = this.path.Data as LineGeometry;
            Point tempStart = line.StartPoint;
            Point tempEnd = line.EndPoint;
            Ellipse e = new Ellipse();
            e.Height = 10;
            e.Width = 10;
            e.Fill = this.strokeColor;
            this.Children.Add(e);
            // The 10×10 dot is offset by half its size so it centres on the line end.
            Canvas.SetLeft(e, tempStart.X - 5);
            Canvas.SetTop(e, tempStart.Y - 5);
            // Set to OneEllipse first and raised to TwoEllipse only when the second dot is added.
            endTopStyle = EnumEndTopType.OneEllipse;

            if (flag == true)
            {
                Ellipse e1 = new Ellipse();
                e1.Height = 10;
                e1.Width = 10;
                e1.Fill = this.strokeColor;
                this.Children.Add(e1);
                Canvas.SetLeft(e1, tempEnd.X - 5);
                Canvas.SetTop(e1, tempEnd.Y - 5);
                endTopStyle = EnumEndTopType.TwoEllipse;
            }
        }
        public void SetEndTopArrow(Brush color)
        {
            SetEndTopNone();
            LineGeometry line = this.path.Data as LineGeometry;
            // These locals hide the startPoint and endPoint fields: they hold local line
            // coordinates, while the angle below uses the canvas fields through this.
            Point startPoint = line.StartPoint;
            Point endPoint = line.EndPoint;
            Line line1 = new Line();
            Line line2 = new Line();
            Line line3 = new Line();
            Line line4 = new Line();
            line1.Stroke = color;
            line2.Stroke = color;
            line3.Stroke = color;
            line4.Stroke = color;
            // Gives the line's slope in degrees, between -90 and 90. For a vertical drag the
            // division yields an infinity and Atan returns ±90. The arms are placed 45° to either
            // side of the line.
            double angle = 180 * Math.Atan((this.endPoint.Y - this.startPoint.Y) / (this.endPoint.X - this.startPoint.X)) / Math.PI;
            double angle1 = angle - 45;
            double angle2 = angle + 45;
            if (this.startPoint.X <= this.endPoint.X)
            {
                // Example for a rightward horizontal line: angle 0, angle1 -45, angle2 45. Line1
                // ends at start + (10.6, 10.6) and line3 at start + (10.6, -10.6), while line4 and
                // line2 end 10.6 to the left of the end point. This gives outward-pointing heads
                // at both ends.
                line1.X2 = startPoint.X + 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                line1.Y2 = startPoint.Y + 15 * Math.Cos(Math.PI / 180 * Math.Abs(angle1));
                line3.X2 = startPoint.X + 15 * Math.Sin(Math.PI / 180 * angle2);
                line3.Y2 = startPoint.Y - 15 * Math.Cos(Math.PI / 180 * angle2);

                line4.X2 = endPoint.X - 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                line4.Y2 = endPoint.Y - 15 * Math.Cos(Math.PI / 180 * Math.Abs(angle1));
                line2.X2 = endPoint.X - 15 * Math.Sin(Math.PI / 180 * angle2);
                line2.Y2 = endPoint.Y + 15 * Math.Cos(Math.PI / 180 * angle2);
                // Math.Abs hides the sign of angle1. Once angle passes 45, angle1 turns positive,
                // so flipping these two X offsets keeps line1.X2 equal to start.X − 15·sin(angle1)
                // on both sides of 45°.
                if (angle > 45)
                {
                    line4.X2 = endPoint.X + 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                    line1.X2 = startPoint.X - 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                }
            }
            else
            {
                line1.X2 = startPoint.X - 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                line1.Y2 = startPoint.Y - 15 * Math.Cos(Math.PI / 180 * Math.Abs(angle1));
                line3.X2 = startPoint.X - 15 * Math.Sin(Math.PI / 180 * (angle2));
                line3.Y2 = startPoint.Y + 15 * Math.Cos(Math.PI / 180 * angle2);

                line4.X2 = endPoint.X + 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                line4.Y2 = endPoint.Y + 15 * Math.Cos(Math.PI / 180 * Math.Abs(angle1));
                line2.X2 = endPoint.X + 15 * Math.Sin(Math.PI / 180 * angle2);
                line2.Y2 = endPoint.Y - 15 * Math.Cos(Math.PI / 180 * angle2);
                if (angle > 45)
                {
                    line4.X2 = endPoint.X - 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                    line1.X2 = startPoint.X + 15 * Math.Sin(Math.PI / 180 * Math.Abs(angle1));
                }
            }
            // All four 15-unit arms begin exactly at a line end. They are not placed with
            // Canvas.SetLeft/SetTop, so their coordinates are local.
            line1.X1 = startPoint.X;
            line1.Y1 = startPoint.Y;
            line3.X1 = startPoint.X;
            line3.Y1 = startPoint.Y;
            line4.X1 = endPoint.X;
            line4.Y1 = endPoint.Y;
            line2.X1 = endPoint.X;
            line2.Y1 = endPoint.Y;
            endTopStyle = EnumEndTopType.TwoArrow;
            this.Children.Add(line1);
            this.Children.Add(line3);
            this.Children.Add(line2);
            this.Children.Add(line4);
        }

        public void SetEndTopRectangle(double width)
        {
            SetEndTopNone();
            LineGeometry line = this.path.Data as LineGeometry;
            Point tempStart = line.StartPoint;
            Point tempEnd = line.EndPoint;

            // Both bars are 10 high and filled with the stroke colour; only their width varies.
            Rectangle r1 = new Rectangle();
            Rectangle r2 = new Rectangle();

            r2.Height = 10;
            r2.Width = width;

            r2.Fill = this.strokeColor;

            r1.Height = 10;
            r1.Width = width;
            r1.Fill = this.strokeColor;

            // Angle at the start point between the line and a horizontal ray toward the end
            // point's X. It is 0 for a rightward horizontal line and -90 for a line drawn straight
            // down.
            double angle = GetAngle_3Pt(tempEnd, tempStart, new Point(tempEnd.X, tempStart.Y));
            RotateTransform rotateTransform = new RotateTransform();
            // One transform is shared by both bars and rotates each around its own top-left
            // corner, since CenterX and CenterY are left at 0.
            rotateTransform.Angle = -angle;
            r1.RenderTransform = rotateTransform;
            r2.RenderTransform = rotateTransform;

            this.Children.Add(r1);
            this.Children.Add(r2);
            // For a horizontal line (angle 0), top is Y − 5, so the 10-high bar is centred
            // vertically on the line and starts exactly at the end point's X.
            Canvas.SetTop(r1, tempEnd.Y - 5 * Math.Cos(Math.PI / 180 * angle));
            Canvas.SetTop(r2, tempStart.Y - 5 * Math.Cos(Math.PI / 180 * angle));

            if (-45 < angle && angle <= 0)
            {
                Canvas.SetLeft(r1, tempEnd.X - width / 2 * Math.Sin(Math.PI / 180 * angle));
                Canvas.SetLeft(r2, tempStart.X - width / 2 * Math.Sin(Math.PI / 180 * angle));
                if (width == 5)
                    endTopStyle = EnumEndTopType.TwoLine;
                else
                    endTopStyle = EnumEndTopType.TwoRectangle;
            }
            else
            {
                // For a straight-down line (angle -90), the rotated bar spans from left − 10 to
                // left horizontally. Both widths give left = X + 5 here (10/2, or (5+5)/2), which
                // centres the bar on the line.
                if (width == 5)
                {
                    Canvas.SetLeft(r1, tempEnd.X - (width + 5) / 2 * Math.Sin(Math.PI / 180 * angle));
                    Canvas.SetLeft(r2, tempStart.X - (width + 5) / 2 * Math.Sin(Math.PI / 180 * angle));
                    endTopStyle = EnumEndTopType.TwoLine;
                }
                else
                {
                    Canvas.SetLeft(r1, tempEnd.X - width / 2 * Math.Sin(Math.PI / 180 * angle));
                    Canvas.SetLeft(r2, tempStart.X - width / 2 * Math.Sin(Math.PI / 180 * angle));
                    endTopStyle = EnumEndTopType.TwoRectangle;
                }
            }
        }
        //三角函数--3点确定角度。
        public double GetAngle_3Pt(Point point1, Point point2, Point point3)
        {
            // Both rays are measured from point2 as directed angles from the x-axis, and the
            // result is their difference.
            double angle1 = GetAngleLine_xLine(point2, point1);
            double angle2 = GetAngleLine_xLine(point2, point3);
            double angle = angle2 - angle1;

            double py1 = point1.Y - point2.Y;
            double py2 = point3.Y - point2.Y;
            double px1 = point1.X - point2.X;
            double px2 = point3.X - point2.X;

            // These corrections apply when both rays point right and lie on opposite sides of the
            // x-axis. For example, rays toward (+10,-10) and (+10,0) give 0 − 315 = -315, which
            // becomes 45.
            if ((py1 < 0) && (py2 >= 0) && (px1 > 0) && (px2 > 0))
                angle += 360;
            if ((py1 >= 0) && (py2 < 0) && (px1 > 0) && (px2 > 0))
                angle -= 360;

            return angle;
        }
        //三角函数--2点求与x轴的有向夹角
        public double GetAngleLine_xLine(Point point1, Point point2)
        {
            // WPF's y-axis points down, so on screen this angle grows clockwise.
            double dx = point2.X - point1.X;
            double dy = point2.Y - point1.Y;

            // Negative Atan2 results are shifted by 360, which keeps the value roughly within 0 to
            // 360 degrees.
            double angle = 180 * Math.Atan2(dy, dx) / 3.14159012f;
            if (dy >= 0)
                return angle;
            else
                return 360 + angle;

        }
        public void SetStartEnd(double tempScaleX, double tempScaleY)
        {
            // Only scales the stored endpoints and does not redraw; a later DrawShape call uses
            // the scaled values.
            this.startPoint = new Point(this.startPoint.X * tempScaleX, this.startPoint.Y * tempScaleY);
            this.endPoint = new Point(this.endPoint.X * tempScaleX, this.endPoint.Y * tempScaleY);
        }
        public void SetDownSize(double tempScaleX, double tempScaleY)
        {
            this.startPoint = new Point(this.startPoint.X * tempScaleX, this.startPoint.Y * tempScaleY);
            this.endPoint = new Point(this.endPoint.X * tempScaleX, this.endPoint.Y * tempScaleY);
            // Requires RenderTransform to be a TransformGroup with at least two children. Index 1
            // is replaced with an identity scale, so the scaling now lives in the coordinates,
            // which DrawShape then redraws from.
            TransformCollection transformScale = ((TransformGroup)this.RenderTransform).Children;
            transformScale[1] = new ScaleTransform() { CenterX = 0, CenterY = 0, ScaleX = 1, ScaleY = 1 };
            this.DrawShape(this.endPoint);
        }

        public void ChangeLineNode(HorizontalAlignment hor, double offsetX, double offsetY, EnumEndTopType style)
        {
            // Decorations are removed before the transform reset and redraw, then rebuilt from the
            // requested style at the end.
            SetEndTopNone();
            TransformCollection transformScale = ((TransformGroup)this.RenderTransform).Children;
            transformScale[1] = new ScaleTransform() { CenterX = 0, CenterY = 0, ScaleX = 1, ScaleY = 1 };
            // Right moves the end point by the offset and Left moves the start point. Any other
            // alignment skips the redraw and only resets the transform and restyles the current
            // line.
            switch (hor)
            {
                case HorizontalAlignment.Right:
                    this.DrawShape(new Point(this.endPoint.X + offsetX, this.endPoint.Y + offsetY));
                    break;
                case HorizontalAlignment.Left:
                    this.startPoint = new Point(this.startPoint.X + offsetX, this.startPoint.Y + offsetY);
                    this.DrawShape(this.endPoint);
                    break;
                default:
                    break;
            }
            SetEndTopStyle(style);
            path.Stroke = this.strokeColor;
        }
    }

}
