/*
 * Routes toolbar clicks to page actions. grid_Click turns a clicked control's name into an
 * EnumPageManager value and passes it to PageManagerAction, a callback the owner sets; while it is
 * null, clicks only clear the element selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DrawView_CommonLib;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// ThumbPageManager.xaml 的交互逻辑
    /// </summary>
    public partial class ThumbPageManager : UserControl
    {
        public Action<EnumPageManager> PageManagerAction;

        public int curPageIndex { get; set; }
        
        public ThumbPageManager()
        {
            InitializeComponent();
        }

		/// <summary>
		/// 所有按钮统一处理方法
		/// </summary>
		private void grid_Click(object sender, RoutedEventArgs e)
		{
			string name = "";

			ElementSelectorCommand.GetInstance().IsSelectOptions(false, MenuToolEnum.SelectOptionsEnum.All);
			ElementSelectorCommand.GetInstance().RemoveHierarchy();
			// Clicks from QuickPageSet inside the popup close the popup and take the name from the
			// inner button.
			if (e.Source is QuickPageSet)
			{
				popupPreviewMore.IsOpen = false;
				Button info = e.OriginalSource as Button;
				// Drops a three-character name prefix, so "btnX" yields "X"; names shorter than
				// three characters throw.
				name = info.Name.Substring(3);
			}
			else
			{
				name = (e.Source as FrameworkElement).Name.Substring(3);
			}
			EnumPageManager pageManager;
			// On a failed parse pageManager keeps the enum's default value, which is still passed
			// on.
			Enum.TryParse<EnumPageManager>(name, out pageManager);
			if (PageManagerAction != null)
			{
				PageManagerAction(pageManager);
			}
		}
		private void btnPreviewMore_Click(object sender, RoutedEventArgs e)
		{
			popupPreviewMore.IsOpen = !popupPreviewMore.IsOpen;
			// Marking it handled stops ancestor Click handlers from also running.
			e.Handled = true;
		}


    }
}
