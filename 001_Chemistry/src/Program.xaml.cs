/*
 * Entry point. It reads an optional integer language index from the first argument, or 0 when
 * there is none, and keeps it in a static field that other windows read. It then starts the app
 * with MainWindow.
 */
using Chemistry.Class;
using System;
using System.Windows;

namespace Chemistry
{
    public static class Program
    {
        public static int index;
        [STAThread]
        private static void Main(string[] args)
        {
            // int.Parse throws on a non-numeric first argument, so startup fails before any window
            // appears.
            if (args.Length == 0)
            {
                index = 0;
            }
            else
                index = int.Parse(args[0].ToString());
            App application = new App();
            // Loads the App.xaml resources first, because MainWindow's constructor searches the
            // merged dictionaries.
            application.InitializeComponent();
            MainWindow mw = new MainWindow(index);
            application.MainWindow = mw;
            mw.Show();
            application.Run();
        }
    }
}
