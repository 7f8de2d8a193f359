/*
 * Shows a loading window whose close button passes false to the subscribers of _isClone and then
 * closes the window itself. The _isClone event stores its handlers in _isCloneHandler, which
 * btnClose_Click reads directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace SymeRo.SaveOpen.LoadingWait
{
    /// <summary>
    /// WinLoadingWait.xaml 的交互逻辑
    /// </summary>
    public partial class WinLoadingWait : Window
    {
        private Action<object> _isCloneHandler;
        public event Action<object> _isClone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<object> value2;
                Action<object> action = this._isCloneHandler;
                // Lock-free subscribe: combine the new handler onto a snapshot, then publish the
                // result with CompareExchange only if the field still holds that snapshot. If
                // another thread changed the field in between, the loop retries with the new
                // value, so no handler is lost.
                do
                {
                    value2 = action;
                    Action<Object> value3 = (Action<Object>)Delegate.Combine(value2, value);
                    action = System.Threading.Interlocked.CompareExchange(ref this._isCloneHandler, value3, value2);
                } while (action != value2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<object> value2;
                Action<object> action = this._isCloneHandler;
                do
                {
                    value2 = action;
                    // Same retry loop as add, using Delegate.Remove; removing a handler that was
                    // never added leaves the list unchanged.
                    Action<Object> value3 = (Action<Object>)Delegate.Remove(value2, value);
                    action = System.Threading.Interlocked.CompareExchange(ref this._isCloneHandler, value3, value2);
                } while (action != value2);
            }
        }

        public WinLoadingWait()
        {
            InitializeComponent();
        }

        #region 文件导入进度
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber the field is null, and the window simply closes.
            if (_isCloneHandler != null)
            {
                this._isCloneHandler(false);//通知父窗体可以关闭 
            }
            Close();
        }
        #endregion
    }
}
