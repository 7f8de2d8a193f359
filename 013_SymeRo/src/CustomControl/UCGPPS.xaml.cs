/*
 * Settings control that fills cbLanguages with the header of each language in the DrawView
 * configuration and selects the current one. Its open button first calls the optional shortcutWin
 * callback, then shows one ShortcutWin, or brings it forward if it is already open.
 */
using DrawView_CommonLib;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// UCGPPS.xaml 的交互逻辑
    /// </summary>
    public partial class UCGPPS : UserControl
    {
        ShortcutWin win;
        public Action shortcutWin;
        public ObservableCollection<string> Languages { get; set; }

        /// <summary>
        /// True while the window in win is open; the window's Closed handler sets it back to false.
        /// </summary>
        bool IsActivate;


        public UCGPPS()
        {
            InitializeComponent();
            LoadConfig();
        }

        void LoadConfig()
        {
            Languages = new ObservableCollection<string>();
            foreach (LanguageData item in DrawView.GetInstance().drawViewConfig.allLanguages)
            {
                Languages.Add(item.header);
            }
            cbLanguages.ItemsSource = Languages;
            // The selection works because ItemsSource holds the header strings themselves.
            cbLanguages.SelectedItem = DrawView.GetInstance().drawViewConfig.curLanguage.header;
        }
        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (shortcutWin != null)
            {
                shortcutWin();
            }
            if(IsActivate == false)
            {
                win = new ShortcutWin();
                // Registered before Show, so closing the window lets the next click create a new
                // one.
                win.Closed += (s, args) => IsActivate = false;
                IsActivate = true;
                win.Show();
            }
            else
            {
                win.Activate();
            }
        }
    }
}
