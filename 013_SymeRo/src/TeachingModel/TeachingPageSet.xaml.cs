/*
 * Builds the page-settings panel by adding three SlideFillSet controls, each with its own argument
 * pair, to the colorFill, imageFill and subjectBg containers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// TeachingPageSet.xaml 的交互逻辑
    /// </summary>
    public partial class TeachingPageSet : UserControl
    {

        public TeachingPageSet()
        {
            InitializeComponent();
            // These containers come from the XAML, so they can be filled only after
            // InitializeComponent.
            colorFill.Children.Add(new SlideFillSet(1, 1));
            imageFill.Children.Add(new SlideFillSet(2, 2));
            subjectBg.Children.Add(new SlideFillSet(3, 2));
        }
    }
}
