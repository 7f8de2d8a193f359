/*
 * Forwards mouse presses on the page thumbnail panel to the main window reached through the
 * page-manage command singleton: a right press asks it to add its right-click menu and a left
 * press asks it to remove it. A mouse down on the scroller instead calls Custom on the main menu
 * from the menu command singleton.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace SymeRo.CustomControl
{
    public partial class Cus_PageManament : UserControl
    {
        public Cus_PageManament()
        {
            this.InitializeComponent();
            // Both handlers are added without the handledEventsToo flag, so they only run for
            // presses that no thumbnail inside the panel has already marked handled.
            this.wrpnlpageThumb.AddHandler(UIElement.MouseRightButtonDownEvent, new RoutedEventHandler(Add_RightMenu));
            this.wrpnlpageThumb.AddHandler(UIElement.MouseLeftButtonDownEvent, new RoutedEventHandler(Remove_RightMenu));
        }

        /// <summary>
        /// UIElement的MouseRightButtonDown事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_RightMenu(object sender, RoutedEventArgs e)
        {
            
            ExcutePageManageCommand.GetInstance(null).mainWindow.AddRightMenu();
        }

        /// <summary>
        /// UIElement的MouseLeftButtonDown事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_RightMenu(object sender, RoutedEventArgs e)
        {
            ExcutePageManageCommand.GetInstance(null).mainWindow.RemoveRightMenu(sender, e);
        }

        private void scroller_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ExcuteMenuCommand.GetInstance(null).mainMenu.Custom();
        }
    }


}
