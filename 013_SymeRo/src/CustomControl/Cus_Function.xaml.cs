/*
 * A menu-bar control. A left mouse press anywhere on it drags the main window unless
 * ExcuteMenuCommand's max flag is set. btnUploading_IsEnabledChanged animates the upload button's
 * images, choosing one of two storyboards by IsStory.
 */
using SymeRo.LoginWin;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Cus_Function.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_Function : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// IsStory selects ImageUploading1 when true and ImageUploading2 when false, so set it
        /// before calling btnUploading_IsEnabledChanged.
        /// </summary>
        public bool IsStory = false;
        public Cus_Function()
        {
            InitializeComponent();
            // The upload button starts disabled.
            btnUploading.IsEnabled = false;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(GridMenu_MouseLeftButtonDown);
        }
        private void GridMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When max is true no drag happens.
            if (!ExcuteMenuCommand.GetInstance(null).max)
                DrawView.GetInstance().curMainWindow.DragMove();
        }


        #region btnUploading 闪动
        public void btnUploading_IsEnabledChanged()
        {
            // The images are found inside a Grid named "imageupload" under the upload button. If
            // no Grid comes back, nothing is animated.
            Grid grid = ChildObject.GetChildObject<Grid>(this.btnUploading, "imageupload");
            if (grid == null) return;
            if (IsStory)
            {
                foreach (object child in grid.Children)
                {
                    if (child is Image)
                    {
                        Image image = child as Image;
                        // Every Image child gets the same storyboard from this control's
                        // resources, and other kinds of child are skipped.
                        image.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["ImageUploading1"]);
                    }
                }
            }
            else
            {
                foreach (object child in grid.Children)
                {
                    if (child is Image)
                    {
                        Image image = child as Image;
                        image.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["ImageUploading2"]);
                    }
                }
            }

        }
        #endregion

    }


}
