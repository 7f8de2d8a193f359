/*
 * Code-behind for a user control whose chuangecolor method sets IsChecked on one of four named
 * controls, chosen by a color string.
 */
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// HoverColor.xaml 的交互逻辑
    /// </summary>
    public partial class HoverColor : UserControl
    {
        public HoverColor()
        {
            InitializeComponent();
        }

        public void chuangecolor(string color)
        {
            // Matching is exact and case-sensitive against the literals as written; any other
            // string, null included, leaves every control unchanged.
            switch (color)
            {
                case "#FFFF0F0F":
                    Red.IsChecked = true;
                    break;
                case "#FF2317FF":
                    Blue.IsChecked = true;
                    break;
                case "#FFFFf600":
                    Yellow.IsChecked = true;
                    break;
                case "#FF020308":
                    Black.IsChecked = true;
                    break;
            }
        }
    }
}
