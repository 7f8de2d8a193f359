/*
 * Holds one process-wide HoverMenu and turns the operations it emits into calls on the teaching,
 * page and full-screen singletons. GetInstance builds it on first use, and the constructor binds
 * the menu's HoverMenuAction to WhiteBoardHoverMenuEvent, so toolbar actions end in that switch.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace SymeRo.TeachingModel
{
    public class HoverMenuCommand
    {
        private static HoverMenuCommand instance = null;
        private static object _lock = new object();
        public HoverMenu whiteboardHoverMenu;
        public WhiteBoardHoverWin whiteBoardHoverWin;
        private WhiteBoardExpand whiteBoardExpand;
        private HoverColor hoverColor;
        private HoverEraser hoverEraser;
        private Brush selectedPenBrush;
        private Brush oldPenBrush;
        public EnumHoverState hoverState { get; set; }

        private HoverMenuCommand()
        {
            // Default pen brush, kept until a PenColor operation replaces it.
            selectedPenBrush = new SolidColorBrush(Colors.Red);
            // Passing true means a tap on the collapsed button sends ReturnHomePage rather than
            // expanding the panel.
            whiteboardHoverMenu = new HoverMenu(true);
            whiteBoardHoverWin = new WhiteBoardHoverWin();

            // Plain assignment replaces any handler set on the menu before.
            whiteboardHoverMenu.HoverMenuAction = WhiteBoardHoverMenuEvent;
        }
        public static HoverMenuCommand GetInstance()
        {
            // The outer check skips the lock once the instance exists; the inner check, made under
            // the lock, lets only one thread construct it.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new HoverMenuCommand();
                }
            }
            return instance;
        }

        /// <summary>
        /// 处理白板悬浮菜单弹出的命令
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="operation"></param>
        private void WhiteBoardHoverMenuEvent(object arg1, EnumHoverOperation operation)
        {
            switch (operation)
            {
                case EnumHoverOperation.Clear://清屏
                    TeachingToolCommand.GetInstance().Clear();
                    break;
                case EnumHoverOperation.Eraser://橡皮擦
                    // Switches to the point eraser and sets its size to 100 before turning the
                    // eraser tool on.
                    FullScreenManager.GetInstance().state = EnumTeachingType.PointEraser;
                    FullScreenManager.GetInstance().teachingPageNode.eraserSize = 100;
                    TeachingToolCommand.GetInstance().Eraser();
                    break;
                case EnumHoverOperation.Next:
                    PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.NextPageCommand);
                    break;
                case EnumHoverOperation.Previous:
                    PageToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.PreviousPageCommand);
                    break;
                case EnumHoverOperation.Pen://画笔
                    TeachingToolCommand.GetInstance().Pen();
                    break;
                case EnumHoverOperation.PenColor:
                    // arg1 is the swatch's colour string; ColorConverter accepts names or hex
                    // forms. Each pick also sets the pen width to 3 and switches to the pencil
                    // state.
                    selectedPenBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(arg1.ToString()));
                    FullScreenManager.GetInstance().pageDrawing.penWidth = 3;
                    FullScreenManager.GetInstance().pageDrawing.penColor = selectedPenBrush;
                    FullScreenManager.GetInstance().state = EnumTeachingType.PencilPen;
                    break;
                case EnumHoverOperation.ReturnHomePage://点击悬浮菜单左滑图标，关闭菜单栏，返回主页
                    // The floating window is hidden before returning to the whiteboard.
                    HideHoverWin();
                    TeachingToolCommand.GetInstance().ReturnWhiteBoard();
                    break;
                case EnumHoverOperation.Select://选择模式
                    TeachingToolCommand.GetInstance().Select();
                    break;
                // Any operation without a case here is ignored.
                default:
                    break;
            }
        }


        /// <summary>
        /// 隐藏悬浮窗
        /// </summary>
        public void HideHoverWin()
        {
            this.whiteboardHoverMenu.HideHoverMenu();
        }

        /// <summary>
        /// 显示悬浮窗
        /// </summary>
        public void ShowHoverWin()
        {
            this.whiteboardHoverMenu.ShowHoverMenu();
        }
    }
}
