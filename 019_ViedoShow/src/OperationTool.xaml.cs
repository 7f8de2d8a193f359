/*
 * Sends every button click inside the toolbar panel to one handler. The handler turns the clicked
 * element's name into a command and calls the matching page operation on the shared page manager.
 * ExcuteMenuCommand supplies the mapping from name to command, and the switch here only
 * dispatches.
 */
using System;
using System.Windows.Controls;
using System.Windows;


namespace ViedoShow
{
    /// <summary>
    /// OperationTool.xaml 的交互逻辑
    /// </summary>
    public partial class OperationTool : UserControl
    {
        public OperationTool()
        {
            // The handler is attached to the panel once its named parts exist, and it catches
            // Click as the event bubbles up from any nested button.
            InitializeComponent();
            //处理点击事件
            sp.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(OperationToolHandler));
        }

        /// <summary>
        /// 处理工具栏菜单进入的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OperationToolHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                string strName = ExcuteMenuCommand.GetInstance(null).GetElementName(e);
                // An empty name returns before Handled is set, so the click keeps bubbling.
                if (string.IsNullOrEmpty(strName))
                    return;

                string strCommand = ExcuteMenuCommand.GetInstance(null).GetStrCommand(strName);
                // Enum.Parse throws for a command string that is null or is not a member name, and
                // the catch passes the exception on.
                switch ((EnumContrastMenuCommand)Enum.Parse(typeof(EnumContrastMenuCommand), strCommand))
                {
                    case EnumContrastMenuCommand.WindowMaxCommand:
                        PageManager.GetInstance().Fun_FullScreen(true);
                        break;
                    case EnumContrastMenuCommand.WindowNormalCommand:
                        PageManager.GetInstance().Fun_FullScreen(false);
                        break;
                    case EnumContrastMenuCommand.RotateCommand:
                        PageManager.GetInstance().Fun_Rotate();
                        break;
                    case EnumContrastMenuCommand.ZommOutCommand:
                        PageManager.GetInstance().Fun_ZommOut();
                        break;
                    case EnumContrastMenuCommand.ZommInCommand:
                        PageManager.GetInstance().Fun_ZommIn();
                        break;
                    case EnumContrastMenuCommand.DeleteCommand:
                        PageManager.GetInstance().Fun_Delete();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // A parsed command that the switch does not list still marks the click as handled.
            e.Handled = true;
        }
    }
}
