using System.Windows.Controls;
using System.Windows.Media;

namespace ViedoShow
{
    /// <summary>
    /// A captured or inserted picture page: the picture lies under the ink, and both turn and zoom together.
    /// </summary>
    public partial class UCPicture : UserControl
    {
        public UCPicture(ImageSource source)
        {
            InitializeComponent();
            img.Source = source;
        }

        public void SetSize(double width, double height)
        {
            this.Width = width;
            this.Height = height;
            ink.Width = width;
            ink.Height = height;
            img.Width = width;
            img.Height = height;
        }
    }
}
