/*
 * A toolbar control that tracks whether the pen or the eraser tool is selected, using two flags
 * shared by the button handlers. A tool's options popup opens only when its button is clicked
 * while that tool is already selected. Each handler shown leaves at most one of the three popups
 * open.
 */
using System.Windows;
using System.Windows.Controls;

namespace ViedoShow
{
    /// <summary>
    /// TeachingTool.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingTool : UserControl
    {
        /// <summary>
        /// Set by the pen button and cleared by the select and eraser buttons, so at most one of
        /// these two flags is true.
        /// </summary>
        public bool m_penSelected = false;
        public bool m_eraserSelected = false;
      

        public TeachingTool()
        {

            InitializeComponent();

           
        }


        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {

            popupPen.IsOpen = false;
            popupEraser.IsOpen = false;
            popupMenu.IsOpen = false;

            m_eraserSelected = false;
            m_penSelected = false;



        }

        private void btnPen_Click(object sender, RoutedEventArgs e)
        {
            
            popupEraser.IsOpen = false;
            popupMenu.IsOpen = false;

            m_eraserSelected = false;

            // This check runs before the flag is set below. A first click only selects the pen,
            // and a second click opens popupPen.
            if (m_penSelected ==true)
            {
                popupPen.IsOpen = true;
            }

            m_penSelected =true;

        }

        private void btnEraser_Click(object sender, RoutedEventArgs e)
        {

            popupPen.IsOpen = false;
            popupMenu.IsOpen = false;

            m_penSelected = false;
            
            if (m_eraserSelected == true)
            {
                popupEraser.IsOpen = true;
            }

            m_eraserSelected = true;



        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {

            // The tool flags stay unchanged here, so the selected pen or eraser survives opening
            // the menu.
            popupMenu.IsOpen = true;

            popupPen.IsOpen = false;
            popupEraser.IsOpen = false;
          

        }

        private void btnCapture_Click(object sender, RoutedEventArgs e)
        {
            // Capture closes the popups but keeps the current tool selection.
            popupPen.IsOpen = false;
            popupEraser.IsOpen = false;
            popupMenu.IsOpen = false;

        }
    }

}
