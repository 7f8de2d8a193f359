/*
 * Window for picking a course template and managing course catalog groups, with the actual work
 * handed to the CourseManager singleton. A click on a template thumbnail inside courseBackground
 * is caught by one handler on that container, which records the clicked ThumbSeletButton. A
 * double-click or the new-from-template button then passes that thumbnail to CourseManager and
 * closes the window. m_editStatus switches between two sets of menu buttons through
 * ChangeButtonStatus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using DrawView_UIResource;

namespace SymeRo.CourseMana
{
    /// <summary>
    /// 课件管理窗口
    /// </summary>
    public partial class CourseManaWin : Window
    {
        /// <summary>
        /// 编辑状态
        /// </summary>
        private bool m_editStatus = true;

        /// <summary>
        /// 选中的缩略元素
        /// </summary>
        private ThumbSeletButton m_thumbElement = null;

        /// <summary>
        /// 构造窗体
        /// </summary>
        public CourseManaWin()
        {
            InitializeComponent();

            //模板更改
            //增加按钮单击侦听
            courseBackground.AddHandler(Button.ClickEvent, new RoutedEventHandler(btnSelectTemplate_Click));
            // Both handlers sit on the container rather than on each thumbnail, so thumbnails
            // inside courseBackground are handled without wiring each button.
            courseBackground.AddHandler(Button.MouseDoubleClickEvent, new RoutedEventHandler(btnSelectTemplate_MouseDoubleClick));

            //去掉主界面背景的阴影效果
            gdMain.Effect = null;
        }


        /// <summary>
        /// 选中的缩略元素鼠标双击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectTemplate_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // Uses the thumbnail stored by btnSelectTemplate_Click, which runs on the first click
            // of the same double-click, then closes like btnNewTemplate_Click.
            CourseManager.GetInstance().NewNewTemplate(m_thumbElement, "");

            this.Close();
        }

        /// <summary>
        /// 修改按钮状态
        /// </summary>
        private void ChangeButtonStatus()
        {
            // True shows the return panel and the new and edit buttons, while false swaps them for
            // the delete and close-menu buttons. Hidden keeps each button's layout space, so the
            // menu does not reflow when switching.
            if (m_editStatus)
            {
                wplRetrun.Visibility = Visibility.Visible;
                btnMenuNew.Visibility = Visibility.Visible;
                btnMenuEdit.Visibility = Visibility.Visible;
                btnMenuDelete.Visibility = Visibility.Hidden;
                btnMenuClose.Visibility = Visibility.Hidden;
            }
            else
            {
                wplRetrun.Visibility = Visibility.Hidden;
                btnMenuNew.Visibility = Visibility.Hidden;
                btnMenuEdit.Visibility = Visibility.Hidden;
                btnMenuDelete.Visibility = Visibility.Visible;
                // Delete starts disabled each time this button set is shown.
                btnMenuDelete.IsEnabled = false;
                btnMenuClose.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 新建按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuNew_Click(object sender, RoutedEventArgs e)
        {
            CourseCatalog newnode = new CourseCatalog();
            newnode.id = "";
            // The new group's name comes from a localized resource key, so every new group starts
            // with the same default label before CourseManager saves it.
            newnode.name = KeyResources.GetKeyValue("iParaClSelectGrouping");

            CourseManager.GetInstance().SaveGroupCourseCatalog(newnode);
        }

        /// <summary>
        /// 编辑按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuEdit_Click(object sender, RoutedEventArgs e)
        {
            m_editStatus = false;
            ChangeButtonStatus();
        }

        /// <summary>
        /// 删除按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuDelete_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 关闭按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuClose_Click(object sender, RoutedEventArgs e)
        {
            // Restores the button set that m_editStatus starts with.
            m_editStatus = true;
            ChangeButtonStatus();
        }

        /// <summary>
        /// 选中模板缩略按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectTemplate_Click(object sender, RoutedEventArgs e)
        {
            //点击已选择显示右边框显示
            m_thumbElement = (ThumbSeletButton)e.OriginalSource;
            // e.OriginalSource is the clicked thumbnail, because the handler is attached to its
            // container, and setting IsChecked shows it as selected.
            m_thumbElement.IsChecked = true;
        }

        /// <summary>
        /// 新建依模板按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNewTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Until a thumbnail has been clicked there is nothing to create, so the window stays
            // open.
            if (m_thumbElement == null)
                return;

            CourseManager.GetInstance().NewNewTemplate(m_thumbElement, "");

            this.Close();
        }

        /// <summary>
        /// 关闭按钮单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Of the paths shown here that close the window, this is the one that clears
            // CourseManager's m_isActivate flag.
            CourseManager.GetInstance().m_isActivate = false;
            this.Close();
        }

        /// <summary>
        /// 拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove has to run while the left mouse button is down, which this handler ensures,
            // so the window can be moved by dragging this border.
            this.DragMove();
        }
    }
}
