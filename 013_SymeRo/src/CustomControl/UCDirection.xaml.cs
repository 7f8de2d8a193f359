/*
 * Defines three right-click menu controls that hand their work to shared singleton command
 * objects. UCDirection only loads its markup. MenuRight is the menu placed on the page's tool
 * canvas: each button's Click calls into ExcuteMenuCommand or ExcuteAttribuateCommand. A second
 * handler on the container then removes the menu once any button inside it is clicked.
 * PageThumbMenu does the same for page thumbnails, routing to PageManager and asking the main
 * window to close it.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using SymeRo.DrawViewPage;
using System.Windows.Ink;
using System.Xml.Linq;
using DrawView_CommonLib;
using System.Xml.Serialization;
using SymeRo.DrawViewPage;
using DrawView_UIResource;

namespace SymeRo.CustomControl
{
    public partial class UCDirection : UserControl
    {
		#region 初始化
        public UCDirection()
        {
            InitializeComponent();
            
        }

        #endregion
    }
    public partial class MenuRight : UserControl
    {
        #region 初始化
        public MenuRight()
        {
            InitializeComponent();

            // The per-button handlers are attached to the buttons themselves. Click bubbles
            // upward, so these commands run before the container's DeleteMenu handler removes the
            // menu.
            this.CopyOperation.Click += new RoutedEventHandler(CopyMenu_Click);
            this.PasteOperation.Click += new RoutedEventHandler(PasteMenu_Click);
            this.CutOperation.Click += new RoutedEventHandler(CutMenu_Click);
            this.DeleteOperation.Click += new RoutedEventHandler(Deletemenu_Click);
            this.putTop.Click += new RoutedEventHandler(PutTopMenu_Click);
            this.putBottom.Click += new RoutedEventHandler(PutBottomMenu_Click);
            // Catches the bubbled Click of every button inside rightmenu, so any choice closes the
            // menu.
            this.rightmenu.AddHandler(Button.ClickEvent, new RoutedEventHandler(DeleteMenu));

        }
        /// <summary>
        /// Variant that shows only Paste. The other entries are collapsed, so paste and close are
        /// the only behaviours wired.
        /// </summary>
        public MenuRight(string type)
        {
            InitializeComponent();

            CopyOperation.Visibility = Visibility.Collapsed;
            this.PasteOperation.Click += new RoutedEventHandler(PasteMenu_Click);
            CutOperation.Visibility = Visibility.Collapsed;
            DeleteOperation.Visibility = Visibility.Collapsed;
            this.putTop.Visibility = Visibility.Collapsed;
            this.putBottom.Visibility = Visibility.Collapsed;
            this.rightmenu.AddHandler(Button.ClickEvent, new RoutedEventHandler(DeleteMenu));

        }
        #endregion

        #region 操作响应
        private void CopyMenu_Click(object sender, RoutedEventArgs e)
        {
            // Empties the shared copy list, if one exists, so it holds no earlier entries when the
            // new copy is collected.
            if (CommonVariable.copyElements != null)
                CommonVariable.copyElements.Clear();
            ExcuteMenuCommand.GetInstance().CopyOperation();
        }

        private void PasteMenu_Click(object sender, RoutedEventArgs e)
        {
            // The paste target is the menu's own left and top on the canvas, so the pasted items
            // land where the menu was opened.
            ExcuteMenuCommand.GetInstance().PasteOperation(Canvas.GetLeft(this), Canvas.GetTop(this));
        }

        private void CutMenu_Click(object sender, RoutedEventArgs e)
        {
            ExcuteMenuCommand.GetInstance().CutOperayion();
        }

        private void Deletemenu_Click(object sender, RoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().DeleteElements(false);

        }
        private void PutTopMenu_Click(object sender, RoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_BringFront();

        }
        private void PutBottomMenu_Click(object sender, RoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().Hierarchy_AtBottom();
        }
        private void DeleteMenu(object sender, RoutedEventArgs e)
        {
            // Removes this menu from the current page's tool canvas, which only has effect when
            // the menu was added there.
            PageManager.GetInstance().curPageNode.toolCanvas.Children.Remove(this);
        }
        #endregion 
    }

    //Page RightMenu
    public partial class PageThumbMenu : UserControl
    {
        #region 初始化
        public PageThumbMenu()
        {
            InitializeComponent();
            this.CopyOperation.Click += new RoutedEventHandler(Copy_PageThumb);
            this.PasteOperation.Click += new RoutedEventHandler(Paste_PageThumb);
            this.CutOperation.Click += new RoutedEventHandler(Cut_PageThumb);
            this.DeleteOperation.Click += new RoutedEventHandler(Delete_PageThumb);
            // Registered on the control itself, so a click on any of its buttons reaches
            // Delete_Menu after that button's own handler has run.
            this.AddHandler(Button.ClickEvent, new RoutedEventHandler(Delete_Menu));
        }
        #endregion

        #region 操作响应
        private void Copy_PageThumb(object sender, RoutedEventArgs e)
        {
            PageManager.GetInstance().RightButtonCopy();
        }

        private void Paste_PageThumb(object sender, RoutedEventArgs e)
        {
            PageManager.GetInstance().RightButtonPaste();
        }

        private void Cut_PageThumb(object sender, RoutedEventArgs e)
        {
            // Cut is built as a copy followed by a delete of the selected elements. The copy must
            // come first, or nothing would be left to copy.
            PageManager.GetInstance().RightButtonCopy();
            ExcuteAttribuateCommand.GetInstance().DeleteElements(false);
        }

        private void Delete_PageThumb(object sender, RoutedEventArgs e)
        {
            ExcuteAttribuateCommand.GetInstance().DeleteElements(false);
        }

        private void Delete_Menu(object sender, RoutedEventArgs e)
        {
            // The closing is left to the main window, which receives this control's sender and
            // event args.
            ExcutePageManageCommand.GetInstance().mainWindow.RemoveRightMenu(sender, e);
        }
        #endregion

    }
}
