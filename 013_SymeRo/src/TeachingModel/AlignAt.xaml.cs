/*
 * Maps clicks on the control's image radio buttons to layer-order commands on
 * ExcuteAttribuateCommand: Top, Bottom, Prev and Next call bring-front, at-bottom, move-up and
 * move-down. One routed handler serves every button, and each button's name selects its action.
 */
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.TeachingModel
{
	public partial class AlignAt : UserControl
    {
        public AlignAt()
        {
            this.InitializeComponent();
            // Handling ButtonBase.ClickEvent here catches clicks that bubble up from any child
            // button, so the buttons need no handlers of their own.
            base.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.Button_Click));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ImageRadioButton)
            {
                // Any open popup is closed before the layer command runs.
                ExcuteCommonCommand.GetInstance(null).CloseOpenedPopup();
                ImageRadioButton btn = e.OriginalSource as ImageRadioButton;
                // The "btnAlignAt" prefix is stripped and the rest is parsed as an AlignAtObject,
                // so "btnAlignAtPrev" becomes Prev. A name with no matching member makes
                // Enum.Parse throw.
                switch ((AlignAtObject)Enum.Parse(typeof(AlignAtObject), btn.Name.Replace("btnAlignAt", "")))
                {
                    case AlignAtObject.Top:
                        ExcuteAttribuateCommand.GetInstance(null).Hierarchy_BringFront();
                        break;
                    case AlignAtObject.Bottom:
                        ExcuteAttribuateCommand.GetInstance(null).Hierarchy_AtBottom();
                        break;
                    case AlignAtObject.Prev:
                        ExcuteAttribuateCommand.GetInstance(null).Hierarchy_MoveUp();
                        break;
                    case AlignAtObject.Next:
                        ExcuteAttribuateCommand.GetInstance(null).Hierarchy_MoveDown();
                        break;
                }
            }
            // Every click is marked handled, including those from other button types, so none of
            // them bubble past this control.
            e.Handled = true;
        }
    }
}
