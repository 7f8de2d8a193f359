/*
 * Builds a list box whose look comes from an image given as raw bytes: the bytes become a bitmap
 * kept in an ImageBrush and exposed as contentSource. The constructor fixes a white background, no
 * border, a width of 110 and a minimum height of 120, then applies the FileListBoxControlTemplate
 * resource as its template.
 */
#region using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawView_CommonLib;
#endregion



namespace SymeRo.DrawViewMedia
{
	public class FileListBox : ListBox
	{
		private ImageBrush m_imageBrush;

		#region Properties

		#region Property contentSource

		private ImageSource _contentSource;

		public ImageSource contentSource
		{
			get
			{
				return this._contentSource;
			}
			set
			{
				this._contentSource = value;
			}
		}

		#endregion

		#endregion

		#region Constructors

		public FileListBox(byte[] data)
		{
            m_imageBrush = new ImageBrush();
            m_imageBrush.ImageSource = BitmapHelp.BytesToBitmapImage(data) as ImageSource;
			this.Background = Brushes.White;
			this.contentSource = m_imageBrush.ImageSource;
			this.FontWeight = FontWeights.Normal;
			this.BorderThickness = new Thickness(0);
			this.Width = 110;
			this.MinHeight = 120;
			this.Template = this.FindResource("FileListBoxControlTemplate") as ControlTemplate;
		}

		#endregion
	}
}
