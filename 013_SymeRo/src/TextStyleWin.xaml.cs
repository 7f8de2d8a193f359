/*
 * This window's constructor only loads its XAML, and it adds no behavior of its own.
 */
using System.Windows;

namespace SymeRo
{
    /// <summary>
    /// TextStyleWin.xaml 的交互逻辑
    /// </summary>
    public partial class TextStyleWin : Window
    {
        public TextStyleWin()
        {
            InitializeComponent();
        }
    }
}
