using System.Windows.Controls;

namespace ViedoShow
{
    /// <summary>
    /// The live camera page: the camera picture lies under the ink, and both turn and zoom together.
    /// </summary>
    public partial class UCCamera : UserControl
    {
        public UCCamera()
        {
            InitializeComponent();
            // The first video input is opened unless one was chosen before; SetWindow shows the name.
            string[] names = WPFMediaKit.DirectShow.Controls.MultimediaUtil.VideoInputNames;
            if (string.IsNullOrEmpty(CommonMethod.s_VideoName) && names.Length != 0)
                CommonMethod.s_VideoName = names[0];
            vce.VideoCaptureSource = CommonMethod.s_VideoName;
        }

        public void SetSize(double width, double height)
        {
            this.Width = width;
            this.Height = height;
            ink.Width = width;
            ink.Height = height;
            vce.Width = width;
            vce.Height = height;
        }
    }
}
