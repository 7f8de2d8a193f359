/*
 * Draws a selection frame (a SelectContentControl) around selected ink strokes and framework
 * elements on a Canvas or InkCanvas, and moves, scales or rotates the selection together with the
 * frame. A mouse drag on the frame moves strokes, elements and frame by the change since the last
 * move event and adds up the total in m_offsetX/m_offsetY; on release that total is written to
 * history through TeachingToolCommand as a gesture transform. Scaling and translating driven from
 * outside end in ScaleCompleted or TranslateCompleted, which record the action and then fit the
 * frame to the new bounds. Callers set the selection and call SetBorderSize with a container
 * first, because container, the frame's position and center (the pivot for scaling and rotation)
 * are all set there.
 */
using DrawView_CommonLib;
using DrawView_UIResource.SelectResource;
using SymeRo.DrawViewFormulas;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewTable;
using SymeRo.RecoderAction;
using SymeRo.TextNode;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SymeRo.TeachingModel
{
    public class TeachingSelectedBorder
    {
        /// <summary>
        /// True only between a mouse left-button down and up on the frame, so mouse moves without a
        /// press are ignored.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Set only through SetBorderSize; the move, resize and Clear methods act only when it is
        /// an InkCanvas or a Canvas.
        /// </summary>
        private UIElement container;
        public StrokeCollection selectedStrokes;
        public List<FrameworkElement> selectedElements;
        /// <summary>
        /// Pointer position at the previous mouse event, in container coordinates; each move event
        /// measures its delta from here.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// Pivot for ScaleAt and RotateAt, kept at the frame's middle by SetBorderSize and shifted
        /// by every frame translation.
        /// </summary>
        private Point center;

        /// <summary>
        /// Total drag distance since the last mouse-down; public, and also read by ScaleCompleted
        /// and TranslateCompleted as the recorded amount.
        /// </summary>
        public double m_offsetX;
        public double m_offsetY;

        /// <summary>
        /// Which handle drives a scale; it is stored in the ScaleCompleted history entry next to
        /// the offsets.
        /// </summary>
        public HorizontalAlignment m_HorizontalAlignment;
        public VerticalAlignment m_VerticalAlignment;

        /// <summary>
        /// Receives Down and Up for both mouse and touch presses on the frame.
        /// </summary>
        public Action<EnumState> SelectedBorderAction;
        public SelectContentControl m_selectedBorder;

        /// <summary>
        /// Set while a touch is down; all mouse handlers return early while it is true, so a touch
        /// never also runs the mouse drag.
        /// </summary>
        public bool touchDown { get; set; }

        /// <summary>
        /// Without a path the frame is built from the "SelectedBorderPath" key and made visible;
        /// otherwise the given Path is used. Touch handlers only report Down/Up and move nothing.
        /// </summary>
        public TeachingSelectedBorder(Path path = null)
        {
            mouseDown = false;
            center = new Point();

            if (path == null)
            {
                m_selectedBorder = new SelectContentControl("SelectedBorderPath") { Visibility = Visibility.Visible };
            }
            else
            {
                m_selectedBorder = new SelectContentControl(path);
            }

            m_selectedBorder.MouseLeftButtonDown += SelectedBorder_MouseLeftButtonDown;
            m_selectedBorder.MouseMove += SelectedBorder_MouseMove;
            m_selectedBorder.MouseLeftButtonUp += SelectedBorder_MouseLeftButtonUp;

            m_selectedBorder.TouchDown += SelectedBorder_TouchDown;
            m_selectedBorder.TouchUp += SelectedBorder_TouchUp;
        }

        private void SelectedBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ignored during a touch; otherwise starts a drag from the pointer's position in the
            // container.
            if (touchDown) return;
            mouseDown = true;
            startPoint = e.GetPosition(container);

            if (SelectedBorderAction != null) SelectedBorderAction(SymeRo.EnumState.Down);

            // The offsets restart at zero so that mouse-up records only this drag.
            m_offsetX = 0;
            m_offsetY = 0;

            // Marking the event handled keeps the press on the frame from reaching elements
            // underneath.
            e.Handled = true;
        }

        private void SelectedBorder_MouseMove(object sender, MouseEventArgs e)
        {
            if (touchDown) return;
            if (mouseDown)
            {
                // Wraps the position as a move sample with touch id 0 so the shared translate
                // helper can take it.
                TouchPressedData data = new TouchPressedData();
                data.point = e.GetPosition(container);
                data.touchID = 0;
                data.timestamp = e.Timestamp;
                data.state = EnumState.Move;

                TranslateSelectedElements(data);

                // Moving startPoint forward makes each move event apply only its own step.
                // Example: start (100,100), move to (110,95) gives (10,-5); a next move to
                // (112,95) gives (2,0), so the totals become (12,-5).
                startPoint = data.point;
            }

            e.Handled = true;
        }

        private void SelectedBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // An up without a matching mouse down, or during a touch, does nothing.
            if (touchDown || !mouseDown) return;
            mouseDown = false;

            if (SelectedBorderAction != null) SelectedBorderAction(SymeRo.EnumState.Up);

            // A click with no movement writes no history; a drag is recorded with scale (1,1) and
            // angle 0.
            if (m_offsetX != 0 || m_offsetY != 0)
            {
                Vector tran = new Vector() { X = m_offsetX, Y = m_offsetY };
                Vector scale = new Vector() { X = 1, Y = 1 };

                AddFullHistory(tran, scale, 0.0);
            }

            e.Handled = true;
        }
        private void SelectedBorder_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Only the flag and the Down notice are set here; mouse handlers are blocked until
            // TouchUp.
            touchDown = true;
            if (SelectedBorderAction != null) SelectedBorderAction(SymeRo.EnumState.Down);
        }

        private void SelectedBorder_TouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            touchDown = false;

            if (SelectedBorderAction != null) SelectedBorderAction(SymeRo.EnumState.Up);

            e.Handled = true;
        }

        /// <summary>
        /// Turns a sample into a delta from startPoint, moves the selection with an identity matrix
        /// and adds the delta to the running totals.
        /// </summary>
        private void TranslateSelectedElements(TouchPressedData data)
        {
            double offsetX = data.point.X - startPoint.X;
            double offsetY = data.point.Y - startPoint.Y;

            TranslateSelectedElements(new Matrix(), offsetX, offsetY);

            m_offsetX += offsetX;
            m_offsetY += offsetY;
        }

        /// <summary>
        /// Adds the offset to the frame's current left/top, so SetBorderSize must have set them
        /// first; an unset attached Left/Top is NaN and would stay NaN. center moves with the frame
        /// even when the container is neither type.
        /// </summary>
        public void TranslateSelectedBorder(double offsetX, double offsetY)
        {
            if (container is System.Windows.Controls.InkCanvas)
            {
                System.Windows.Controls.InkCanvas.SetLeft(m_selectedBorder, System.Windows.Controls.InkCanvas.GetLeft(m_selectedBorder) + offsetX);
                System.Windows.Controls.InkCanvas.SetTop(m_selectedBorder, System.Windows.Controls.InkCanvas.GetTop(m_selectedBorder) + offsetY);
            }
            else if (container is System.Windows.Controls.Canvas)
            {
                Canvas.SetLeft(m_selectedBorder, Canvas.GetLeft(m_selectedBorder) + offsetX);
                Canvas.SetTop(m_selectedBorder, Canvas.GetTop(m_selectedBorder) + offsetY);
            }

            center.X += offsetX;
            center.Y += offsetY;
        }


        /// <summary>
        /// Places the frame 5 units outside rect on every side. Example: rect (50,60,100,40) gives
        /// left 45, top 55, size 110 by 50. center is left unchanged here.
        /// </summary>
        private void TranslateSelectedBorder(Rect rect)
        {
            if (container is System.Windows.Controls.InkCanvas)
            {
                System.Windows.Controls.InkCanvas.SetLeft(m_selectedBorder, rect.X - 5);
                System.Windows.Controls.InkCanvas.SetTop(m_selectedBorder, rect.Y - 5);
            }
            else if (container is System.Windows.Controls.Canvas)
            {
                Canvas.SetLeft(m_selectedBorder, rect.X - 5);
                Canvas.SetTop(m_selectedBorder, rect.Y - 5);
            }

            m_selectedBorder.Width = rect.Width + 10;
            m_selectedBorder.Height = rect.Height + 10;
        }


        /// <summary>
        /// Records the finished scale; a Path is recorded as its parent element so the history
        /// refers to the shape that owns it.
        /// </summary>
        public void ScaleCompleted()
        {
            int index = 0;
            List<FrameworkElement> listElement = new List<FrameworkElement>();
            foreach (FrameworkElement element in selectedElements)
            {
                index++;
                if (element is Path)
                    listElement.Add(element.Parent as FrameworkElement);
                else
                    listElement.Add(element);

                // A FormulasNode is given its current InkCanvas position and size as a rect to
                // apply the scale to.
                if (element is FormulasNode)
                {
                    (element as FormulasNode).ScaleTransform(new Rect(System.Windows.Controls.InkCanvas.GetLeft(element), System.Windows.Controls.InkCanvas.GetTop(element), element.Width, element.Height));
                }
            }
            // The entry holds the accumulated offsets and the dragged handle's alignments; the
            // frame is then refitted to the new bounds and made fully opaque.
            TeachingToolCommand.GetInstance().
            RecorderCollection(listElement, EnumElementActionType.ScaleTranform, new ArrayList { m_offsetX, m_offsetY, m_HorizontalAlignment, m_VerticalAlignment }, selectedStrokes);

            RecalculateSelectedRect();
            m_selectedBorder.Opacity = 1.0;
        }

        /// <summary>
        /// Turns a handle drag into a scale of the strokes anchored on the opposite edge. The ratio
        /// is the drag distance divided by the current bounds' size on that axis.
        /// </summary>
        public void ScaleStrokes(double offsetX, double offserY, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            Matrix m = new Matrix();
            double ratioX = offsetX / selectedStrokes.GetBounds().Width;
            double ratioY = offserY / selectedStrokes.GetBounds().Height;
            double startX = selectedStrokes.GetBounds().X;
            double startY = selectedStrokes.GetBounds().Y;
            switch (horizontalAlignment)
            {
                case System.Windows.HorizontalAlignment.Left:
                    // The left handle anchors at the right edge; dragging left (negative offset)
                    // enlarges. Example: width 100, offsetX -20 gives ratioX 1.2 about X+100.
                    startX = selectedStrokes.GetBounds().X + selectedStrokes.GetBounds().Width;
                    ratioX = 1 - ratioX;

                    // Once the strokes are 5 units wide or less, further shrinking is stopped by
                    // keeping the ratio at 1.
                    if (offsetX > 0 && selectedStrokes.GetBounds().Width <= 5)
                    {
                        ratioX = 1;
                    }
                    break;
                case System.Windows.HorizontalAlignment.Right:
                    // The right handle anchors at the left edge; ratio = 1 + offset/width, so
                    // width 100 and offsetX 30 gives 1.3.
                    startX = selectedStrokes.GetBounds().X;
                    ratioX = 1 + ratioX;

                    // A drag left by the full width or more would collapse or flip the strokes, so
                    // the whole call returns and neither axis is scaled.
                    if (-offsetX >= selectedStrokes.GetBounds().Width)
                    {
                        return;
                    }

                    if (offsetX < 0 && selectedStrokes.GetBounds().Width <= 5)
                    {
                        ratioX = 1;
                    }
                    break;
                // With any other alignment, that axis keeps its size.
                default:
                    ratioX = 1;
                    break;
            }
            switch (verticalAlignment)
            {
                case System.Windows.VerticalAlignment.Top:
                    // Same rules as the horizontal case: the top handle anchors at the bottom edge
                    // and grows when dragged up.
                    startY = selectedStrokes.GetBounds().Y + selectedStrokes.GetBounds().Height;
                    ratioY = 1 - ratioY;

                    if (offserY > 0 && selectedStrokes.GetBounds().Height <= 5)
                    {
                        ratioY = 1;
                    }
                    break;
                case System.Windows.VerticalAlignment.Bottom:
                    startY = selectedStrokes.GetBounds().Y;
                    ratioY = 1 + ratioY;

                    // Dragging the bottom handle up by the full height or more ends the call with
                    // nothing scaled.
                    if (-offserY >= selectedStrokes.GetBounds().Height)
                    {
                        return;
                    }

                    if (offserY < 0 && selectedStrokes.GetBounds().Height <= 5)
                    {
                        ratioY = 1;
                    }
                    break;
                default:
                    ratioY = 1;
                    break;
            }

            // Math.Abs keeps a ratio that went negative from mirroring. Example: left handle,
            // width 100, offsetX 150 gives 1 - 1.5 = -0.5, applied as 0.5.
            m.ScaleAt(Math.Abs(ratioX), Math.Abs(ratioY), startX, startY);

            selectedStrokes.Transform(m, false);
        }

        /// <summary>
        /// Records the accumulated offsets as one translate entry, with Paths replaced by their
        /// parents, then fits the frame to the moved bounds.
        /// </summary>
        public void TranslateCompleted()
        {
            List<FrameworkElement> listElement = new List<FrameworkElement>();
            foreach (FrameworkElement element in selectedElements)
            {
                if (element is Path)
                    listElement.Add(element.Parent as FrameworkElement);
                else
                    listElement.Add(element);
            }
            TeachingToolCommand.GetInstance().RecorderCollection(listElement, EnumElementActionType.TranslateTransform, new ArrayList { m_offsetX, m_offsetY }, selectedStrokes);

            RecalculateSelectedRect();

            m_selectedBorder.Opacity = 1.0;
        }

        /// <summary>
        /// The Matrix is a struct passed by value, so the translation is added to the caller's
        /// matrix only inside this call; with an identity matrix the strokes only move. Elements
        /// move one by one, then the frame and center follow.
        /// </summary>
        public void TranslateSelectedElements(Matrix matrix, double offsetX, double offsetY)
        {
            if (selectedStrokes != null)
            {
                matrix.Translate(offsetX, offsetY);
                selectedStrokes.Transform(matrix, false);
            }

            if (selectedElements != null)
            {
                foreach (FrameworkElement element in selectedElements)
                {
                    TranslateElements(element, offsetX, offsetY);
                }
            }

            TranslateSelectedBorder(offsetX, offsetY);
        }

        /// <summary>
        /// Element movement goes through the page manager rather than setting positions here.
        /// </summary>
        public void TranslateElements(FrameworkElement element, double offsetX, double offsetY)
        {
            PageManager.GetInstance().TranslateElements(element, offsetX, offsetY);
        }


        /// <summary>
        /// Scales elements, then strokes about center, and fits the padded frame to the union of
        /// their new bounds; with no bounds the frame is left as it is.
        /// </summary>
        public void ScaleSelectedElements(Matrix matrix, double scaleX, double scaleY)
        {
            Rect unionRectElements = Rect.Empty;

            if (selectedElements != null)
            {
                foreach (FrameworkElement element in selectedElements)
                {
                    // ScaleElements resets its out rect on every call, so each element's bound is
                    // merged into the union here.
                    Rect elementRect;
                    ScaleElements(element, out elementRect, scaleX, scaleY);
                    if (!elementRect.IsEmpty)
                        unionRectElements = CommonMethod.GetUnionRect(unionRectElements, elementRect);

                }
            }

            // Strokes are only transformed when there is at least one, so an empty collection adds
            // nothing to the union.
            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                matrix.ScaleAt(scaleX, scaleY, center.X, center.Y);
                selectedStrokes.Transform(matrix, false);

                unionRectElements = CommonMethod.GetUnionRect(unionRectElements, selectedStrokes.GetBounds());
            }

            if (unionRectElements != Rect.Empty)
            {
                TranslateSelectedBorder(unionRectElements);
            }
        }

        /// <summary>
        /// Dispatches on the element's type to its own GestureTransform, passing IsUndo through,
        /// and returns its new bound; types not listed are not scaled and leave the rect empty.
        /// </summary>
        public void ScaleElements(FrameworkElement element, out Rect unioRect, double scaleX, double scaleY, bool IsUndo = false)
        {
            unioRect = Rect.Empty;

            FrameworkElement frameworkElement = element;
            if (frameworkElement is VideoNode)
            {
                VideoNode videoNode = frameworkElement as VideoNode;
                videoNode.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, videoNode.bound);
            }
            else if (frameworkElement is FlashNode)
            {
                FlashNode flashNode = frameworkElement as FlashNode;
                flashNode.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, flashNode.bound);
            }
            else if (frameworkElement is ImageNode)
            {
                ImageNode imageNode = frameworkElement as ImageNode;
                imageNode.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, imageNode.bound);
            }
            else if (frameworkElement is ShapeBase || frameworkElement is Path)
            {
                ShapeBase shapeBase = null;
                Path path = null;
                // A Path whose parent is a ShapeBase scales the parent shape; a ShapeBase scales
                // itself.
                if (frameworkElement.Parent is ShapeBase)
                    shapeBase = frameworkElement.Parent as ShapeBase;
                else if (frameworkElement is ShapeBase)
                    shapeBase = frameworkElement as ShapeBase;
                else
                {
                    path = frameworkElement as Path;
                    // Matrix is a struct, so the scaled copy is applied back as a new transform.
                    MatrixTransform transform = (MatrixTransform)path.RenderTransform;
                    Matrix pathMatrix = transform.Matrix;
                    pathMatrix.ScaleAt(scaleX, scaleY, center.X, center.Y);
                    path.RenderTransform = new MatrixTransform(pathMatrix);
                    unioRect = CommonMethod.GetUnionRect(unioRect, path.Data.Bounds);
                    return;
                }


                shapeBase.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, shapeBase.bound);
            }
            else if (frameworkElement is TextBoxNode)
            {
                TextBoxNode textNode = frameworkElement as TextBoxNode;
                textNode.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, textNode.bound);
            }
            else if (frameworkElement is TextTableNode)
            {
                TextTableNode tableNode = frameworkElement as TextTableNode;
                tableNode.GestureTransform(scaleX, scaleY, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, tableNode.bound);
            }
            else if (frameworkElement is FormulasNode)
            {
                FormulasNode formulasNode = frameworkElement as FormulasNode;
                // A FormulasNode takes only scaleX, so it scales the same on both axes.
                formulasNode.GestureTransform(scaleX, IsUndo);
                unioRect = CommonMethod.GetUnionRect(unioRect, formulasNode.bound);
            }
        }

        /// <summary>
        /// Only the strokes turn, by angle degrees about center; the frame is then fitted, with 5
        /// units of padding, to the rotated strokes' upright bounding box.
        /// </summary>
        public void RoateSelectedElements(Matrix matrix, double angle)
        {
            Rect unionRectElements = Rect.Empty;

            if (selectedStrokes != null && selectedStrokes.Count > 0)
            {
                matrix.RotateAt(angle, center.X, center.Y);
                selectedStrokes.Transform(matrix, false);

                unionRectElements = selectedStrokes.GetBounds();
            }

            if (unionRectElements != Rect.Empty)
            {
                TranslateSelectedBorder(unionRectElements);
            }
        }

        /// <summary>
        /// Sets the frame to exactly rect, without padding. A null container keeps the stored one,
        /// so later calls can reposition without passing it again.
        /// </summary>
        public void SetBorderSize(Rect rect, UIElement container = null)
        {
            if (container != null)
                this.container = container;

            m_selectedBorder.Width = rect.Width;
            m_selectedBorder.Height = rect.Height;

            // The Canvas attached position is set in every case, before the container-specific
            // branches.
            Canvas.SetLeft(m_selectedBorder, rect.X);
            Canvas.SetTop(m_selectedBorder, rect.Y);

            if (this.container is System.Windows.Controls.InkCanvas)
            {
                System.Windows.Controls.InkCanvas.SetLeft(m_selectedBorder, rect.X);
                System.Windows.Controls.InkCanvas.SetTop(m_selectedBorder, rect.Y);

                // The frame is added to the container only when a container is passed and the
                // frame has no parent yet, so repeated calls never add it twice.
                if (container != null)
                    if (m_selectedBorder.Parent == null)
                        (container as System.Windows.Controls.InkCanvas).Children.Add(m_selectedBorder);
            }
            else if (container is System.Windows.Controls.Canvas)
            {
                Canvas.SetLeft(m_selectedBorder, rect.X);
                Canvas.SetTop(m_selectedBorder, rect.Y);

                if (container != null)
                    if (m_selectedBorder.Parent == null)
                        (container as System.Windows.Controls.Canvas).Children.Add(m_selectedBorder);
            }
            // center is the rect's middle; example rect (20,30,200,100) gives (120,80).
            center.X = rect.X + m_selectedBorder.Width / 2;
            center.Y = rect.Y + m_selectedBorder.Height / 2;

            if (selectedElements != null)
            {
                // For a single selected element inside a LineNode or ArrowNode the Canvas position
                // is reset to 0,0 after center was computed from rect.
                if (selectedElements.Count == 1 && selectedElements[0].Parent is LineNode)
                {
                    Canvas.SetLeft(m_selectedBorder, 0);
                    Canvas.SetTop(m_selectedBorder, 0);
                }
                if (selectedElements.Count == 1 && selectedElements[0].Parent is ArrowNode)
                {
                    Canvas.SetLeft(m_selectedBorder, 0);
                    Canvas.SetTop(m_selectedBorder, 0);
                }
            }
        }

        /// <summary>
        /// Keeps the caller's collection itself, not a copy, so transforms here change the caller's
        /// strokes.
        /// </summary>
        public void SetSelectedStrokes(StrokeCollection strokes)
        {
            selectedStrokes = strokes;
        }

        /// <summary>
        /// Empties the shared collection in place, which also empties it for whoever passed it in.
        /// </summary>
        public void ClearSelectedStrokes()
        {
            if (selectedStrokes != null)
                selectedStrokes.Clear();
        }

        public void SetSelectedElements(List<FrameworkElement> elements)
        {
            selectedElements = elements;
        }

        public void ClearSelectedElements()
        {
            if (selectedElements != null)
                selectedElements.Clear();
        }

        /// <summary>
        /// Removes the frame and, if present, the selection options panel from the container; the
        /// container reference and the selection are kept.
        /// </summary>
        public void Clear()
        {
            if (container is System.Windows.Controls.InkCanvas)
            {
                (container as System.Windows.Controls.InkCanvas).Children.Remove(m_selectedBorder);

                if ((container as System.Windows.Controls.InkCanvas).Children.Contains(ElementSelectorCommand.GetInstance().selectOptions))
                    (container as System.Windows.Controls.InkCanvas).Children.Remove(ElementSelectorCommand.GetInstance().selectOptions);
            }
            else if (container is System.Windows.Controls.Canvas)
            {
                (container as System.Windows.Controls.Canvas).Children.Remove(m_selectedBorder);

                if ((container as System.Windows.Controls.Canvas).Children.Contains(ElementSelectorCommand.GetInstance().selectOptions))
                    (container as System.Windows.Controls.Canvas).Children.Remove(ElementSelectorCommand.GetInstance().selectOptions);
            }
        }

        public void AddFullHistory(Vector tran, Vector scale, double angle)
        {
            // Nothing is recorded when there are no elements and no strokes; a non-null empty
            // element list still passes this check.
            if (selectedElements == null && (selectedStrokes == null || selectedStrokes.Count == 0))
                return;

            List<FrameworkElement> listElement = new List<FrameworkElement>();
            if (selectedElements != null)
            {
                foreach (FrameworkElement element in selectedElements)
                {
                    if (element is Path)
                        listElement.Add(element.Parent as FrameworkElement);
                    else
                        listElement.Add(element);
                }
            }
            // Order of the recorded values: translation X/Y, scale X/Y, pivot X/Y, angle. The
            // pivot is center as it is now, after any drag has shifted it.
            ArrayList outs = new ArrayList { tran.X, tran.Y, scale.X, scale.Y, center.X, center.Y, angle };
            TeachingToolCommand.GetInstance().RecorderCollection(listElement, EnumElementActionType.GestureTransform,
                outs, selectedStrokes);
        }

        /// <summary>
        /// Rebuilds the frame from the current bounds of all elements and strokes and hands the
        /// union to SetBorderSize. selectedElements must be set, since its Count is read unguarded.
        /// </summary>
        public void RecalculateSelectedRect()
        {
            Rect unionRect = Rect.Empty;
            Rect rect = Rect.Empty;

            if (selectedElements.Count > 0)
            {
                foreach (FrameworkElement element in selectedElements)
                {

                    // A Path is measured by its parent ShapeBase, matching how it is scaled and
                    // recorded.
                    if (element is ShapeBase || element is Path)
                    {
                        ShapeBase shape = element as ShapeBase;
                        if (element is Path)
                            shape = element.Parent as ShapeBase;

                        if (shape != null)
                            rect = shape.bound;
                    }
                    else if (element is ImageNode)
                    {
                        ImageNode imageNode = element as ImageNode;
                        if (imageNode != null)
                            rect = imageNode.bound;
                    }
                    else if (element is TextBoxNode)
                    {
                        TextBoxNode textNode = element as TextBoxNode;
                        // A hidden TextBoxNode contributes no new bound.
                        if (textNode != null && textNode.Visibility == Visibility.Visible)
                            rect = textNode.bound;
                    }
                    else if (element is TextTableNode)
                    {
                        TextTableNode tableNode = element as TextTableNode;
                        if (tableNode != null)
                            rect = tableNode.bound;
                    }
                    else if (element is AudioNode)
                    {
                        AudioNode audioNode = element as AudioNode;
                        if (audioNode != null)
                            rect = audioNode.bound;
                    }
                    else if (element is VideoNode)
                    {
                        VideoNode videoNode = element as VideoNode;
                        if (videoNode != null)
                            rect = videoNode.bound;
                    }
                    else if (element is FormulasNode)
                    {
                        FormulasNode formulasNode = element as FormulasNode;
                        if (formulasNode != null)
                            rect = formulasNode.bound;
                    }
                    else if (element is OfficefileNode)
                    {
                        OfficefileNode officefileNode = element as OfficefileNode;
                        if (officefileNode != null)
                            rect = officefileNode.bound;
                    }
                    // rect is not reset per element, so when no branch assigns it the previous
                    // element's rect is seen again and the Contains check skips it.
                    if (rect.IsEmpty == false && unionRect.Contains(rect) == false)
                    {
                        unionRect = CommonMethod.GetUnionRect(unionRect, rect);
                    }
                }
            }

            if (selectedStrokes != null)
            {
                // Each stroke's bounds are merged one at a time; those already inside the union
                // are skipped.
                foreach (Stroke stroke in selectedStrokes)
                {
                    Rect rect1 = stroke.GetBounds();
                    if (rect1 != Rect.Empty && unionRect.Contains(rect1) == false)
                    {
                        unionRect = CommonMethod.GetUnionRect(unionRect, rect1);
                    }
                }
            }

            // If nothing has bounds the frame keeps its current size and place.
            if (unionRect.IsEmpty == false)
                SetBorderSize(unionRect);
        }

        /// <summary>
        /// Hands back the same list and collection this object works on, not copies.
        /// </summary>
        public void ReturnSelectList(out List<FrameworkElement> elements, out StrokeCollection strokes)
        {
            elements = selectedElements;
            strokes = selectedStrokes;
        }
    }
}
