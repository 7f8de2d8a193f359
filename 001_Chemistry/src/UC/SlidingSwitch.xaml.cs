/*
 * Keeps a photo canvas, one radio button per canvas child, and previous/next buttons in step with
 * each other. On load it creates the radio buttons, subscribes to the canvas's PhoneIndex callback
 * and checks the first button. Checking a radio sets PhotoCanvas.Index, and the canvas's
 * IndexChanged event checks the matching radio. The canvas Index is used as 1-based, while radio
 * positions and the index field are 0-based.
 */
using Chemistry.Class;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Chemistry.UC
{
    /// <summary>
    /// SlidingSwitch.xaml 的交互逻辑
    /// </summary>
    public partial class SlidingSwitch : UserControl
    {
        public SlidingSwitch()
        {
            InitializeComponent();
        }

        private void CanvasWithPhoto_IndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            CanvasWithPhoto canvas = (CanvasWithPhoto)sender;
            UpdataRadioBtn(canvas.Index);
        }

        private void UpdataRadioBtn(int index)
        {
            // Index is 1-based, so its radio is at Index - 1. The type check skips children that
            // are not radio buttons.
            if (this.RbtnPanel.Children[index - 1] is RadioButton)
                ((RadioButton)this.RbtnPanel.Children[index - 1]).IsChecked = true;
        }

        private void RbtnPanel_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radio = (RadioButton)e.OriginalSource;
            for (int i = 0; i < RbtnPanel.Children.Count; i++)
            {
                // The assignment is skipped when the canvas already shows that image, for example
                // when this check was itself caused by IndexChanged.
                if (radio == RbtnPanel.Children[i] && (i + 1) != this.PhotoCanvas.Index)
                    this.PhotoCanvas.Index = i + 1;
            }
        }

        /// <summary>
        /// Holds the current position, used as a 0-based radio index. It is set from PhoneIndex and
        /// stepped by the arrow buttons.
        /// </summary>
        int index = 0;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            int imageCount = this.PhotoCanvas.Children.Count;
            for (int i = 0; i < imageCount; i++)
            {
                RadioButton rb = new RadioButton();
                rb.Style = FindResource("RbtnStyle") as Style;
                // A shared group name makes checking one button uncheck the others.
                rb.GroupName = "Index";
                this.RbtnPanel.Children.Add(rb);
            }
            //接受点击RadioBtn切换图片时的index值
            this.PhotoCanvas.PhoneIndex += new Action<int>(PhotoIndex);
            ((RadioButton)this.RbtnPanel.Children[0]).IsChecked = true;
        }
        private void PhotoIndex(int Phoneindex)
        {
            index = Phoneindex;
        }
        private void PreviousBtn_Click(object sender, RoutedEventArgs e)
        {
            // With a single image there is nothing to move to.
            if (PhotoCanvas.Children.Count == 1) return;
            index--;
            // For example, at 0 a click gives -1, which is reset to 0 with no change.
            if (index < 0)
            {
                index = 0;
                return;
            }
            ((RadioButton)this.RbtnPanel.Children[index]).IsChecked = true;
        }
        private void NextBtn_Click(object sender, RoutedEventArgs e)
        {
            if (PhotoCanvas.Children.Count == 1) return;
            index++;
            // For example, with 4 images and index 3, a click gives 4, which is clamped back to 3.
            if (index >= PhotoCanvas.Children.Count)
            {
                index = PhotoCanvas.Children.Count - 1;
                return;
            }
            ((RadioButton)this.RbtnPanel.Children[index]).IsChecked = true;
        }
    }
}
