/*
 * Code-behind for a user control that only loads its XAML layout in the constructor and adds no
 * behaviour.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// CollectResouces.xaml 的交互逻辑
    /// </summary>
    public partial class CollectResouces : UserControl
    {
        public CollectResouces()
        {
            InitializeComponent();
        }


    }
}
