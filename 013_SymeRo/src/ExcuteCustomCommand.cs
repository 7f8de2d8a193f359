/*
 * Turns clicks inside a custom-function control into commands through a single shared instance.
 * Assigning the control attaches a click handler at the control, so clicks from any button inside
 * it reach CustomFunHandler. That handler reads the command name from the event, passes it to
 * ExcuteCommand and marks the event handled.
 */
using SymeRo.CustomCommand;
using SymeRo.CustomControl;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SymeRo
{
    public class ExcuteCustomCommand : DrawViewCommand
    {
        #region constructor
        private ExcuteCustomCommand(MainWindow window = null)
        {
            mainWindow = window;
        }

        #endregion

        #region variable

        private static ExcuteCustomCommand instance;

        private static object _lock = new object();

        private Cus_CustomFunction _customFun;
        #endregion

        #region getter and setter
        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both passed the outer one from each building an
        /// instance. The window argument is used only on the call that creates the instance; later
        /// calls return the existing one unchanged.
        /// </summary>
        public static ExcuteCustomCommand GetInstance(MainWindow window = null)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ExcuteCustomCommand(window);
                }
            }

            return instance;
        }

        public Cus_CustomFunction customFun
        {
            get
            {
                return _customFun;
            }
            set
            {

                _customFun = value;

                _customFun.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(CustomFunHandler));
            }
        }
        #endregion

        #region public function

        private void CustomFunHandler(object sender, RoutedEventArgs e)
        {
            var cmdName = GetCmdString(e);

            ExcuteCommand(cmdName);

            e.Handled = true;
        }
        public override void ExcuteCommand<T>(T para)
        {
            EnumCustomCmdType type = StringToEnum<EnumCustomCmdType>(para.ToString());
            switch (type)
            {
                case EnumCustomCmdType.LayoutCommand:
                    break;
                case EnumCustomCmdType.MoveBackWardCommand:
                    break;
                case EnumCustomCmdType.MoveFowardCommand:
                    break;
            }
        }
        #endregion
    }
}
