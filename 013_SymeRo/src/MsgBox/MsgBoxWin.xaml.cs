/*
 * Builds one borderless message window whose layout depends on which constructor is called. Each
 * constructor sets the size, fills one text block and toggles the Visibility of named panels so
 * that only the matching layout shows. The button handlers then store a MsgBoxDialogResult in
 * Result and close the window. Result is the only value handed back, so it is read once the window
 * has closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.CompilerServices;

namespace SymeRo.MsgBox
{
    /// <summary>
    /// MsgBoxWin.xaml 的交互逻辑
    /// </summary>
    public partial class MsgBoxWin : Window
    {
        /// <summary>
        /// Two-string layout at 208 by 288. The MsgType shows one of five button groups and
        /// collapses the other four. A MsgType value not named in the switch leaves every group as
        /// the XAML declares it. The message goes to ImportMessage and Hint goes to HintTxt.
        /// </summary>
        public MsgBoxWin(string message, string Hint, MsgType type = MsgType.warn)
        {
            InitializeComponent();
            this.Height = 208;
            this.Width = 288;
            switch (type)
            {
                case MsgType.warn:
                    ConfimBtnReturn.Visibility = Visibility.Collapsed;
                    stackpanle.Visibility = Visibility.Visible;
                    BtnAagin.Visibility = Visibility.Collapsed;
                    ThreeType.Visibility = Visibility.Collapsed;
                    FourType.Visibility = Visibility.Collapsed;
                    break;
                case MsgType.error:
                    ConfimBtnReturn.Visibility = Visibility.Visible;
                    stackpanle.Visibility = Visibility.Collapsed;
                    BtnAagin.Visibility = Visibility.Collapsed;
                    ThreeType.Visibility = Visibility.Collapsed;
                    FourType.Visibility = Visibility.Collapsed;
                    break;
                case MsgType.defeated:
                    ConfimBtnReturn.Visibility = Visibility.Collapsed;
                    stackpanle.Visibility = Visibility.Collapsed;
                    BtnAagin.Visibility = Visibility.Visible;
                    ThreeType.Visibility = Visibility.Collapsed;
                    FourType.Visibility = Visibility.Collapsed;
                    break;
                case MsgType.three:
                    ConfimBtnReturn.Visibility = Visibility.Collapsed;
                    stackpanle.Visibility = Visibility.Collapsed;
                    BtnAagin.Visibility = Visibility.Collapsed;
                    ThreeType.Visibility = Visibility.Visible;
                    FourType.Visibility = Visibility.Collapsed;
                    break;
                case MsgType.four:
                    ConfimBtnReturn.Visibility = Visibility.Collapsed;
                    stackpanle.Visibility = Visibility.Collapsed;
                    BtnAagin.Visibility = Visibility.Collapsed;
                    ThreeType.Visibility = Visibility.Collapsed;
                    FourType.Visibility = Visibility.Visible;
                    break;
            }
            HintTxt.Text = Hint;
            ImportMessage.Text = message;

        }
        /// <summary>
        /// A call with a single string resolves to the one-string constructor below, because C#
        /// prefers the candidate that omits no optional argument. This overload therefore runs only
        /// when IsBtn is passed explicitly: true shows stackpanel and false collapses it.
        /// </summary>
        public MsgBoxWin(string import, bool IsBtn = false)
        {
            InitializeComponent();
            this.Height = 144;
            this.Width = 300;
            TextShow.Text = import;
            if (IsBtn) stackpanel.Visibility = Visibility.Visible; else stackpanel.Visibility = Visibility.Collapsed;
            GridCozy.Visibility = System.Windows.Visibility.Collapsed;
            TwoType.Visibility = System.Windows.Visibility.Visible;
            GridName.Visibility = System.Windows.Visibility.Collapsed;
            MoveTip.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Same 144 by 300 frame as above, but the text goes to TextCozy, both Cozy and TwoType are
        /// shown, and stackpanel is always collapsed.
        /// </summary>
        public MsgBoxWin(string import)
        {
            InitializeComponent();
            this.Height = 144;
            this.Width = 300;
            TextCozy.Text = import;
            stackpanel.Visibility = Visibility.Collapsed;
            GridCozy.Visibility = System.Windows.Visibility.Collapsed;
            Cozy.Visibility = System.Windows.Visibility.Visible;
            TwoType.Visibility = System.Windows.Visibility.Visible;
            GridName.Visibility = System.Windows.Visibility.Collapsed;
            MoveTip.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Any argument that is not a string lands here. Its ToString() text fills ImportText, and
        /// of the toggled panels only GridName stays visible. A null argument throws when
        /// ToString() is called.
        /// </summary>
        public MsgBoxWin(object import)
        {
            InitializeComponent();
            this.Height = 144;
            this.Width = 300;
            ImportText.Text = import.ToString();
            stackpanel.Visibility = Visibility.Collapsed;
            GridCozy.Visibility = System.Windows.Visibility.Collapsed;
            Cozy.Visibility = System.Windows.Visibility.Collapsed;
            TwoType.Visibility = System.Windows.Visibility.Collapsed;
            GridName.Visibility = System.Windows.Visibility.Visible;
            MoveTip.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Shows only MoveTip and shrinks the height to 32; the width is not set here.
        /// </summary>
        public MsgBoxWin(CoursewareType type)
        {
            InitializeComponent();
            stackpanel.Visibility = Visibility.Collapsed;
            GridCozy.Visibility = Visibility.Collapsed;
            Cozy.Visibility = Visibility.Collapsed;
            TwoType.Visibility = Visibility.Collapsed;
            GridName.Visibility = Visibility.Collapsed;
            MoveTip.Visibility = Visibility.Visible;
            this.Height = 32;
        }

        /// <summary>
        /// A click handler sets this right before Close(). If the window is closed any other way,
        /// it keeps default(MsgBoxDialogResult).
        /// </summary>
        public MsgBoxDialogResult Result
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Result = MsgBoxDialogResult.Cancel;
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfimBtn_Click(object sender, RoutedEventArgs e)
        {
            Result = MsgBoxDialogResult.OK;
            Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfimBtnReturn_Click(object sender, RoutedEventArgs e)
        {
            Result = MsgBoxDialogResult.Return;
            Close();
        }
        /// <summary>
        /// Returns the same MsgBoxDialogResult.Return as ConfimBtnReturn_Click, so a caller cannot
        /// tell which of the two buttons was pressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnAagin_Click(object sender, RoutedEventArgs e)
        {
            Result = MsgBoxDialogResult.Return;
            Close();
        }
        /// <summary>
        /// The only handler here that yields MsgBoxDialogResult.No, which is kept distinct from
        /// Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThreeCancelTwoType_Click(object sender, RoutedEventArgs e)
        {
            Result = MsgBoxDialogResult.No;
            this.Close();
        }

        /// <summary>
        /// The window has no title bar (WindowStyle None), so pressing the left button anywhere on
        /// it starts a drag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove(); // 窗体拖权移动 
        }
    }
}
