/*
 * Quick-attribute panel for the text tool whose layout comes from XAML loaded in the constructor.
 */
namespace SymeRo.CustomControl
{
	using System.Windows;
	using System.Windows.Controls;

    /// <summary>
    /// 文字工具快捷属性的UserControl
    /// </summary>
    public partial class Cus_QuickAtribuate : UserControl
	{
		public Cus_QuickAtribuate()
		{
			this.InitializeComponent();
		}
	}
}
