/*
 * User control whose constructor only loads its markup-defined content; the shown code adds no
 * state or behavior of its own.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
	public partial class QRCodeUserControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public QRCodeUserControl()
		{
			this.InitializeComponent();
		}
	}
}
