/*
 * Hosts the course background markup; the constructor only loads its XAML-defined content through
 * InitializeComponent, with no further logic.
 */
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Interaction logic for Cus_CourseBackground.xaml
    /// </summary>
    public partial class Cus_CourseBackground : UserControl
    {
        public Cus_CourseBackground()
        {
            InitializeComponent();
        }
    }
}
