/*
 * Code-behind for a whiteboard expand menu that marks touch presses and releases on its menu grid
 * as handled when the shared high-version flag is set.
 */
using DrawView_CommonLib;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// WhiteBoardExpand.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBoardExpand : UserControl
    {

        public WhiteBoardExpand()
        {
            InitializeComponent();
            gridWhiteBoardExpandMenu.TouchDown += GridWhiteBoardExpandMenu_TouchDown;
            gridWhiteBoardExpandMenu.TouchUp += GridWhiteBoardExpandMenu_TouchUp;
        }

        private void GridWhiteBoardExpandMenu_TouchUp(object sender, TouchEventArgs e)
        {
            // A handled event does not reach handlers further along the route unless they ask for
            // handled events.
            if (CommonVariable.s_IsHighVersion) e.Handled = true;
        }

        private void GridWhiteBoardExpandMenu_TouchDown(object sender, TouchEventArgs e)
        {
            if (CommonVariable.s_IsHighVersion) e.Handled = true;
        }
    }
}
