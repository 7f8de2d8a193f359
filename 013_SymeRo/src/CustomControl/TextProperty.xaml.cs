/*
 * Fills the font combo box from the system font families, with a Tag on each item that points back
 * into mFontFamily. SetFontWeight then reads the selected item's Tag and lists that family's
 * distinct weights. The constructor calls SetcbFonts before SetFontWeight because the weight list
 * depends on the font list being filled and an item being selected. The control also offers preset
 * font sizes and buttons that show or hide a style panel and a symbol popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DrawView_CommonLib;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// TextProperty.xaml 的交互逻辑
    /// </summary>
    public partial class TextProperty : UserControl
    {
        /// <summary>
        /// Maps a family's position in the SystemFontFamilies enumeration to its typefaces; every
        /// family gets an entry, even one that is never listed in the combo box.
        /// </summary>
        private Dictionary<int, FamilyTypefaceCollection> mFontFamily;
        public TextProperty()
        {
            mFontFamily = new Dictionary<int, FamilyTypefaceCollection>();
            InitializeComponent();
            SetcbFonts();
            SetFontWeight();
            SetFontSize();
            // Stores an image path string in the Tag of each colour picker's borderPath element.
            cbFontColor.borderPath.Tag = "avatar/Color/I_14.png";
            cbFontBackColor.borderPath.Tag = "avatar/Color/I_10.png";
        }
        private void SetcbFonts()
        {
            int index = 0;
            Dictionary<string, int> fontIndex = new Dictionary<string, int>();
            ArrayList Chinesefonts = new ArrayList();
            ArrayList nonChinesefonts = new ArrayList();
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies)
            {
                // The index is stored first and then incremented, so index - 1 below refers to
                // this same family.
                mFontFamily[index] = fontFamily.FamilyTypefaces;
                index++;
                LanguageSpecificStringDictionary name = fontFamily.FamilyNames;
                // A family with a zh-CN name is listed under that name and grouped by whether the
                // name contains Chinese characters. Other families fall back to their en-us name.
                if (name.ContainsKey(System.Windows.Markup.XmlLanguage.GetLanguage("zh-CN")))
                {
                    string fontName = null;
                    if (name.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-CN"), out fontName))
                    {
                        // If two families share a display name, the later position overwrites the
                        // earlier one, and both list entries then point to the later family.
                        fontIndex[fontName] = index - 1;
                        if (HasChinese(fontName))
                            Chinesefonts.Add(fontName);
                        else
                            nonChinesefonts.Add(fontName);
                    }
                }
                else
                {
                    string fontName = null;
                    // A family with neither a zh-CN nor an en-us name is left out of the combo box
                    // but keeps its slot in mFontFamily.
                    if (name.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("en-us"), out fontName))
                    {
                        fontIndex[fontName] = index - 1;
                        nonChinesefonts.Add(fontName);
                    }
                }
            }
            Chinesefonts.Sort();
            nonChinesefonts.Sort();
            // All Chinese-named fonts come first, then the other fonts, each group in sorted
            // order.
            for (int i = 0; i < Chinesefonts.Count; i++)
            {
                ComboBoxItem cmbFontItem = new ComboBoxItem();
                // Each item is drawn in its own typeface as a preview.
                cmbFontItem.FontFamily = new FontFamily(Chinesefonts[i].ToString());
                cmbFontItem.Content = Chinesefonts[i];
                cmbFontItem.Tag = fontIndex[Chinesefonts[i].ToString()];
                cbFonts.Items.Add(cmbFontItem);
            }
            for (int i = 0; i < nonChinesefonts.Count; i++)
            {
                ComboBoxItem cmbFontItem = new ComboBoxItem();
                cmbFontItem.FontFamily = new FontFamily(nonChinesefonts[i].ToString());
                cmbFontItem.Content = nonChinesefonts[i];
                cmbFontItem.Tag = fontIndex[nonChinesefonts[i].ToString()];
                cbFonts.Items.Add(cmbFontItem);
            }
            if (cbFonts.Items.Count > 0)
                cbFonts.SelectedIndex = 0;
        }
        public bool HasChinese(string str)
        {
            // One character in U+4E00 to U+9FBB, part of the CJK Unified Ideographs block, is
            // enough to count the name as Chinese.
            return Regex.IsMatch(str, @"[\u4e00-\u9fbb]");
        }
        private void SetFontSize()
        {
            cbFontSize.Items.Add(8);
            cbFontSize.Items.Add(9);
            cbFontSize.Items.Add(10);
            cbFontSize.Items.Add(12);
            cbFontSize.Items.Add(14);
            cbFontSize.Items.Add(16);
            cbFontSize.Items.Add(18);
            cbFontSize.Items.Add(20);
            cbFontSize.Items.Add(24);
            cbFontSize.Items.Add(28);
            cbFontSize.Items.Add(32);
            cbFontSize.Items.Add(36);
            cbFontSize.Items.Add(40);
            cbFontSize.Items.Add(44);
            cbFontSize.Items.Add(48);
            cbFontSize.Items.Add(54);
            cbFontSize.Items.Add(60);
            cbFontSize.Items.Add(66);
            cbFontSize.Items.Add(72);
            cbFontSize.Items.Add(80);
            cbFontSize.Items.Add(88);
            cbFontSize.Items.Add(96);
            cbFontSize.Items.Add(120);
            cbFontSize.Items.Add(150);
            cbFontSize.Items.Add(180);
            cbFontSize.Items.Add(210);
            cbFontSize.Items.Add(260);
            cbFontSize.Items.Add(300);
            // Index 6 selects 18, the seventh preset (8, 9, 10, 12, 14, 16, 18).
            cbFontSize.SelectedIndex = 6;
        }
        public void SetFontWeight()
        {
            cbFontWeight.Items.Clear();
            // Looks up the typefaces by the enumeration position stored in the selected item's
            // Tag; an empty combo leaves no selection and the lookup throws.
            foreach(FamilyTypeface f in mFontFamily[(int)((ComboBoxItem)cbFonts.SelectedItem).Tag])
            {
                // Several typefaces, such as normal and italic, can share a weight; only the first
                // occurrence of each weight name is added.
                if (cbFontWeight.Items.Contains(f.Weight.ToString()))
                    continue;
                else
                    cbFontWeight.Items.Add(f.Weight.ToString());
            }
            cbFontWeight.SelectedIndex = 0;
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // Expanding shows the panel and swaps which of the two images is visible. Hidden keeps
            // the image's layout space, while Collapsed removes the panel from layout.
            if (borderCollapsedStyle.Visibility == Visibility.Collapsed)
            {
                borderCollapsedStyle.Visibility = Visibility.Visible;
                borderImage1.Visibility = Visibility.Hidden;
                borderImage2.Visibility = Visibility.Visible;
            }
            else
            {
                borderCollapsedStyle.Visibility = Visibility.Collapsed;
                borderImage1.Visibility = Visibility.Visible;
                borderImage2.Visibility = Visibility.Hidden;
            }
            // Marking the event handled stops it from bubbling to parent elements.
            e.Handled = true;
        }
        private void btnSymbol_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each press flips the popup, so a second press closes it.
            popup_Symbol.IsOpen = !popup_Symbol.IsOpen;
            e.Handled = true;
        }
    }
}
