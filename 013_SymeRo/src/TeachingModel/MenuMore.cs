/*
 * Menu user control that loads its markup and then hands its undo and redo buttons to the shared
 * history manager singleton.
 */
using SymeRo.RecoderAction;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
	public partial class MenuMore : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuMore()
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, because btnUndo and btnRedo are assigned there and
			// are null before it runs.
			HistoryActionManager.GetInstance().CanUndoFullExecute<ButtonBase>(this.btnUndo);
			HistoryActionManager.GetInstance().CanRedoFullExecute<ButtonBase>(this.btnRedo);
		}
	}
}
