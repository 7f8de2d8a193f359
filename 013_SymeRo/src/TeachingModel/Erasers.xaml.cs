/*
 * Code-behind for an eraser user control whose constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Erasers.xaml 的交互逻辑
    /// </summary>
    public partial class Erasers : UserControl
    {
        public Erasers()
        {
            InitializeComponent();
        }

    }
}
