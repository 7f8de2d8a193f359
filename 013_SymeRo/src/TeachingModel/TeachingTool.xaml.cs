/*
 * Drives a teaching toolbar's pen, eraser, select and more buttons and their settings popups. On
 * short screens the constructor narrows the grid, swaps in a smaller background and moves insert,
 * undo and redo behind the more button. Each checked tool button copies its label and icon into
 * shared CommonVariable fields. The pen and eraser clicks use m_penSelected and m_eraserSelected
 * so a first click only selects the tool and a repeat click opens its popup.
 */
using DrawView_UIResource;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawView_CommonLib;
using System.Windows.Media.Effects;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// TeachingTool.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingTool : UserControl
    {
        /// <summary>
        /// True once the pen has been clicked; the next pen click then opens its popup.
        /// </summary>
        public bool m_penSelected = false;
        private bool m_eraserSelected = false;

        public TeachingTool()
        {
            InitializeComponent();
            InitControlOpacity();

            if (CommonVariable.s_IsShortScreen)
            {
                this.grid.Width = 510;

                ImageBrush bgBrush = new ImageBrush((ImageSource)grid.FindResource("teachingBgSmall"));
                grid.Background = bgBrush;

                this.btnInsert.Visibility = Visibility.Collapsed;
                this.btnUndo.Visibility = Visibility.Collapsed;
                this.btnRedo.Visibility = Visibility.Collapsed;

                this.btnMore.Visibility = Visibility.Visible;
            }

            //白板工具选中图标变化，因此一直监听
            btnLock.Checked += BtnLock_Checked;
            btnPen.Checked += BtnLock_Checked;
            btnSelect.Checked += BtnLock_Checked;
            btnEraser.Checked += BtnLock_Checked;
            btnLock.Checked += BtnLock_Checked;
        }
        void BtnLock_Checked(object sender, RoutedEventArgs e)
        {
            // Uses e.Source rather than sender, so the value comes from the button that raised the
            // routed event.
            ImageRadioButton ck = e.Source as ImageRadioButton;
            CommonVariable.lbltext = ck.Content.ToString();
            // The normal-state image is stored as the current tool icon.
            CommonVariable.iconsource = ck.normalSource;
        }

        private void InitControlOpacity()
        {
            borderSplit.Background.Opacity = 0.7;
            borderEraserSplit.Background.Opacity = 0.7;
        }

        private void btnPen_Click(object sender, RoutedEventArgs e)
        {
            popupEraser.IsOpen = false;
            m_eraserSelected = false;

            // A first click only selects the pen; the popup opens on a repeat click while it is
            // still selected.
            if (m_penSelected)
            {
                popupPen.IsOpen = true;
            }

            popupPen.PlacementTarget = btnPen;
            popupPen.HorizontalOffset = 140;
            popupPen.VerticalOffset = -10;
            m_penSelected = true;

            // Runs on every pen click, whether or not the popup opens.
            ElementSelectorCommand.GetInstance().VisibilityHierarchy();
        }

        /// <summary>
        /// Mirrors btnPen_Click: it closes the pen popup and clears its flag, and a repeat click
        /// opens the eraser settings.
        /// </summary>
        private void btnEraser_Click(object sender, RoutedEventArgs e)
        {
            popupPen.IsOpen = false;
            m_penSelected = false;

            if (m_eraserSelected)
            {
                popupEraser.IsOpen = true;
            }

            m_eraserSelected = true;
            popupEraser.PlacementTarget = btnEraser;
            popupEraser.HorizontalOffset = 140;
            popupEraser.VerticalOffset = -10;
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            // The eraser popup is not closed here; both flags reset, so the next pen or eraser
            // click only selects again.
            popupPen.IsOpen = false;
            m_eraserSelected = false;
            m_penSelected = false;
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            popupPen.IsOpen = false;
            popupEraser.IsOpen = false;
        }
    }
}
