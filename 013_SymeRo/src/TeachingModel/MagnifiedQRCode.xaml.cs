/*
 * Shows a magnified QR code window; clicking the image closes it and calls Show on
 * QuickVote.tmpQrCode, so the two windows swap places.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// MagnifiedQRCode.xaml 的交互逻辑
    /// </summary>
    public partial class MagnifiedQRCode : Window
    {
        public MagnifiedQRCode()
        {
            InitializeComponent();
        }

        private void imageMagnified_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            QuickVote.tmpQrCode.Show();
        }
    }
}
