using System.Windows;

namespace ViedoShow
{
    /// <summary>
    /// The presenter's window: the pages in gridContent, the teaching toolbar, the sidebar with the
    /// page thumbnails, and the seals.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The toolbar and sidebar clicks are routed from here on; the pages added next reach this
            // window through ExcuteMenuCommand.GetInstance().mainWindow.
            ExcuteMenuCommand.GetInstance(this);
        }
    }
}
