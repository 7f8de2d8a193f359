/*
 * Collects keyboard shortcuts into WPF command bindings. ShotCutCommand exposes one static
 * property per command. On first read, each property creates its command object and wraps it in a
 * CommandBinding whose executed and can-execute handlers are that same object's Execute and
 * CanExecute methods; every later read returns the cached binding. Each command class here
 * registers its key gesture in its constructor, and its Execute passes the name of an
 * EnumMenuCmdType member to the ExcuteMenuCommand singleton, so key presses end up in one
 * string-keyed dispatcher. Of these classes, only the save command's availability depends on
 * state: the current page's cache layer must hold children.
 */
using System.Windows.Input;
using DrawViewPage = SymeRo.DrawViewPage;

namespace SymeRo.CustomCommand
{
    /// <summary>
    /// Holds no instance state; every member is static, so all callers share one set of bindings
    /// for the life of the process. A binding has no effect until a caller adds it to an element's
    /// CommandBindings, and key presses reach it only while focus is inside that element, because
    /// the routed command travels up from the focused element.
    /// </summary>
    public class ShotCutCommand
    {
        /// <summary>
        /// Null until SaveCommandBinding is first read; after that it keeps the one binding that is
        /// handed to every caller.
        /// </summary>
        private static CommandBinding _SaveCommandBinding;//保存命令绑定对象  

        /// <summary>
        /// Read-only property; callers get the cached binding and decide which element's
        /// CommandBindings it joins.
        /// </summary>
        public static CommandBinding SaveCommandBinding//返回保存命令绑定对象  
        {
            get
            {
                // Lazy creation: the null check builds the binding only on the first read, so
                // repeated reads return the same object and do not make a new command each time.
                if (_SaveCommandBinding == null)
                {
                    SaveCommand save = new SaveCommand();
                    // The binding's command and both handlers come from one SaveCommand instance.
                    // The Ctrl+S gesture set in its constructor therefore leads to that instance's
                    // Execute, and WPF calls its CanExecute to decide whether the gesture, and any
                    // control bound to the command, is enabled.
                    _SaveCommandBinding = new CommandBinding(save, new ExecutedRoutedEventHandler(save.Execute), new CanExecuteRoutedEventHandler(save.CanExecute));
                }
                // Every later read returns this cached binding, so adding it to several elements
                // makes them share one command object and one gesture list.
                return _SaveCommandBinding;
            }
        }

        private static CommandBinding _UndoCommandBinding;//撤销命令绑定对象  

        public static CommandBinding UndoCommandBinding//返回撤销命令绑定对象  
        {
            get
            {
                if (_UndoCommandBinding == null)
                {
                    // Same lazy pattern; the cached binding carries the Ctrl+Z gesture registered
                    // by UndoCommand's constructor.
                    UndoCommand command = new UndoCommand();
                    _UndoCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _UndoCommandBinding;
            }
        }

        private static CommandBinding _DeleteCommandBinding;//删除命令绑定对象  

        public static CommandBinding DeleteCommandBinding//返回删除命令绑定对象  
        {
            get
            {
                if (_DeleteCommandBinding == null)
                {
                    // DeleteCommand answers to the Delete key alone. While this binding is on the
                    // focus route, a plain Delete press goes to this command instead of only
                    // reaching the focused control.
                    DeleteCommand command = new DeleteCommand();
                    _DeleteCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _DeleteCommandBinding;
            }
        }

        private static CommandBinding _RedoCommandBinding;//Ctrl + Shift + Z命令绑定对象  

        public static CommandBinding RedoCommandBinding//返回Ctrl + Shift + Z命令绑定对象  
        {
            get
            {
                if (_RedoCommandBinding == null)
                {
                    // KeyGesture compares the pressed modifiers for exact equality, so
                    // Ctrl+Shift+Z reaches this redo binding and not the Ctrl+Z undo binding, even
                    // though both use the Z key.
                    RedoCommand command = new RedoCommand();
                    _RedoCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _RedoCommandBinding;
            }
        }

        private static CommandBinding _ShotCommandBinding;

        public static CommandBinding ShotCommandBinding
        {
            get
            {
                if (_ShotCommandBinding == null)
                {
                    // ShotCommand registers Ctrl+Alt+A; like the others, its binding is built once
                    // and then cached.
                    ShotCommand command = new ShotCommand();
                    _ShotCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _ShotCommandBinding;
            }
        }

        private static CommandBinding _OpenCommandBinding;

        public static CommandBinding OpenCommandBinding
        {
            get
            {
                if (_OpenCommandBinding == null)
                {
                    // From here on, every property repeats the pattern with its own command type.
                    // For each one, the binding's handlers are the Execute and CanExecute of the
                    // instance created on this kind of line, and the binding answers to whatever
                    // gesture that type's constructor registers.
                    OpenCommand command = new OpenCommand();
                    _OpenCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _OpenCommandBinding;
            }
        }

        private static CommandBinding _NewCommandBinding;

        public static CommandBinding NewCommandBinding
        {
            get
            {
                if (_NewCommandBinding == null)
                {
                    NewCommand command = new NewCommand();
                    _NewCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _NewCommandBinding;
            }
        }

        private static CommandBinding _CopyCommandBinding;

        public static CommandBinding CopyCommandBinding
        {
            get
            {
                if (_CopyCommandBinding == null)
                {
                    CopyCommand command = new CopyCommand();
                    _CopyCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CopyCommandBinding;
            }
        }

        private static CommandBinding _PasteCommandBinding;

        public static CommandBinding PasteCommandBinding
        {
            get
            {
                if (_PasteCommandBinding == null)
                {
                    PasteCommand command = new PasteCommand();
                    _PasteCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _PasteCommandBinding;
            }
        }

        private static CommandBinding _CutCommandBinding;

        public static CommandBinding CutCommandBinding
        {
            get
            {
                if (_CutCommandBinding == null)
                {
                    CutCommand command = new CutCommand();
                    _CutCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CutCommandBinding;
            }
        }

        private static CommandBinding _CloneCommandBinding;

        public static CommandBinding CloneCommandBinding
        {
            get
            {
                if (_CloneCommandBinding == null)
                {
                    CloneCommand command = new CloneCommand();
                    _CloneCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CloneCommandBinding;
            }
        }

        private static CommandBinding _SelectAllCommandBinding;

        public static CommandBinding SelectAllCommandBinding
        {
            get
            {
                if (_SelectAllCommandBinding == null)
                {
                    SelectAllCommand command = new SelectAllCommand();
                    _SelectAllCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _SelectAllCommandBinding;
            }
        }

        private static CommandBinding _CancelSelectAllCommandBinding;

        public static CommandBinding CancelSelectAllCommandBinding
        {
            get
            {
                if (_CancelSelectAllCommandBinding == null)
                {
                    CancelSelectAllCommand command = new CancelSelectAllCommand();
                    _CancelSelectAllCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CancelSelectAllCommandBinding;
            }
        }

        private static CommandBinding _ZoomInCommandBinding;

        public static CommandBinding ZoomInCommandBinding
        {
            get
            {
                if (_ZoomInCommandBinding == null)
                {
                    ZoomInCommand command = new ZoomInCommand();
                    _ZoomInCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _ZoomInCommandBinding;
            }
        }

        private static CommandBinding _ZoomOutCommandBinding;

        public static CommandBinding ZoomOutCommandBinding
        {
            get
            {
                if (_ZoomOutCommandBinding == null)
                {
                    ZoomOutCommand command = new ZoomOutCommand();
                    _ZoomOutCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _ZoomOutCommandBinding;
            }
        }

        private static CommandBinding _ScreenSizeZoomCommandBinding;

        public static CommandBinding ScreenSizeZoomCommandBinding
        {
            get
            {
                if (_ScreenSizeZoomCommandBinding == null)
                {
                    ScreenSizeZoomCommand command = new ScreenSizeZoomCommand();
                    _ScreenSizeZoomCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _ScreenSizeZoomCommandBinding;
            }
        }

        private static CommandBinding _CompleteZoomCommandBinding;

        public static CommandBinding CompleteZoomCommandBinding
        {
            get
            {
                if (_CompleteZoomCommandBinding == null)
                {
                    CompleteZoomCommand command = new CompleteZoomCommand();
                    _CompleteZoomCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CompleteZoomCommandBinding;
            }
        }

        private static CommandBinding _CoursewareManageCommandBinding;

        public static CommandBinding CoursewareManageCommandBinding
        {
            get
            {
                if (_CoursewareManageCommandBinding == null)
                {
                    CoursewareManageCommand command = new CoursewareManageCommand();
                    _CoursewareManageCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CoursewareManageCommandBinding;
            }
        }

        private static CommandBinding _TextBoxCommandBinding;

        public static CommandBinding TextBoxCommandBinding
        {
            get
            {
                if (_TextBoxCommandBinding == null)
                {
                    TextBoxCommand command = new TextBoxCommand();
                    _TextBoxCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _TextBoxCommandBinding;
            }
        }

        private static CommandBinding _RoundRectCommandBinding;

        public static CommandBinding RoundRectCommandBinding
        {
            get
            {
                if (_RoundRectCommandBinding == null)
                {
                    RoundRectCommand command = new RoundRectCommand();
                    _RoundRectCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _RoundRectCommandBinding;
            }
        }

        private static CommandBinding _LineCommandBinding;

        public static CommandBinding LineCommandBinding
        {
            get
            {
                if (_LineCommandBinding == null)
                {
                    LineCommand command = new LineCommand();
                    _LineCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _LineCommandBinding;
            }
        }

        private static CommandBinding _CircleCommandBinding;

        public static CommandBinding CircleCommandBinding
        {
            get
            {
                if (_CircleCommandBinding == null)
                {
                    CircleCommand command = new CircleCommand();
                    _CircleCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CircleCommandBinding;
            }
        }

        private static CommandBinding _RectangleCommandBinding;

        public static CommandBinding RectangleCommandBinding
        {
            get
            {
                if (_RectangleCommandBinding == null)
                {
                    RectangleCommand command = new RectangleCommand();
                    _RectangleCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _RectangleCommandBinding;
            }
        }

        private static CommandBinding _TableCommandBinding;//插入表格命令  

        public static CommandBinding TableCommandBinding//表格命令  
        {
            get
            {
                if (_TableCommandBinding == null)
                {
                    TableCommand command = new TableCommand();
                    _TableCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _TableCommandBinding;
            }
        }

        private static CommandBinding _ArrangeCommandBinding;

        public static CommandBinding ArrangeCommandBinding
        {
            get
            {
                if (_ArrangeCommandBinding == null)
                {
                    ArrangeCommand command = new ArrangeCommand();
                    _ArrangeCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _ArrangeCommandBinding;
            }
        }

        private static CommandBinding _CombinationCommandBinding;

        public static CommandBinding CombinationCommandBinding
        {
            get
            {
                if (_CombinationCommandBinding == null)
                {
                    CombinationCommand command = new CombinationCommand();
                    _CombinationCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _CombinationCommandBinding;
            }
        }

        private static CommandBinding _LockCommandBinding;//锁定命令  

        public static CommandBinding LockCommandBinding//锁定  
        {
            get
            {
                if (_LockCommandBinding == null)
                {
                    LockCommand command = new LockCommand();
                    _LockCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _LockCommandBinding;
            }
        }

        private static CommandBinding _MoveUpCommandBinding;

        public static CommandBinding MoveUpCommandBinding
        {
            get
            {
                if (_MoveUpCommandBinding == null)
                {
                    MoveUpCommand command = new MoveUpCommand();
                    _MoveUpCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _MoveUpCommandBinding;
            }
        }

        private static CommandBinding _MoveDownCommandBinding;

        public static CommandBinding MoveDownCommandBinding
        {
            get
            {
                if (_MoveDownCommandBinding == null)
                {
                    MoveDownCommand command = new MoveDownCommand();
                    _MoveDownCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _MoveDownCommandBinding;
            }
        }

        private static CommandBinding _PutTopCommandBinding;

        public static CommandBinding PutTopCommandBinding
        {
            get
            {
                if (_PutTopCommandBinding == null)
                {
                    PutTopCommand command = new PutTopCommand();
                    _PutTopCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _PutTopCommandBinding;
            }
        }

        private static CommandBinding _PutBottomCommandBinding;

        public static CommandBinding PutBottomCommandBinding
        {
            get
            {
                if (_PutBottomCommandBinding == null)
                {
                    PutBottomCommand command = new PutBottomCommand();
                    _PutBottomCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _PutBottomCommandBinding;
            }
        }

        private static CommandBinding _EscCommandBinding;

        public static CommandBinding EscCommandBinding
        {
            get
            {
                if (_EscCommandBinding == null)
                {
                    EscCommand command = new EscCommand();
                    _EscCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _EscCommandBinding;
            }
        }


        private static CommandBinding _DeleteElementCommandBinding;
        public static CommandBinding DeleteElementCommandBinding
        {
            get
            {
                if (_DeleteElementCommandBinding == null)
                {
                    DeleteElementCommand command = new DeleteElementCommand();
                    _DeleteElementCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                return _DeleteElementCommandBinding;
            }
        }

        private static CommandBinding _SuggestionCommandBinding;

        public static CommandBinding SuggestionCommandBinding
        {
            get
            {
                if (_SuggestionCommandBinding == null)
                {
                    SuggestionCommand command = new SuggestionCommand();
                    _SuggestionCommandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(command.Execute), new CanExecuteRoutedEventHandler(command.CanExecute));
                }
                // Last binding in the set. Adding a shortcut takes one more private field and lazy
                // property of this shape, plus a RoutedCommand subclass that provides public
                // Execute and CanExecute methods with these handler signatures.
                return _SuggestionCommandBinding;
            }
        }
    }

    //保存命令Command对象  
    public class SaveCommand : RoutedCommand
    {
        #region 构造函数

        /// <summary>
        /// Gestures added to InputGestures belong to the command object itself. A second
        /// SaveCommand instance would be a distinct command with its own gesture list, and a
        /// binding for one instance would not handle the other.
        /// </summary>
        public SaveCommand()
        {
            InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));//构造函数中绑定命令的快捷键和修饰键。  
        }

        #endregion

        #region 事件

        /// <summary>
        /// Handler for the binding's Executed event. Sender and e are ignored, so the save is
        /// requested the same way whichever element raised it.
        /// </summary>
        public void Execute(object sender, ExecutedRoutedEventArgs e)//登记该命令的事件处理方法  
        {
            // Dispatch is by string. ToString on an enum member yields the member's name, here
            // SaveFileCommond, and that text is what ExcuteMenuCommand receives, so renaming the
            // member changes the string the dispatcher must recognise.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.SaveFileCommond.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)//登记该命令是否允许执行的事件  
        {
            // Reads the current page node from the PageManager singleton with no null checks. A
            // current page with a cache layer must exist whenever WPF requeries this, and WPF can
            // do so on focus and input changes, not only when the gesture is pressed.
            var inkCanvas = DrawViewPage.PageManager.GetInstance().curPageNode.cacheLayer;
            // Save is enabled only when the layer has at least one child. With 0 children,
            // e.CanExecute is false and Ctrl+S does nothing; with 3 children it is true and
            // Execute runs.
            if (inkCanvas.Children.Count == 0)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        #endregion

    }

    //撤销命令Command对象  
    public class UndoCommand : RoutedCommand
    {
        #region 构造函数

        public UndoCommand()
        {
            // Plain Ctrl+Z. Because modifiers must match exactly, holding Shift as well does not
            // trigger this gesture, which keeps it apart from RedoCommand's Ctrl+Shift+Z.
            InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Control));
        }

        #endregion

        #region 事件

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the name UndoCommand. This class holds no undo state, so whether anything is
            // undone depends entirely on the dispatcher.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.UndoCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, whatever the page holds, so the gesture always reaches Execute and
            // an empty history is not filtered out at this level.
            e.CanExecute = true;
        }

        #endregion

    }

    //删除命令Command对象  
    public class DeleteCommand : RoutedCommand
    {
        #region 构造函数

        public DeleteCommand()
        {
            // Delete key with no modifier. This KeyGesture constructor sets ModifierKeys.None, so
            // with exact matching, Ctrl+Delete or Shift+Delete do not fire this command.
            InputGestures.Add(new KeyGesture(Key.Delete));
        }

        #endregion

        #region 事件

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Forwards the name DeleteCommand. Neither sender nor e is passed on, so the
            // dispatcher gets no information about where the key was pressed.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.DeleteCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so a Delete press while focus is under the bound element runs
            // Execute regardless of page state.
            e.CanExecute = true;
        }

        #endregion

    }

    //Ctrl + Shift + Z命令Command对象  
    public class RedoCommand : RoutedCommand
    {
        #region 构造函数

        public RedoCommand()
        {
            // The modifier flags are OR-ed together: both Control and Shift must be held, and no
            // other modifier, for this gesture to match.
            InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift));
        }

        #endregion

        #region 事件

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Forwards the name RedoCommand to the same dispatcher that undo uses.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.RedoCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, like undo, so redo requests are never blocked here.
            e.CanExecute = true;
        }

        #endregion

    }

    /// <summary>
    /// Command for the Ctrl+Alt+A gesture; like the others in this file, it keeps no state and only
    /// forwards an enum member name.
    /// </summary>
    public class ShotCommand : RoutedCommand
    {
        #region 构造函数

        public ShotCommand()
        {
            ModifierKeys mkModifierKeys = ModifierKeys.None;

            // Combines the flags so both Alt and Control must be held; Ctrl+A or Alt+A alone does
            // not match this gesture.
            mkModifierKeys = ModifierKeys.Alt | ModifierKeys.Control;
            InputGestures.Add(new KeyGesture(Key.A, mkModifierKeys));
        }

        #endregion

        #region 事件
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Forwards the name ShotCommand to the same dispatcher as every other command class in
            // this file.
            ExcuteMenuCommand.GetInstance().ExcuteCommand(EnumMenuCmdType.ShotCommand.ToString());
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the gesture runs Execute whenever a binding holding this command
            // is on the focus route.
            e.CanExecute = true;
        }
        #endregion

    }


}
