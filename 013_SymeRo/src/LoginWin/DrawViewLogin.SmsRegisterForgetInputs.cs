/*
 * Shows the "btn" button only inside the input field being pressed on the login, registration and
 * password-reset panels. Each handler fetches the Grid that ChildObject.GetChildObject returns for
 * the name "grid" in every field of one group. It makes the pressed field's "btn" visible and
 * wires its Click to Btn_Click, hides "btn" in the group's other fields, then gives keyboard focus
 * to the sender. The groups are Text with importphone and importVerification, Registerphone with
 * RegisterVerification and TextRegister, and Forgetphone with ForgetVerification and TextForget. A
 * field's mouse and touch handlers do the same visibility work, so a change to one must be copied
 * to its twin.
 */
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.LoginWin
{
    public partial class DrawViewLogin : Window
    {       
        /// <summary>
        /// Handles a mouse press on the login Text field. As a Preview (tunnelling) event it runs
        /// before the inner element handles the press, so the buttons are switched by the time
        /// focus moves. Text's button is shown and the buttons of importphone and
        /// importVerification are hidden.
        /// </summary>
        private void Text_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the direct children of this grid are scanned, so a Button nested inside another
            // panel in the grid is not reached by the loop below.
            Grid grid = ChildObject.GetChildObject<Grid>(Text, "grid");

            // Visiting every child instead of stopping at the first match means several
            // direct-child buttons named "btn" would all be switched together.
            foreach (var item in grid.Children)
            {
                // The type test accepts any Button, subclasses included; other children, such as
                // the input element itself, are skipped.
                if (item is Button)
                {
                    Button button = item as Button;
                    // Name matching is exact and case-sensitive, so only the button called "btn"
                    // changes and any other button in the grid keeps its state.
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        // Clicking this button is routed to Btn_Click, a member of this partial
                        // class declared in another part of it.
                        button.Click += Btn_Click;
                    }
                }
            }

            // Visibility.Hidden keeps the button's layout space, unlike Collapsed, so the sibling
            // fields keep their size and content does not shift when their buttons disappear.
            Grid importphone_grid = ChildObject.GetChildObject<Grid>(this.importphone, "grid");
            foreach (var item in importphone_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            // After this second hide step, the pressed field is the only one of the three login
            // fields whose "btn" this handler leaves visible.
            Grid importVerification_grid = ChildObject.GetChildObject<Grid>(this.importVerification, "grid");
            foreach (var item in importVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            // The as-cast gives null when the sender is not a TextboxStyle, and Focus would then
            // throw NullReferenceException, so this handler may only be attached to TextboxStyle
            // controls.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch counterpart of Text_PreviewMouseDown with the same steps, so tapping the field
        /// gives the same button state and focus as clicking it.
        /// </summary>
        private void Text_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            // The grid is looked up again on every press and not cached, so the handler always
            // acts on the field's current visual tree.
            Grid grid = ChildObject.GetChildObject<Grid>(Text, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }

            Grid importphone_grid = ChildObject.GetChildObject<Grid>(this.importphone, "grid");
            foreach (var item in importphone_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid importVerification_grid = ChildObject.GetChildObject<Grid>(this.importVerification, "grid");
            foreach (var item in importVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        //注册手机号框、验证码框、文本框
        private void Registerphone_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Registration phone field: its button is shown, and the buttons of
            // RegisterVerification and TextRegister are hidden, in that order.
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        // The phone field's button, like the others in this group, shares the one
                        // Btn_Click handler, so that handler cannot tell from the subscription
                        // alone which field it came from.
                        button.Click += Btn_Click;
                    }
                }
            }

            // Hiding the sibling buttons on every press clears whatever button the previously
            // pressed registration field showed.
            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            // Third field of the registration group; the same hide loop is needed so that only one
            // registration button stays visible.
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            // Focus is set last, after the button visibility work, so it moves only once the
            // pressed field's button is already shown.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch twin of Registerphone_PreviewMouseDown; it shows and hides the same three buttons.
        /// </summary>
        private void Registerphone_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }

            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        /// <summary>
        /// Registration verification field: here the first loop hides the phone field's button
        /// instead of showing it. Example: pressing Registerphone and then RegisterVerification
        /// turns the phone button Visible and then Hidden, and the verification button Hidden and
        /// then Visible.
        /// </summary>
        private void RegisterVerification_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // The grid is still taken from Registerphone, but in this handler it is
                        // one of the siblings, so its button is hidden.
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // Because every handler in the group sets all three buttons, the visible
                        // one is always the button of the registration field pressed last.
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch twin of RegisterVerification_PreviewMouseDown, with the same hide, show, hide
        /// pattern over the three registration fields.
        /// </summary>
        private void RegisterVerification_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Application.Current.Dispatcher.Invoke(
                new Action(
                    () =>
                    {
                    }
                    ));

            // Focus goes to the sender, so the touched verification field receives keyboard input
            // after its button is shown.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        /// <summary>
        /// Registration text field: the phone and verification buttons are both hidden and
        /// TextRegister's own button is shown.
        /// </summary>
        private void TextRegister_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // The phone field is a sibling here, so its button is hidden even though
                        // its grid is fetched first.
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // Showing the button last in this handler does not change the result,
                        // since each field's button is set exactly once per press.
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch twin of TextRegister_PreviewMouseDown; pressing the text field by touch leaves
        /// only its button visible, as a mouse press does.
        /// </summary>
        private void TextRegister_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Registerphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid RegisterVerification_grid = ChildObject.GetChildObject<Grid>(this.RegisterVerification, "grid");
            foreach (var item in RegisterVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid TextRegister_grid = ChildObject.GetChildObject<Grid>(this.TextRegister, "grid");
            foreach (var item in TextRegister_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        //忘记密码手机号框、验证码框、文本框
        private void Forgetphone_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Password-reset phone field: same pattern as Registerphone_PreviewMouseDown, applied
            // to Forgetphone, ForgetVerification and TextForget.
            Grid grid = ChildObject.GetChildObject<Grid>(Forgetphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        // All three password-reset buttons share Btn_Click with the login and
                        // registration buttons, so that one handler serves every panel in this
                        // file.
                        button.Click += Btn_Click;
                    }
                }
            }

            // Hiding ForgetVerification's button keeps the rule of at most one visible button in
            // the password-reset group set by these handlers.
            Grid ForgetVerification_grid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grid");
            foreach (var item in ForgetVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            // The text field's button is hidden too, so a button left visible by an earlier press
            // on TextForget disappears.
            Grid TextForget_grid = ChildObject.GetChildObject<Grid>(this.TextForget, "grid");
            foreach (var item in TextForget_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            // The sender, not Forgetphone, receives focus, so the focused element is whichever
            // control raised the event.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch twin of Forgetphone_PreviewMouseDown; mouse and touch presses on the phone field
        /// give the same state.
        /// </summary>
        private void Forgetphone_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Forgetphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }

            Grid ForgetVerification_grid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grid");
            foreach (var item in ForgetVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid TextForget_grid = ChildObject.GetChildObject<Grid>(this.TextForget, "grid");
            foreach (var item in TextForget_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        /// <summary>
        /// Password-reset verification field: the Forgetphone button is hidden, the
        /// ForgetVerification button shown, and the TextForget button hidden.
        /// </summary>
        private void ForgetVerification_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Forgetphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // The first grid belongs to Forgetphone, which is a sibling here, so its
                        // button is hidden rather than shown.
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid ForgetVerification_grid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grid");
            foreach (var item in ForgetVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        // Example: pressing Forgetphone, then ForgetVerification, leaves only
                        // ForgetVerification's button visible, since this step overrides the
                        // earlier hide.
                        button.Click += Btn_Click;
                    }
                }
            }
            Grid TextForget_grid = ChildObject.GetChildObject<Grid>(this.TextForget, "grid");
            foreach (var item in TextForget_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
        /// <summary>
        /// Touch twin of ForgetVerification_PreviewMouseDown, with the same order of hide, show and
        /// hide over the password-reset fields.
        /// </summary>
        private void ForgetVerification_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Forgetphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid ForgetVerification_grid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grid");
            foreach (var item in ForgetVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        button.Click += Btn_Click;
                    }
                }
            }
            Grid TextForget_grid = ChildObject.GetChildObject<Grid>(this.TextForget, "grid");
            foreach (var item in TextForget_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            // Focus is set after the visibility changes, so the touched verification field takes
            // input once only its button shows.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }

        /// <summary>
        /// Password-reset text field on mouse press: Forgetphone and ForgetVerification lose their
        /// buttons and TextForget's button is shown.
        /// </summary>
        private void TextForget_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid grid = ChildObject.GetChildObject<Grid>(Forgetphone, "grid");

            foreach (var item in grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // The phone field's button is hidden here because TextForget, not
                        // Forgetphone, is the field being pressed.
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }

            Grid ForgetVerification_grid = ChildObject.GetChildObject<Grid>(this.ForgetVerification, "grid");
            foreach (var item in ForgetVerification_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        // Hiding the verification field's button as well leaves TextForget's
                        // button as the only one this handler makes visible in the password-reset
                        // group.
                        button.Visibility = Visibility.Hidden;
                    }
                }
            }
            Grid TextForget_grid = ChildObject.GetChildObject<Grid>(this.TextForget, "grid");
            foreach (var item in TextForget_grid.Children)
            {
                if (item is Button)
                {
                    Button button = item as Button;
                    if (button.Name == "btn")
                    {
                        button.Visibility = Visibility.Visible;
                        // TextForget's button is wired to the same Btn_Click used by every other
                        // field handler in this partial class.
                        button.Click += Btn_Click;
                    }
                }
            }

            // The as-cast returns null for a sender that is not a TextboxStyle, and Focus would
            // then throw, so this handler must only be attached to TextboxStyle controls.
            TextboxStyle text = sender as TextboxStyle;
            text.Focus();
        }
    }
}
