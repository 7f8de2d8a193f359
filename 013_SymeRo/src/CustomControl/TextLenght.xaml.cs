namespace SymeRo.CustomControl
{
	using System.Windows;
	using System.Windows.Controls;

    /// <summary>
    /// TextLenght.xaml 的交互逻辑
    /// </summary>
    public partial class TextLenght : UserControl
	{
	

		public TextLenght()
		{//初始化控件
			this.InitializeComponent();
		}

		/// <summary>
		/// reportText文本框监听事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			#region 相关判断
			
			// The sender is the reportText box wired in XAML.
			TextBox textBox = sender as TextBox;
			// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
			// counts as 2.
			TxtSubtraction.Text =textBox.Text.Length.ToString();
			#endregion
		}
	}
}
