/*
 * Opens and closes three collapsible animation-style panels (appear, emphasis, exit), one per
 * button. Each handler keeps its state only in its panel's Visibility and flips it between
 * Collapsed and Visible; the first two also swap a pair of indicator images so that just one of
 * them shows. The handlers share no fields and need no call order.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// 元素动画窗口
    /// </summary>
    public partial class Cus_ElementAnimation : UserControl
    {
     
        public Cus_ElementAnimation()
        {
            InitializeComponent();
        }
        //出现的样式
        private void btnShowMore_Click(object sender, RoutedEventArgs e)
        {
            // A panel counts as closed only when it is Collapsed; one that is Visible or Hidden
            // falls to the else branch and gets collapsed.
            if (borderAppearStyle.Visibility==Visibility.Collapsed)//打开
            {
                borderAppearStyle.Visibility = Visibility.Visible;
                // Hidden rather than Collapsed keeps the image's layout space, so the header does
                // not shift while the two images trade places.
                borderAppearImage1.Visibility = Visibility.Hidden;
                borderAppearImage2.Visibility = Visibility.Visible;
              
            }
            else
            {
                borderAppearStyle.Visibility = Visibility.Collapsed;
                borderAppearImage1.Visibility = Visibility.Visible;
                borderAppearImage2.Visibility = Visibility.Hidden;
            }
        }

        //强调的样式
        private void btnActionMore_Click(object sender, RoutedEventArgs e)
        {
            if (borderActionStyle.Visibility == Visibility.Collapsed)//打开
            {
                borderActionStyle.Visibility = Visibility.Visible;
                borderActionImage1.Visibility = Visibility.Hidden;
                borderActionImage2.Visibility = Visibility.Visible;

            }
            else
            {
                borderActionStyle.Visibility = Visibility.Collapsed;
                borderActionImage1.Visibility = Visibility.Visible;
                borderActionImage2.Visibility = Visibility.Hidden;
            }
        }

        //消失的样式
        private void btnExitMore_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other two toggles, only the panel itself changes here and no indicator
            // images are swapped.
            if (borderExitStyle.Visibility == Visibility.Collapsed)//打开
            {
                borderExitStyle.Visibility = Visibility.Visible;
        
            }
            else
            {
                borderExitStyle.Visibility = Visibility.Collapsed;
            }
        }

    }
}
