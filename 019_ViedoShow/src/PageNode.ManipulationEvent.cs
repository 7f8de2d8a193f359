/*
 * Applies touch manipulation to a page's ink canvas, but only while PageManager is in Page_Select
 * mode. Each delta adds to the canvas's translation and rotation and multiplies its scale, so
 * gestures build on the existing render transform instead of replacing it. This is separate from
 * mouse dragging in PageNode, which moves the canvas through Canvas.Left and Top in Normal mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace ViedoShow
{
    public partial class PageNode : Canvas
    {
        private bool isManipulation { get { return PageManager.GetInstance().curPageMode == EnumPageMode.Page_Select; } }
        protected override void OnManipulationStarting(ManipulationStartingEventArgs e)
        {
            if (isManipulation)
            {
                // Outside Page_Select nothing is set here, so the manipulation keeps its default
                // container and modes.
                e.ManipulationContainer = this;
                e.Mode = ManipulationModes.All;
            }
        }

        protected override void OnManipulationDelta(ManipulationDeltaEventArgs e)
        {
            if (isManipulation)
            {
                //缩放

                ManipulationDelta mp = e.DeltaManipulation;


                // The code expects the ink canvas's RenderTransform to be a TransformGroup with a
                // ScaleTransform at child 0, a RotateTransform at child 2 and a TranslateTransform
                // at child 3. Translation is added to child 3.
                double translateX = mp.Translation.X;
                double translateY = mp.Translation.Y;
                ((_inkCanvas.RenderTransform as TransformGroup).Children[3] as TranslateTransform).X += translateX;
                ((_inkCanvas.RenderTransform as TransformGroup).Children[3] as TranslateTransform).Y += translateY;

                double scaleX = mp.Scale.X;
                double scaleY = mp.Scale.Y;
                // Scale factors are relative to the previous delta, so they multiply: ScaleX 2
                // with a delta of 1.1 becomes 2.2. A factor of exactly 1 on both axes skips the
                // writes.
                if (scaleX != 1 || scaleY != 1)
                {
                    ((_inkCanvas.RenderTransform as TransformGroup).Children[0] as ScaleTransform).ScaleX *= scaleX;
                    ((_inkCanvas.RenderTransform as TransformGroup).Children[0] as ScaleTransform).ScaleY *= scaleY;
                }

                //旋转
                double rotation = mp.Rotation;
                if (rotation != 0)
                {
                    ((_inkCanvas.RenderTransform as TransformGroup).Children[2] as RotateTransform).Angle += rotation;
                }
            }

        }

        protected override void OnManipulationInertiaStarting(ManipulationInertiaStartingEventArgs e)
        {
            if (isManipulation)
            {
            }

        }

        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            if (isManipulation)
            {
            }

        }

    }
}
