using DrawView_CommonLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Ancient-poetry tool of the subject toolbar: searches poems by keyword for the teacher's
    /// grade (DrawView.AncientGrade) and opens the chosen one in AncientDetails. The poetry
    /// service is named by the appSettings key "AncientPoetryUrl" ({0} keyword, {1} grade) and
    /// answers a JSON array of Content. On closing, the favourites (ListAncientCollect) are written
    /// to AncientCollect.txt, which DrawView reads back at the next start.
    /// </summary>
    public partial class AncientPoetryWin : Window
    {
        public AncientPoetryWin()
        {
            InitializeComponent();
            Closed += (s, e) => SaveCollect();
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            Search(TxtKeyword.Text.Trim());
        }

        private void TxtKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search(TxtKeyword.Text.Trim());
            }
        }

        private void Search(string keyword)
        {
            string template = ConfigurationManager.AppSettings["AncientPoetryUrl"]
                ?? CommonHttpWebRequest.m_serviceAddress + "poetry/search?keyword={0}&grade={1}";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    string json = client.DownloadString(string.Format(template, Uri.EscapeDataString(keyword), Uri.EscapeDataString(DrawView.GetInstance().AncientGrade ?? "")));
                    ListPoems.ItemsSource = JsonConvert.DeserializeObject<List<Content>>(json);
                }
            }
            catch (Exception)
            {
                ListPoems.ItemsSource = null;
                MessageBox.Show(Application.Current.TryFindResource("NetworkConnectionFailed")?.ToString() ?? "NetworkConnectionFailed");
            }
        }

        private void ListPoems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ListPoems.SelectedItem is Content content)
            {
                new AncientDetails(content).Show();
            }
        }

        private static void SaveCollect()
        {
            try
            {
                File.WriteAllLines(CommonVariable.s_TempFilePath + "AncientCollect.txt", DrawView.GetInstance().ListAncientCollect);
            }
            catch (Exception)
            {
            }
        }
    }
}
