/*
 * Builds a borderless list view tile for a single file-system entry, with directories and files
 * given different sizes, templates, content sources and display names. The constructor does all
 * the setup. The display name ends up in Tag and in a large red tooltip. The entry itself stays
 * available through fileinfo.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;

namespace SymeRo.DrawViewMedia
{
	public class FileListView : ListView
	{
		/// <summary>
		/// For a directory this is a fixed string fetched by number; for a file it is the full
		/// path; for any other entry it stays empty.
		/// </summary>
		private string _contentSource;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FileSystemInfo _fileinfo;

		private BitmapImage bimgFile;

		private BitmapImage bimgOther;

		private BitmapImage bimgRmvb;

		private BitmapImage bimgMp3;

		public string contentSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._contentSource;
            }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._contentSource = value;
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileListView(FileSystemInfo info)
		{
			this.bimgOther = this.bimgFile;
			base.BorderThickness = new Thickness(0.0);
			// If info is neither a DirectoryInfo nor a FileInfo (null included), both branches are
			// skipped, so the source, display name and Tag stay empty.
			string source = "";
			string displayName = string.Empty;
			if (info is DirectoryInfo)
			{
				source = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(92662);
				this.Width = 84.0;
				this.MinHeight = 105.0;
				this.Margin = new Thickness(5.0, 5.0, 2.0, 5.0);
				this.Template = (ControlTemplate)this.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(107086));
				// FindResource throws when no resource matches the key built from the fetched
				// prefix and the folder name, so the catch falls back to the plain folder name.
				try
				{
					displayName = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(43812) + info.Name).ToString();
				}
				catch
				{
					displayName = info.Name;
				}
			}
			if (info is FileInfo)
			{
				source = info.FullName;
				this.Width = 184.0;
				this.MinHeight = 120.0;
				this.Template = (ControlTemplate)this.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(107130));
				displayName = info.Name;
			}
			this.fileinfo = info;
			this.Background = Brushes.White;
			this.contentSource = source;
			this.Tag = displayName;
			this.FontWeight = FontWeights.Normal;
			// The font size resource must convert to a string that double.Parse accepts; otherwise
			// the constructor throws.
			this.FontSize = double.Parse(Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39802)).ToString());
			base.BorderThickness = new Thickness(0.0);
			ToolTip toolTip = new ToolTip();
			toolTip.FontSize = 32.0;
			toolTip.Foreground = Brushes.Red;
			toolTip.Content = displayName;
			this.ToolTip = toolTip;
			// Directories are made bold here because FontWeight was reset to Normal a few lines
			// above.
			if (info is DirectoryInfo)
			{
				this.FontWeight = FontWeights.Bold;
			}
			this.bimgOther = null;
		}

		public FileSystemInfo fileinfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._fileinfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._fileinfo = value;
			}
		}
	}
}
