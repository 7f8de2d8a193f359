/*
 * Code-behind for a pen picker that copies the selected pen's icons, name and label into bindable
 * properties and passes the chosen pen to a host callback. Clicks from PenRadioButton children
 * bubble to ButtonClick. When the pressure pen is clicked and the shared activation flag is false,
 * the handler checks the current drawing pen's button again and shows a message. Otherwise it
 * copies that button's images and text into this control and into shared CommonVariable fields.
 * PenButtonClick lets other code choose a pen by raising the same click event on a button.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DrawView_CommonLib;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Pens.xaml 的交互逻辑
    /// </summary>
    public partial class Pens : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by each public setter below with the property's name, even when the new value
        /// equals the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Optional host callback; it is called only after the pen properties have been updated.
        /// </summary>
        public Action<FrameworkElement> PenAction;
        public ImageSource _normalSource { get; set; }
        public ImageSource normalSource
        {
            get { return _normalSource; }
            set { _normalSource = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("normalSource")); }
        }
        public ImageSource _pressedSource { get; set; }
        public ImageSource pressedSource
        {
            get { return _pressedSource; }
            set { _pressedSource = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("pressedSource")); }
        }
        public ImageSource _clickSource { get; set; }
        public ImageSource clickSource
        {
            get { return _clickSource; }
            set { _clickSource = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("clickSource")); }
        }
        public string _penName { get; set; }
        public string penName
        {
            get { return _penName; }
            set { _penName = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("penName")); }
        }
        private string _penContent;
        public string penContent
        {
            get { return _penContent; }
            set { _penContent = value; if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("penContent")); }
        }

        /// <summary>
        /// Starts in the pencil state, so bindings have values before any pen is clicked.
        /// </summary>
        public Pens()
        {
            InitializeComponent();
            // One handler on grid catches the bubbling Click of every PenRadioButton inside it, so
            // individual buttons need no handlers of their own.
            grid.AddHandler(PenRadioButton.ClickEvent, new RoutedEventHandler(ButtonClick));
            normalSource = (ImageSource)grid.FindResource("CommonTool_PenNormal");
            pressedSource = (ImageSource)grid.FindResource("CommonTool_PenPressed");
            // clickSource starts with the same pressed image as pressedSource.
            clickSource = (ImageSource)grid.FindResource("CommonTool_PenPressed");
            penName = "PencilPen";
            penContent = grid.FindResource("Tp_penName_pencil").ToString();
        }

        /// <summary>
        /// 触发Click事件
        /// </summary>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            PenRadioButton prbtn = e.OriginalSource as PenRadioButton;

            // The pressure pen is refused while the activation flag is false; every other button,
            // or the pressure pen once activated, goes to the else branch.
            if (prbtn.Name == "PressurePen" && CommonVariable.s_IsActivate == false)
            {
                // Checks again the radio button of the pen the drawing page is already using,
                // undoing the click's selection; for example, if penType is MarkerPen, MarkerPen
                // ends up checked and PressurePen does not.
                switch (FullScreenManager.GetInstance().pageDrawing.penType)
                {
                    case EnumTeachingType.PencilPen:
                        PencilPen.IsChecked = true;
                        break;
                    case EnumTeachingType.FountainPen:
                        FountainPen.IsChecked = true;
                        break;
                    case EnumTeachingType.BrushPen:
                        BrushPen.IsChecked = true;
                        break;
                    case EnumTeachingType.WatercolorPen:
                        WatercolorPen.IsChecked = true;
                        break;
                    case EnumTeachingType.MarkerPen:
                        MarkerPen.IsChecked = true;
                        break;
                    case EnumTeachingType.FluorPen:
                        FluorPen.IsChecked = true;
                        break;
                    case EnumTeachingType.SmartPen:
                        SmartPen.IsChecked = true;
                        break;
                    case EnumTeachingType.ObjectPen:
                        ObjectPen.IsChecked = true;
                        break;
                    case EnumTeachingType.TexturedPen:
                        TexturedPen.IsChecked = true;
                        break;
                    case EnumTeachingType.PressurePen:
                        PressurePen.IsChecked = true;
                        break;
                    case EnumTeachingType.multiPointPencilPen:
                        multiPointPencilPen.IsChecked = true;
                        break;
                }
                // The message text is looked up in application resources, and the call runs
                // through the application dispatcher.
                string Tp_RegistrationCode_FountainPen = Application.Current.FindResource("Tp_RegistrationCode_FountainPen").ToString();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(Tp_RegistrationCode_FountainPen);
                });
                // Marking the event handled stops it from bubbling further, so no other handler
                // acts on the refused selection.
                e.Handled = true;
            }
            else
            {
                // Copying these values raises PropertyChanged for each one, so anything bound to
                // this control shows the selected pen.
                this.normalSource = prbtn.normalSource;
                this.pressedSource = prbtn.pressedSource;
                this.clickSource = prbtn.clickSource;
                this.penName = prbtn.Name;
                this.penContent = prbtn.Content.ToString();
                PenAction?.Invoke(e.Source as FrameworkElement);
                // Shared static fields let other parts of the program show the current pen's label
                // and icon.
                CommonVariable.lbltext = prbtn.Content.ToString();
                CommonVariable.iconsource = prbtn.normalSource;
                e.Handled = true;
            }

        }

        /// <summary>
        /// Sets the teaching toolbar's pen button and selection flag first, then selects the pen
        /// matching penType.
        /// </summary>
        public void PenButtonClick(EnumTeachingType penType)
        {
            TeachingToolCommand.GetInstance().m_teachingTool.btnPen.IsChecked = true;
            TeachingToolCommand.GetInstance().m_teachingTool.m_penSelected = true;
            // Retagging mouse event args as ClickEvent makes RaiseEvent run the same ButtonClick
            // path as a real click.
            MouseButtonEventArgs MBEA = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
            MBEA.RoutedEvent = PenRadioButton.ClickEvent;
            // Only six types raise a click; FountainPen and WatercolorPen, like any unlisted
            // value, leave only the toolbar flags changed.
            switch (penType)
            {
                case EnumTeachingType.PencilPen://铅笔
                    // The event is raised before IsChecked is set, so ButtonClick runs while the
                    // button may still be unchecked.
                    PencilPen.RaiseEvent(MBEA);
                    PencilPen.IsChecked = true;
                    break;
                case EnumTeachingType.BrushPen://毛笔
                    BrushPen.RaiseEvent(MBEA);
                    BrushPen.IsChecked = true;
                    break;
                case EnumTeachingType.FluorPen:
                    FluorPen.RaiseEvent(MBEA);
                    FluorPen.IsChecked = true;
                    break;
                case EnumTeachingType.MarkerPen://记号笔
                    MarkerPen.RaiseEvent(MBEA);
                    MarkerPen.IsChecked = true;
                    break;
                case EnumTeachingType.SmartPen://智能笔
                    SmartPen.RaiseEvent(MBEA);
                    SmartPen.IsChecked = true;
                    break;
                case EnumTeachingType.PressurePen://压感笔
                    PressurePen.RaiseEvent(MBEA);
                    PressurePen.IsChecked = true;
                    break;
                case EnumTeachingType.FountainPen:
                    break;
                case EnumTeachingType.WatercolorPen:
                    break;
            }
        }

    }
}
