using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DrawView_UIResource
{
    /// <summary>Text button of the dialogs (OK, Cancel): rounded, blue, lighter on hover.</summary>
    public class CommonButton : Button
    {
        static CommonButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CommonButton), new FrameworkPropertyMetadata(typeof(CommonButton)));
        }
    }

    /// <summary>Radio button drawn as a text button (confirm/cancel pairs).</summary>
    public class CustomRadioButton : RadioButton
    {
        static CustomRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomRadioButton), new FrameworkPropertyMetadata(typeof(CustomRadioButton)));
        }
    }

    /// <summary>Tab of the courseware and resource browsers; screens give it their own template.</summary>
    public class TabItemStyle : TabItem
    {
        // TabItem raises Selector.Selected when it becomes the selected tab but, unlike ListBoxItem,
        // offers no Selected event of its own; the screens handle it as Selected="...".
        public static readonly RoutedEvent SelectedEvent = Selector.SelectedEvent.AddOwner(typeof(TabItemStyle));

        public event RoutedEventHandler Selected
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }
    }

    /// <summary>Text box of the login and search screens; screens give it their own template.</summary>
    public class TextboxStyle : TextBox
    {
    }
}
