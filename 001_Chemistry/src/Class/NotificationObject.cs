/*
 * Gives derived classes a PropertyChanged event and helpers that raise it for one property name or
 * for several in turn.
 */
using System;
using System.ComponentModel;


namespace Chemistry.Class
{
    /// <summary>
    ///  Binding通知类
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性改变
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 显示通知属性改变
        /// </summary>
        /// <param name="propertyNames">属性名称列表</param>
        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array is rejected, while an empty one raises nothing; each name goes in order
            // to the single-string overload.
            if (propertyNames == null) throw new ArgumentNullException("propertyNames");

            foreach (var name in propertyNames)
            {
                this.RaisePropertyChanged(name);
            }
        }
    }
}
