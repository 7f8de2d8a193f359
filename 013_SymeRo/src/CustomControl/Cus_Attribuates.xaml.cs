/*
 * Code-behind for a XAML user control: the constructor only runs InitializeComponent to build the
 * markup-defined content, and no other logic or state is declared.
 */
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using DrawView_UIResource;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using DrawView_CommonLib;
using NPOI.SS.UserModel;
using System.Windows.Media.Animation;

namespace SymeRo.CustomControl
{
    public partial class Cus_Attribuates : System.Windows.Controls.UserControl
    {
        public Cus_Attribuates()
        {
            InitializeComponent();
        }
    }
}
