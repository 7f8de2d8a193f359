/*
 * Video control bar that reports to its owner through two public delegates. Button clicks pass the
 * clicked button's Name as sender. Changes to the position slider pass the boxed change in value
 * as sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// Selrovo_Cus_VideoMenu.xaml 的交互逻辑
    /// </summary>
    public partial class Cus_VideoMenu : UserControl
    {
        public EventHandler ButtonEventHandle;
        public EventHandler ForwardEventHandle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cus_VideoMenu()
        {
            this.InitializeComponent();
            this.videoPlayPos.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ForwardValueChange);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForwardValueChange(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Raised for every value change, including ones set from code; a move from 40.0 to
            // 42.0 sends 2.0 as sender and null args.
            if (ForwardEventHandle != null)
                ForwardEventHandle(e.NewValue - e.OldValue, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the button whose routed Click reached this handler; its Name selects the
            // action in the subscriber.
            Button btn = e.Source as Button;
            if (ButtonEventHandle != null)
                ButtonEventHandle(btn.Name, e);
        }
    }
}
