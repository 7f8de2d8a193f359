/*
 * A WPF user control with no behaviour beyond its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ViedoShow
{
    /// <summary>
    /// Erasers.xaml 的交互逻辑
    /// </summary>
    public partial class Erasers : UserControl
    {
        public Erasers()
        {
            // Loads the markup; fields for named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
