/*
 * A resource browser: choosing an entry in ComboboxName looks up its value in the MenuToolCommand
 * singleton's tResources, wraps it in a ResourcesButton placed alone in the Folder panel, and
 * passes that button to the singleton's EnterFile. Selecting index 0 passes an unconfigured button
 * instead. FindChild searches the combo box's visual tree for the ToggleButton part so the
 * handlers can set or flip its IsChecked state. The image button hands Folder's last child to the
 * singleton's BtnReturn.
 */
using DrawView_UIResource;
using SymeRo.DrawViewMedia;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// SystemResources.xaml 的交互逻辑
    /// </summary>
    public partial class SystemResources : UserControl
    {
        public SystemResources()
        {
            InitializeComponent();
            ComboboxName.SelectionChanged += ComboboxName_SelectionChanged;
        }

        private void ComboboxName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResourcesButton tempBtn = new ResourcesButton();
            // Index -1 also enters this branch: Folder is cleared but, with SelectedValue null,
            // nothing is added and EnterFile is not called.
            if (ComboboxName.SelectedIndex != 0)
            {
                var childBtn = FindChild<ToggleButton>(ComboboxName, "ToggleButton");
                if (childBtn != null)
                    childBtn.IsChecked = false;

                // Clearing first keeps the new button as the only, and therefore last, child that
                // ImageButton_Click later hands to BtnReturn.
                Folder.Children.Clear();

                if (ComboboxName.SelectedValue != null)
                {
                    String key = ComboboxName.SelectedValue.ToString();

                    tempBtn.Content = key;
                    // The Tag carries the string form of the tResources value stored under the
                    // selected entry's text.
                    tempBtn.Tag = MenuToolCommand.GetInstance().tResources[key].ToString();
                    tempBtn.Template = (ControlTemplate)FindResource("ResourceMenuButton");
                    tempBtn.VerticalAlignment = VerticalAlignment.Center;
                    tempBtn.HorizontalAlignment = HorizontalAlignment.Center;
                    // Records which combo entry produced this button.
                    tempBtn.SelectIndex = ComboboxName.SelectedIndex;

                    Folder.Children.Add(tempBtn);
                    MenuToolCommand.GetInstance().EnterFile(tempBtn, e);

                }
            }
            else
                MenuToolCommand.GetInstance().EnterFile(tempBtn, e);

            e.Handled = true;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            MenuToolCommand.GetInstance().PopResoure.IsOpen = false;
            e.Handled = true;
        }



        /// <summary>
        /// Depth-first search of the visual tree for a T; with a non-empty childName the T's Name
        /// must match as well, with an empty name the first T found is returned. A null parent
        /// gives null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
              where T : DependencyObject
        {
            if (parent == null) return null;
            T foundChild = null;
            ScrollBar curScrollBar = parent as ScrollBar;
            // Applying the template first makes a ScrollBar's template parts visible to
            // GetChildrenCount.
            if (curScrollBar != null) curScrollBar.ApplyTemplate();
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                T childType = child as T;
                if (childType == null)
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                    else
                    {
                        // No break here, so the search goes on to later siblings and their result
                        // replaces this one, even when that result is null.
                        foundChild = FindChild<T>(child, childName);
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        private void UpBtn()
        {
            var childBtn = FindChild<ToggleButton>(ComboboxName, "ToggleButton");
            if (childBtn != null)
                childBtn.IsChecked = true;
        }

        /// <summary>
        /// Flips the toggle part's IsChecked each click; a null IsChecked counts as unchecked and
        /// becomes true.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var childBtn = FindChild<ToggleButton>(ComboboxName, "ToggleButton");
            if (childBtn != null)
            {
                if (childBtn.IsChecked == true)
                    childBtn.IsChecked = false;
                else
                    childBtn.IsChecked = true;
            }
            e.Handled = true;
        }

        private void togglebtn_Click(object sender, RoutedEventArgs e)
        {
            UpBtn();
            e.Handled = true;
        }

        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            if (Folder != null)
            {
                // Folder needs at least one child; when empty, Count - 1 is -1 and the indexer
                // throws.
                MenuToolCommand.GetInstance().BtnReturn(Folder.Children[Folder.Children.Count - 1]);
            }
            e.Handled = true;
        }
    }
}
