/*
 * Forwards left-button presses, drags and releases on the edit grid to the current page node held
 * by the PageManager singleton. Each handler converts the pointer position into that page node's
 * coordinates and wraps it in a MousePressedData with state Down, Move or Up and id 0. The
 * isMouseDown flag is set on press and cleared on release, so only drags are forwarded as moves.
 * Mouse capture between press and release keeps the grid receiving events when the pointer leaves
 * it.
 */
using System.Windows.Controls;
using System.Windows.Input;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_PageEdit.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_PageEdit : UserControl
    {
        /// <summary>
        /// True only between a left-button press and its release on the grid; GridPage_MouseMove
        /// reads it to ignore plain hover movement.
        /// </summary>
        private bool isMouseDown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_PageEdit()
        {
            InitializeComponent();
            gridPageEdit.MouseLeftButtonDown += new MouseButtonEventHandler(GridPage_MouseLeftButtonDown);
            gridPageEdit.MouseLeftButtonUp += new MouseButtonEventHandler(GridPage_MouseLeftButtonUp);
            gridPageEdit.MouseMove += new MouseEventHandler(GridPage_MouseMove);

            isMouseDown = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridPage_MouseMove(object sender, MouseEventArgs e)
        {
            // The point is translated from grid coordinates into the current page node's
            // coordinate space, so the node receives positions relative to itself.
            System.Windows.Point pos = gridPageEdit.TranslatePoint(e.GetPosition(gridPageEdit), PageManager.GetInstance().curPageNode);
            if (isMouseDown)
            {
                var mData = new MousePressedData
                {
                    state = EnumState.Move,
                    pageNode = PageManager.GetInstance().curPageNode,
                    id = 0,
                    point = pos
                };

                PageManager.GetInstance().curPageNode.EditModelMove(mData);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridPage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
            System.Windows.Point pos = gridPageEdit.TranslatePoint(e.GetPosition(gridPageEdit), PageManager.GetInstance().curPageNode);
            var mData = new MousePressedData
            {
                state = EnumState.Up,
                pageNode = PageManager.GetInstance().curPageNode,
                id = 0,
                point = pos
            };

            PageManager.GetInstance().curPageNode.EditModelUp(mData);
            // The capture taken on press is released only after the node has handled the Up event.
            this.gridPageEdit.ReleaseMouseCapture();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridPage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Set before the node is notified, so moves raised from here on count as part of the
            // drag.
            isMouseDown = true;
            System.Windows.Point pos = gridPageEdit.TranslatePoint(e.GetPosition(gridPageEdit), PageManager.GetInstance().curPageNode);
            var mData = new MousePressedData
            {
                state = EnumState.Down,
                pageNode = PageManager.GetInstance().curPageNode,
                id = 0,
                point = pos

            };

            PageManager.GetInstance().curPageNode.EditModelDown(mData);
            // Capturing the mouse keeps move and release events coming to this grid even if the
            // pointer leaves it mid-drag, so the node gets the matching Up.
            this.gridPageEdit.CaptureMouse();
        }
    }
}
