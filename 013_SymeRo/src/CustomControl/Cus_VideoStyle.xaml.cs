/*
 * Panel whose replace button reports a ReplaceImage action with no argument through the
 * VideoStyleAction delegate assigned by its owner; mouse presses on its grid are marked handled.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_VideoStyle.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_VideoStyle : UserControl
    {
        public Action<CustomCommand.EnumMediaActionType, Object> VideoStyleAction;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_VideoStyle()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling further up to parent elements.
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnReplace_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Nothing is invoked if no owner has assigned VideoStyleAction, but the click is still
            // marked handled.
            VideoStyleAction?.Invoke(CustomCommand.EnumMediaActionType.ReplaceImage, null);
            e.Handled = true;
        }
    }
}
