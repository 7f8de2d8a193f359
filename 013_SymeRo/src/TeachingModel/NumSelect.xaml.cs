/*
 * Numeric spinner that steps its text through the strings "1" to "10", using up and down buttons
 * or the mouse wheel. It refuses any step that would leave the MinTextValue to MaxTextValue range.
 * The text is the only stored value, so each step looks up its position in the list again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// NumSelect.xaml 的交互逻辑
    /// </summary>
    public partial class NumSelect : UserControl
    {
        List<string> LsValue = new List<string>();        // 实际用于选择的数值列表
        public NumSelect()
        {
            InitializeComponent();
            // In the designer, the wheel handler and list values are skipped, so lookups find
            // nothing.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.MouseWheel += UcNumSelect_MouseWheel;
            LsValue.AddRange(new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
        }
        private int _maxTextValue;
        public string TextValue
        {
            get
            {
                return this.txtValue.Text;

            }
            set
            {
                this.txtValue.Text = value;

            }
        }
        /// <summary>
        /// Defaults to 0, which blocks every up step until it is set; changing either bound does
        /// not clamp the current text.
        /// </summary>
        public int MaxTextValue
        {
            get
            {
                return this._maxTextValue;
            }
            set
            {
                this._maxTextValue = value;
            }
        }
        private int _minTextValue;
        public int MinTextValue
        {
            get
            {
                return this._minTextValue;
            }
            set
            {
                this._minTextValue = value;

            }
        }
        private void UcNumSelect_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A zero delta counts as a downward step.
            if (e.Delta > 0)
            {
                // 增大
                this.BtnUp_Click(null, null);
            }
            else
            {
                // 变小
                this.BtnDown_Click(null, null);
            }
        }

        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            int index = LsValue.FindIndex(x => x == TextValue);
            // With MaxTextValue 5, text "3" gives index 2 and temp 3, so "4" is shown; at "5", the
            // next value 6 is over the maximum and the step is refused. Text not in the list does
            // nothing.
            if (index >= 0)
            {
                // Caps at the last index and compares the value (index + 1) with MaxTextValue.
                int temp = Math.Min(LsValue.Count - 1, ++index);
                if (temp + 1 > MaxTextValue)
                    return;
                TextValue = LsValue[temp];
            }
        }

        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            int index = LsValue.FindIndex(x => x == TextValue);
            if (index > 10)
                return;
            // Text not in the list gives index -1, which clamps to 0, so the text becomes "1"
            // unless MinTextValue is above 1; at "1" the text stays "1".
            int temp = Math.Max(0, --index);
            // Compares the new value (index + 1) against MinTextValue.
            if (temp + 1 < MinTextValue)
                return;
            TextValue = LsValue[temp];
        }
    }
}
